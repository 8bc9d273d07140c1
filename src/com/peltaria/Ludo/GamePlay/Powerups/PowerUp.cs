/*
 * Plain holder for a power-up's active flag, fill amount and integer value, with no behaviour of
 * its own.
 */
using UnityEngine;

/// <summary>
/// PowerUp.
/// </summary>
namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    public class PowerUp
    {
        public bool IsActive { set; get; }
        public float FillAmount { set; get; }
        public int Value { set; get; }
    }
}
