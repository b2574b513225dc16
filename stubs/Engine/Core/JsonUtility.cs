// Stand-in for the engine's JsonUtility, with its rules: public and [SerializeField] fields,
// [Serializable] nested classes, arrays and List<T>; properties and dictionaries are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Any type is created here, including a MonoBehaviour subclass, unlike Unity, which
            // throws an ArgumentException for those and requires FromJsonOverwrite.
            object o = Activator.CreateInstance(type, true);
            // Malformed JSON throws the JsonException of System.Text.Json here, not the
            // ArgumentException that Unity throws.
            using (var doc = JsonDocument.Parse(json)) Fill(o, doc.RootElement);
            return o;
        }

        public static void FromJsonOverwrite(string json, object target)
        {
            using (var doc = JsonDocument.Parse(json)) Fill(target, doc.RootElement);
        }

        public static string ToJson(object obj) => obj == null ? "" : Write(obj);

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Cloner.Serialized(f)) yield return f;
        }

        static void Fill(object target, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Fields(target.GetType()))
                if (e.TryGetProperty(f.Name, out var v)) f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
        }

        static object Read(JsonElement v, Type t, object current)
        {
            try
            {
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText();
                if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
                if (t.IsEnum) return Enum.ToObject(t, v.GetInt32());
                if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                    if (v.ValueKind == JsonValueKind.Array) foreach (var x in v.EnumerateArray()) list.Add(Read(x, et, null));
                    if (!t.IsArray) return list;
                    var arr = Array.CreateInstance(et, list.Count);
                    list.CopyTo(arr, 0);
                    return arr;
                }
                if (v.ValueKind != JsonValueKind.Object) return current;
                var o = current ?? Activator.CreateInstance(t, true);
                Fill(o, v);
                return o;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException)
            {
                return current;
            }
        }

        static string Write(object o)
        {
            switch (o)
            {
                // A null class-typed field is written as null here, where Unity writes an object
                // holding the field defaults.
                case null: return "null";
                case string s: return JsonSerializer.Serialize(s);
                case bool b: return b ? "true" : "false";
                case Enum en: return Convert.ToInt32(en).ToString(CultureInfo.InvariantCulture);
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case IConvertible c when o.GetType().IsPrimitive: return c.ToString(CultureInfo.InvariantCulture);
                case IList l:
                    {
                        var sb = new StringBuilder("[");
                        foreach (var x in l) { if (sb.Length > 1) sb.Append(','); sb.Append(Write(x)); }
                        return sb.Append(']').ToString();
                    }
                default:
                    {
                        var sb = new StringBuilder("{");
                        foreach (var f in Fields(o.GetType()))
                        {
                            if (sb.Length > 1) sb.Append(',');
                            sb.Append(JsonSerializer.Serialize(f.Name)).Append(':').Append(Write(f.GetValue(o)));
                        }
                        return sb.Append('}').ToString();
                    }
            }
        }
    }
}
