// Stand-in for UnityEngine (UnityEngine.CoreModule): PlayerPrefs, kept in memory for the process.
// Each key holds one typed value (string or int); a getter of the other type sees the default.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetString(string key, string value) { lock (values) values[key] = value ?? ""; }
        public static void SetInt(string key, int value) { lock (values) values[key] = value; }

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

        public static void DeleteKey(string key) { lock (values) values.Remove(key); }
        public static void DeleteAll() { lock (values) values.Clear(); }

        // Nothing to write: the values live for the process.
        public static void Save() { }
    }
}
