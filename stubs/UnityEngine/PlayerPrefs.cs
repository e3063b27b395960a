// Stand-in for the engine's PlayerPrefs: key/value settings kept in memory for the life of the
// process (Save does nothing more). As in the engine, a key holds one value of one kind: reading it
// as another kind gives the default.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static void DeleteKey(string key)
        {
            lock (s_Values) s_Values.Remove(key);
        }

        public static void Save()
        {
        }

        private static void Set(string key, object value)
        {
            lock (s_Values) s_Values[key] = value;
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (s_Values)
            {
                object v;
                return key != null && s_Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
            }
        }
    }
}
