// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in a file of the save folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Settings stay in memory in three typed tables until Save writes them as JSON to the file
    /// Load named; with no folder given, Save does nothing.
    /// </summary>
    public static class PlayerPrefs
    {
        // One table a type, as Unity keeps the type of each key.
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store = new Store();
        private static string _file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _store.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // A key holds one type at a time, so setting it first clears it from the other tables.
            DeleteKey(key);
            _store.Ints[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _store.Floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            _store.Floats[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _store.Strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            _store.Strings[key] = value;
        }

        public static bool HasKey(string key)
        {
            return _store.Ints.ContainsKey(key) || _store.Floats.ContainsKey(key) || _store.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _store.Ints.Remove(key);
            _store.Floats.Remove(key);
            _store.Strings.Remove(key);
        }

        public static void Save()
        {
            if (_file == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonSerializer.Serialize(_store));
        }

        // From the save folder's file, or empty.
        internal static void Load(string folder)
        {
            _file = folder == null ? null : Path.Combine(folder, "PlayerPrefs.json");
            _store = _file != null && File.Exists(_file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_file)) : new Store();
        }
    }
}
