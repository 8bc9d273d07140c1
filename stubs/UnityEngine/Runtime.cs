// Stand-in for the Unity engine (UnityEngine): time, input, application, screen and device, called members only.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>Simulated time: each frame advances EngineLoop.FrameStep seconds.</summary>
    public static class Time
    {
        /// <summary>Seconds since the start (or the last EngineLoop.Reset).</summary>
        public static float time
        {
            get { return EngineLoop.time; }
        }

        /// <summary>Seconds per frame.</summary>
        public static float deltaTime
        {
            get { return EngineLoop.FrameStep; }
        }

        /// <summary>Seconds since the start (simulated, as everything here).</summary>
        public static float realtimeSinceStartup
        {
            get { return EngineLoop.unscaledTime; }
        }
    }

    /// <summary>Key codes (the used ones, with Unity's values).</summary>
    public enum KeyCode
    {
        /// <summary>No key.</summary>
        None = 0,
        /// <summary>The Escape key (Android's back button).</summary>
        Escape = 27
    }

    /// <summary>Keyboard input: keys come from EngineLoop.PressKey.</summary>
    public static class Input
    {
        /// <summary>True during the frame after EngineLoop.PressKey(key).</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineLoop.KeyDown(key);
        }
    }

    /// <summary>The running application.</summary>
    public static class Application
    {
        /// <summary>Not the editor.</summary>
        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>Whether the game runs while in the background (kept only).</summary>
        public static bool runInBackground { get; set; }

        /// <summary>The app's version: the version of the program that runs the game.</summary>
        public static string version
        {
            get
            {
                System.Version v = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version;
                return v == null ? "1.0" : v.Major + "." + v.Minor;
            }
        }

        /// <summary>The name of the scene loaded last.</summary>
        public static string loadedLevelName
        {
            get { return EngineLoop.activeScene.name; }
        }

        /// <summary>Sends OnApplicationQuit and sets EngineLoop.QuitRequested.</summary>
        public static void Quit()
        {
            EngineLoop.RequestQuit();
        }
    }

    /// <summary>Screen sleep timeout values.</summary>
    public static class SleepTimeout
    {
        /// <summary>The screen never dims.</summary>
        public const int NeverSleep = -1;

        /// <summary>The device's own setting.</summary>
        public const int SystemSetting = -2;
    }

    /// <summary>The screen.</summary>
    public static class Screen
    {
        /// <summary>Width in pixels of the simulated portrait phone screen.</summary>
        public static int width
        {
            get { return 1080; }
        }

        /// <summary>Height in pixels of the simulated portrait phone screen.</summary>
        public static int height
        {
            get { return 1920; }
        }

        /// <summary>Sleep timeout (kept only).</summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>Device information.</summary>
    public static class SystemInfo
    {
        private static string deviceId;

        /// <summary>
        /// The environment variable UNITY_DEVICE_ID when set, else an id derived from the machine and user names.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string fromEnv = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
                if (!string.IsNullOrEmpty(fromEnv))
                {
                    return fromEnv;
                }
                if (deviceId == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return deviceId;
            }
        }
    }
}
