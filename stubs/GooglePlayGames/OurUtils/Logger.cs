// Stand-in for the Google Play Games plugin (GooglePlayGames.OurUtils): plain, called members only.
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
    /// <summary>
    /// The plugin's log, printed only while PlayGamesPlatform.DebugLogEnabled is on.
    /// </summary>
    public class Logger
    {
        /// <summary>Whether debug lines are printed.</summary>
        public static bool DebugLogEnabled { get; set; }

        /// <summary>Prints a debug line.</summary>
        public static void d(string msg)
        {
            if (DebugLogEnabled)
            {
                Debug.Log(" *** [Play Games Plugin] DEBUG: " + msg);
            }
        }
    }
}
