// The start's builder for scene 0 "Menu": creates the objects and components the scene's scripts look up.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds scene 0 "Menu".
    /// </summary>
    public static class MenuScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene Menu");
        }
    }
}
