/*
 * Compile-time move limit for tokens, copied into callers at build.
 */
using UnityEngine;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class Constants
    {
        public const int MAX_TOKEN_MOVES = 57;
    }
}
