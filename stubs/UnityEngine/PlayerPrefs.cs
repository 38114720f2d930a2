// Stand-in for UnityEngine (UnityEngine.CoreModule): PlayerPrefs, kept in memory for the process.
// Each key holds one typed value (string, int or float); a getter of another type sees the default.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetString(string key, string value) { lock (values) values[key] = value ?? ""; }
        public static void SetInt(string key, int value) { lock (values) values[key] = value; }
        public static void SetFloat(string key, float value) { lock (values) values[key] = value; }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue)
        {
            lock (values) return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            lock (values) return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue)
        {
            lock (values) return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        }

        public static bool HasKey(string key) { lock (values) return values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (values) values.Remove(key); }
        public static void DeleteAll() { lock (values) values.Clear(); }

        // Nothing to write: the values live for the process.
        public static void Save() { }
    }
}
