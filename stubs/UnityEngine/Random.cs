// Stand-in for the Unity engine (UnityEngine): random numbers, seeded by UNITY_RANDOM_SEED when set.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Random numbers. With the environment variable UNITY_RANDOM_SEED set, the sequence is the same on
    /// every run (and again after EngineLoop.Reset); otherwise it is seeded from the clock.
    /// </summary>
    public static class Random
    {
        private static System.Random generator = Create();

        private static System.Random Create()
        {
            string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
            return int.TryParse(seed, out int value) ? new System.Random(value) : new System.Random();
        }

        /// <summary>Starts the sequence again from the seed (EngineLoop.Reset).</summary>
        internal static void Reseed()
        {
            generator = Create();
        }

        /// <summary>An integer from min (included) to max (excluded); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>A float from 0 to 1, both included.</summary>
        public static float value
        {
            get { return Range(0f, 1f); }
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next(0, 1 << 24) / (double)((1 << 24) - 1));
        }
    }
}
