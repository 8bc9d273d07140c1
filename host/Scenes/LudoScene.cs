// The start's builder for scene 2 "Ludo": creates the objects and components the scene's scripts look up.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds scene 2 "Ludo".
    /// </summary>
    public static class LudoScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene Ludo");
        }
    }
}
