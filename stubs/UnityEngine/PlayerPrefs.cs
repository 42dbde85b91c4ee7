// Stand-in for UnityEngine.PlayerPrefs: keys and values kept in a file in Application.persistentDataPath,
// read on first use and written on Save (Application.Quit saves too).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        static Store store;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        public static void SetString(string key, string value) { Data.strings[key] = value; Data.ints.Remove(key); Data.floats.Remove(key); }
        public static void SetInt(string key, int value) { Data.ints[key] = value; Data.strings.Remove(key); Data.floats.Remove(key); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static void DeleteAll() { Data.strings.Clear(); Data.ints.Clear(); Data.floats.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

        /// <summary>Drops what is in memory without saving, as a restart would.</summary>
        internal static void Forget() { store = null; loadedFrom = null; }
    }
}
