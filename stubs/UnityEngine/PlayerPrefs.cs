// Stand-in for UnityEngine.PlayerPrefs: kept in a JSON file, written at the end of each frame in
// which something changed and on Save. The file is PlayerPrefs.FilePath: the PLAYERPREFS_FILE
// setting, else PlayerPrefs.json in the working folder; tests set their own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Holds keys in three typed dictionaries, read lazily from the JSON file at FilePath on first
    /// access. Each Set first removes the key from all three, so a key has one type. Unlike Unity,
    /// changes reach disk through SaveIfChanged as well as Save.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";
        static Store store;
        static bool dirty;

        /// <summary>The file; setting it reads that file afresh.</summary>
        public static string FilePath { get { return path; } set { path = value; store = null; } }

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                return store;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key)
        {
            Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key);
            dirty = true;
        }
        /// <summary>
        /// Replaces the loaded data without reading or deleting the file; the file changes only at
        /// the next save.
        /// </summary>
        public static void DeleteAll() { store = new Store(); dirty = true; }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Data));
            dirty = false;
        }

        internal static void SaveIfChanged() { if (dirty) Save(); }
    }
}
