// The console player's typed commands (see README.md): each acts on the loaded scenes the way a
// user's touch, key press or button click would, or prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Player
{
    public sealed class Commands
    {
        readonly TextWriter output;
        public Commands(TextWriter output) { this.output = output; }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly JsonSerializerOptions Relaxed = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>Runs one command line; returns the number of frames the loop must run before the next one.</summary>
        public int Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return 0;
            try
            {
                return Run(words[0].ToLowerInvariant(), words.Skip(1).ToArray(), line.Trim());
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException || ex is InvalidOperationException)
            {
                output.WriteLine("error: " + ex.Message);
                return 0;
            }
        }

        int Run(string cmd, string[] a, string line)
        {
            switch (cmd)
            {
                case "wait": return Math.Max(1, (int)Math.Round(float.Parse(a[0], Inv) / Engine.FrameTime));
                case "click": Click(Need(a[0]), a[1], a.Length > 2 ? string.Join(" ", a.Skip(2)) : null); break;
                case "key": Input.PressKey(Input.ParseKey(a[0])); break;
                case "hold": Input.HoldKey(Input.ParseKey(a[0])); break;
                case "release": Input.ReleaseKey(Input.ParseKey(a[0])); break;
                case "axis": Input.SetAxis(a[0], float.Parse(a[1], Inv)); break;
                case "button": Input.SetButton(a[0], a[1] == "1"); break;
                case "touch":
                    Input.AddTouch(int.Parse(a[0], Inv), Enum.Parse<TouchPhase>(a[1], true), float.Parse(a[2], Inv), float.Parse(a[3], Inv),
                        a.Length > 4 ? int.Parse(a[4], Inv) : 1);
                    break;
                case "collide": Engine.Collide(NeedActive(a[0]), NeedActive(a[1])); break;
                case "trigger": Engine.Trigger(NeedActive(a[0]), NeedActive(a[1])); break;
                case "untrigger": Engine.Trigger(NeedActive(a[0]), NeedActive(a[1]), true); break;
                case "type":
                    {
                        var field = Need(a[0]).GetComponent<UnityEngine.UI.InputField>() ?? throw new ArgumentException(a[0] + " has no InputField");
                        field.text = line.Substring(line.IndexOf(a[0], line.IndexOf(' ')) + a[0].Length).Trim();
                        Ui.Changed(field);
                        break;
                    }
                case "slide":
                    {
                        var slider = Need(a[0]).GetComponent<UnityEngine.UI.Slider>() ?? throw new ArgumentException(a[0] + " has no Slider");
                        slider.value = float.Parse(a[1], Inv);
                        break;
                    }
                case "text":
                    {
                        var g = Need(a[0]);
                        var t = TextOf(g) ?? throw new ArgumentException(a[0] + " has no text");
                        output.WriteLine(t);
                        break;
                    }
                case "show":
                    if (a.Length > 0) Show(Need(a[0]), 0);
                    else foreach (var s in ShownScenes())
                        {
                            output.WriteLine("scene " + s.name);
                            foreach (var r in RootsOf(s)) Show(r, 1);
                        }
                    if (a.Length == 0) foreach (var label in GUILayout.drawn) output.WriteLine("gui " + JsonSerializer.Serialize(label));
                    break;
                case "where":
                    {
                        var g = Need(a[0]);
                        var body = g.GetComponent<Rigidbody>();
                        output.WriteLine("position=" + g.transform.position + " rotation=" + g.transform.eulerAngles
                            + (body != null ? " velocity=" + body.velocity : ""));
                        break;
                    }
                case "prefs":
                    PlayerPrefs.Flush();
                    var path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                    output.WriteLine(File.Exists(path) ? File.ReadAllText(path) : "{}");
                    break;
                case "scene":
                    output.WriteLine("active: " + SceneManager.GetActiveScene().name + "; loaded: " + string.Join(", ", Engine.scenes.Select(s => s.name)));
                    break;
                case "quit": Engine.QuitRequested = true; break;
                default: output.WriteLine("error: unknown command " + cmd); break;
            }
            return 0;
        }

        /// <summary>The object a PATH names; "PATH#N" is the N-th object of that name or path, from 1, in show's order.</summary>
        static GameObject Need(string path)
        {
            int hash = path.LastIndexOf('#');
            if (hash <= 0 || !int.TryParse(path.Substring(hash + 1), NumberStyles.None, Inv, out var n))
                return Engine.FindAny(path) ?? throw new ArgumentException("no object " + path);
            var name = path.Substring(0, hash);
            return ShowOrder().Where(g => name.Contains('/') ? PathOf(g) == "/" + name.Trim('/') : g.name == name).Skip(n - 1).FirstOrDefault()
                ?? throw new ArgumentException("no object " + path);
        }

        static GameObject NeedActive(string path)
        {
            var g = Need(path);
            return g.activeInHierarchy ? g : throw new ArgumentException(path + " is inactive");
        }

        static IEnumerable<SceneData> ShownScenes() => Engine.scenes.Append(Engine.dontDestroy);
        static IEnumerable<GameObject> RootsOf(SceneData s) => Engine.Roots().Where(r => r.sceneData == s);
        static IEnumerable<GameObject> ShowOrder() => ShownScenes().SelectMany(RootsOf).SelectMany(r => r.transform.Subtree());

        static string PathOf(GameObject g) => (g.transform.parent != null ? PathOf(g.transform.parent.gameObject) : "") + "/" + g.name;

        /// <summary>Calls a public method of a component of the object, as a button's OnClick or an animation event does.</summary>
        void Click(GameObject g, string target, string arg)
        {
            string comp = null, method = target;
            int dot = target.LastIndexOf('.');
            if (dot > 0) { comp = target.Substring(0, dot); method = target.Substring(dot + 1); }
            foreach (var c in g.GetComponents<Component>())
            {
                if (comp != null && c.GetType().Name != comp) continue;
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                if (m == null) continue;
                object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                try { m.Invoke(c, args); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
                return;
            }
            throw new ArgumentException("no method " + target + " on " + g.name);
        }

        static object Convert(string arg, Type t)
        {
            if (t == typeof(string)) return arg;
            if (t == typeof(int)) return int.Parse(arg, Inv);
            if (t == typeof(float)) return float.Parse(arg, Inv);
            if (t == typeof(bool)) return bool.Parse(arg);
            if (t == typeof(GameObject)) return Need(arg);
            if (typeof(Component).IsAssignableFrom(t)) return Need(arg).GetComponent(t);
            if (t == typeof(object)) return arg;
            throw new ArgumentException("can't pass " + arg + " as " + t.Name);
        }

        static string TextOf(GameObject g)
        {
            foreach (var c in g.GetComponents<Component>())
            {
                var p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.PropertyType == typeof(string)) return (string)p.GetValue(c);
                var f = c.GetType().GetField("text", BindingFlags.Instance | BindingFlags.Public);
                if (f != null && f.FieldType == typeof(string)) return (string)f.GetValue(c);
            }
            return null;
        }

        void Show(GameObject g, int depth)
        {
            var comps = g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c =>
                c is Behaviour b && !b.enabled ? c.GetType().Name + "(off)" : c.GetType().Name);
            var text = TextOf(g);
            var color = g.GetComponent<UnityEngine.UI.Graphic>()?.color ?? Color.white;
            output.WriteLine(new string(' ', depth * 2) + g.name + (g.activeSelf ? "" : " [inactive]") + " (" + string.Join(", ", comps) + ")"
                + (text != null ? " " + JsonSerializer.Serialize(text, Relaxed) : "")
                + (color != Color.white ? string.Format(Inv, " color=({0}, {1}, {2}, {3})", color.r, color.g, color.b, color.a) : ""));
            foreach (Transform child in g.transform) Show(child.gameObject, depth + 1);
        }
    }
}
