// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Preferences kept in a JSON file: the path in the environment variable UNITY_PLAYERPREFS, else
    /// "playerprefs.json" in the current directory. Read on first use, written on every change and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Keeps integer, float and string preferences in one Store that Data loads lazily from the
        /// JSON file at FilePath, on first use or again after Reload. Each setter first removes the
        /// key from all three maps, so a key holds one type at a time. Every public member takes
        /// the gate lock before it touches Data.
        /// </summary>
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object gate = new object();
        private static Store store;

        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json") : path;
            }
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = new Store();
                    string path = FilePath;
                    if (File.Exists(path))
                    {
                        try
                        {
                            store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
                        }
                        catch (JsonException e)
                        {
                            Debug.LogError("PlayerPrefs file " + path + " unreadable: " + e.Message);
                        }
                    }
                }
                return store;
            }
        }

        /// <summary>Forgets what was read; the next use reads the file again (EngineLoop.Reset).</summary>
        internal static void Reload()
        {
            lock (gate)
            {
                store = null;
            }
        }

        private static void Write()
        {
            string path = FilePath;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        private static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        /// <summary>Stores an integer.</summary>
        public static void SetInt(string key, int value)
        {
            lock (gate)
            {
                Remove(key);
                Data.ints[key] = value;
                // Unlike Unity, which writes preferences to disk on Save or when the application
                // quits, the whole file is rewritten here on every change.
                Write();
            }
        }

        /// <summary>The stored integer, or defaultValue.</summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (gate)
            {
                return Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
            }
        }

        /// <summary>Stores a float.</summary>
        public static void SetFloat(string key, float value)
        {
            lock (gate)
            {
                Remove(key);
                Data.floats[key] = value;
                Write();
            }
        }

        /// <summary>The stored float, or defaultValue.</summary>
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            lock (gate)
            {
                return Data.floats.TryGetValue(key, out float value) ? value : defaultValue;
            }
        }

        /// <summary>Stores a string.</summary>
        public static void SetString(string key, string value)
        {
            lock (gate)
            {
                Remove(key);
                Data.strings[key] = value ?? "";
                Write();
            }
        }

        /// <summary>The stored string, or defaultValue.</summary>
        public static string GetString(string key, string defaultValue = "")
        {
            lock (gate)
            {
                return Data.strings.TryGetValue(key, out string value) ? value : defaultValue;
            }
        }

        /// <summary>True when a value is stored under the key.</summary>
        public static bool HasKey(string key)
        {
            lock (gate)
            {
                return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
            }
        }

        /// <summary>Removes the key.</summary>
        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                Remove(key);
                Write();
            }
        }

        /// <summary>Writes the file.</summary>
        public static void Save()
        {
            lock (gate)
            {
                Write();
            }
        }
    }
}
