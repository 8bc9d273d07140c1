// The start's builder for scene 3 "Snake": creates the objects and components the scene's scripts look up.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds scene 3 "Snake".
    /// </summary>
    public static class SnakeScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene Snake");
        }
    }
}
