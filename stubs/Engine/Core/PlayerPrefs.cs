// Stand-in for the engine's PlayerPrefs, kept as JSON in a file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, JsonElement> values;
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JsonElement>();
                    if (File.Exists(FilePath))
                        try { values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)); }
                        catch (JsonException) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty"); }
                }
                return values;
            }
        }

        internal static void Reload() { lock (gate) { values = null; dirty = false; } }

        static void Set(string key, object v) { lock (gate) { Values[key] = JsonSerializer.SerializeToElement(v); dirty = true; } }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (gate) return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out var i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            // Only the JSON kind is checked, so a float saved with a whole value also reads
            // through GetInt and any int reads through GetFloat, while Unity keeps the types apart
            // and gives the default on a mismatch.
            lock (gate) return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            lock (gate) return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (Values.Remove(key)) dirty = true; } }
        public static void DeleteAll() { lock (gate) { Values.Clear(); dirty = true; } }

        public static void Save() { dirty = true; Flush(); }

        internal static void Flush()
        {
            lock (gate)
            {
                if (!dirty || values == null) return;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
                dirty = false;
            }
        }
    }
}
