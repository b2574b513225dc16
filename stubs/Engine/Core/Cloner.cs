// Stand-in for the engine's serializer as Instantiate uses it: a script's serialized fields are
// copied (public or [SerializeField], of serializable types, [Serializable] classes by value), an
// engine component's state is copied whole, and every reference that points inside the copied
// hierarchy is turned to the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Cloner
    {
        static readonly Assembly engine = typeof(Cloner).Assembly;

        internal static void CopyFields(Component src, Component dst, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            bool whole = src.GetType().Assembly == engine;
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (whole ? !f.IsInitOnly : Serialized(f)) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, whole));
        }

        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType);

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object Copy(object v, Type declared, Dictionary<UnityEngine.Object, UnityEngine.Object> map, bool whole)
        {
            switch (v)
            {
                // A null field of a [Serializable] class type stays null in the copy here, whereas
                // Unity's Instantiate gives such a field a new default instance.
                case null: return null;
                case UnityEngine.Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    {
                        var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), a.GetType().GetElementType(), map, whole), i);
                        return r;
                    }
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) r.Add(Copy(e, t.GetGenericArguments()[0], map, whole));
                return r;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System")
            {
                object r = t.IsValueType ? v : Activator.CreateInstance(t, true);
                // Private fields declared on a base class are not returned here, so they are not
                // copied. Unity also copies a base class's serialized private fields.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (whole ? !f.IsInitOnly : Serialized(f)) f.SetValue(r, Copy(f.GetValue(v), f.FieldType, map, whole));
                return r;
            }
            return whole ? v : null;
        }
    }
}
