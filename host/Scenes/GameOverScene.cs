// The start's builder for scene 4 "GameOver": creates the objects and components the scene's scripts look up.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds scene 4 "GameOver".
    /// </summary>
    public static class GameOverScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene GameOver");
        }
    }
}
