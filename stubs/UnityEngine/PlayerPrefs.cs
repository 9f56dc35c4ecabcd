// Stand-in for the Unity engine's PlayerPrefs: the values live in one JSON file, so that they outlive the
// process as on a device. Setting: UNITY_PLAYERPREFS, the file (default ~/.config/unity-stand-in/playerprefs.json).
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity-stand-in", "playerprefs.json");

        private static JObject Load() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

        /// <summary>
        /// Each set rereads and rewrites the whole file at once, whereas Unity keeps changes in
        /// memory until PlayerPrefs.Save or quit.
        /// </summary>
        private static void Save(string key, JToken value)
        {
            var all = Load();
            all[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, all.ToString());
        }

        private static JToken Get(string key, JTokenType type) => Load()[key] is JToken value && value.Type == type ? value : null;

        public static string GetString(string key, string defaultValue = "") => (string)Get(key, JTokenType.String) ?? defaultValue;
        public static void SetString(string key, string value) => Save(key, value);
        public static int GetInt(string key, int defaultValue = 0) => (int?)Get(key, JTokenType.Integer) ?? defaultValue;
        public static void SetInt(string key, int value) => Save(key, value);
        public static bool HasKey(string key) => Load().ContainsKey(key);
    }
}
