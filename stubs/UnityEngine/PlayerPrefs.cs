// Stand-in for the Unity engine: PlayerPrefs kept in <persistentDataPath>/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// Every change is written to the file at once; a new persistentDataPath loads that folder's file.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (file != loadedFrom) { loadedFrom = file; values = Read(file); }
                return values;
            }
        }

        // File layout: {"int": {...}, "float": {...}, "string": {...}}.
        static Dictionary<string, object> Read(string file)
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(file)) return d;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (var section in doc.RootElement.EnumerateObject())
                foreach (var p in section.Value.EnumerateObject())
                    d[p.Name] = section.Name == "int" ? p.Value.GetInt32() : section.Name == "float" ? (float)p.Value.GetDouble() : (object)p.Value.GetString();
            return d;
        }

        static void Write()
        {
            var sections = new Dictionary<string, Dictionary<string, object>> { ["int"] = new(), ["float"] = new(), ["string"] = new() };
            foreach (var kv in values)
                sections[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(sections, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        static void Set(string key, object value) { Values[key] = value; Write(); }
        static T Get<T>(string key, T fallback) => Values.TryGetValue(key, out var v) && v is T t ? t : fallback;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        internal static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
        /// Changes are already on disk.
        public static void Save() { }
    }
}
