// Helpers the scene registry uses to lay out the game's scenes as the engine's scene files held
// them: named objects in a hierarchy, with the components side by side and their fields set.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Build
    {
        public static GameObject Go(string name, GameObject parent = null, string tag = null, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            if (tag != null) g.tag = tag;
            if (!active) g.SetActive(false);
            return g;
        }

        /// <summary>A UI object: it has a RectTransform, as every object under a Canvas does.</summary>
        public static GameObject UiGo(string name, GameObject parent = null, bool active = true)
        {
            var g = Go(name, parent, null, active);
            g.AddComponent<RectTransform>();
            return g;
        }

        public static T Add<T>(this GameObject g, Action<T> init = null) where T : Component
        {
            var c = g.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        public static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            var t = UiGo(name, parent, active).Add<Text>();
            t.text = text;
            return t;
        }

        public static Image Picture(string name, GameObject parent, bool active = true) => UiGo(name, parent, active).Add<Image>();

        public static Camera MainCamera(GameObject parent = null)
        {
            var cam = Go("Main Camera", parent, "MainCamera").Add<Camera>();
            cam.gameObject.Add<AudioSource>();
            return cam;
        }

        /// <summary>
        /// The knife models, one per base name of the catalogue, named as the code checks them
        /// ("butterfly" with two halves of two parts each, "spinner"), each with a MeshRenderer.
        /// </summary>
        public static GameObject[] KnifeModels(GameObject parent, ItemBilgi items)
        {
            return items.IsimlerBaseTekil.Select(b =>
            {
                var m = Go(b.Split(' ').Last().ToLowerInvariant(), parent);
                m.Add<MeshRenderer>();
                for (int i = 0; m.name == "butterfly" && i < 2; i++)
                {
                    var half = Go("half" + i, m);
                    half.Add<MeshRenderer>();
                    Go("metal0", half).Add<MeshRenderer>();
                    Go("metal1", half).Add<MeshRenderer>();
                }
                return m;
            }).ToArray();
        }

        public static Sprite Blank(string name) => new Sprite { name = name };

        /// <summary>
        /// Sets a component's fields from src/Data/FILE.json as the engine's prefab held them; a name
        /// given for a sprite, material or cubemap stands for a blank placeholder of that name.
        /// </summary>
        public static T Data<T>(this T c, string file) where T : Component
        {
            var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file + ".json"));
            JsonUtility.FromJsonOverwrite(json, c);
            using var doc = JsonDocument.Parse(json);
            foreach (var p in doc.RootElement.EnumerateObject())
            {
                var f = c.GetType().GetField(p.Name);
                if (f == null) continue;
                var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!typeof(UnityEngine.Object).IsAssignableFrom(et)) continue;
                if (!f.FieldType.IsArray) { f.SetValue(c, Asset(et, p.Value)); continue; }
                var arr = Array.CreateInstance(et, p.Value.GetArrayLength());
                int i = 0;
                foreach (var e in p.Value.EnumerateArray()) arr.SetValue(Asset(et, e), i++);
                f.SetValue(c, arr);
            }
            return c;
        }

        static UnityEngine.Object Asset(Type t, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.String) return null;
            var a = (UnityEngine.Object)Activator.CreateInstance(t);
            a.name = e.GetString();
            return a;
        }
    }
}
