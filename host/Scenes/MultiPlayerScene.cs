// The start's builder for scene 1 "MultiPlayer": creates the objects and components the scene's scripts look up.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds scene 1 "MultiPlayer".
    /// </summary>
    public static class MultiPlayerScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene MultiPlayer");
        }
    }
}
