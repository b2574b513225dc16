// Stand-in for the engine's player loop: the world of loaded scenes, the messages sent to scripts
// (found by reflection, public or not), Invoke, coroutines, deferred Destroy and scene loading, the
// plain physics step, and the registry of scenes and resources that the console player fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
    internal sealed class SceneData
    {
        static int lastHandle;
        public readonly string name;
        public readonly int handle = ++lastHandle;
        public bool loaded = true;
        public SceneData(string name) { this.name = name; }
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<UnityEngine.Object>> resourceBuilders = new Dictionary<string, Func<UnityEngine.Object>>();
        static readonly Dictionary<string, UnityEngine.Object> resources = new Dictionary<string, UnityEngine.Object>();
        static readonly List<GameObject> assets = new List<GameObject>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static SceneData dontDestroy, activeScene, building;
        static int deferMessages;

        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(UnityEngine.Object obj, float at)> destroyQueue = new List<(UnityEngine.Object, float)>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> loadQueue = new List<(string, LoadSceneMode, AsyncOperation)>();
        static readonly List<(Action action, float at)> posted = new List<(Action, float)>();
        static readonly object postLock = new object();
        static float fixedAccumulator;

        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>Forgets every scene, object, timer and input, as at a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Concat(assets).SelectMany(a => a.transform.Subtree()).ToArray())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear(); scenes.Clear(); assets.Clear(); resources.Clear();
            invokes.Clear(); routines.Clear(); destroyQueue.Clear(); loadQueue.Clear();
            lock (postLock) posted.Clear();
            sceneBuilders.Clear(); resourceBuilders.Clear(); OpenedUrls.Clear();
            dontDestroy = new SceneData("DontDestroyOnLoad");
            activeScene = null; building = null; deferMessages = 0; fixedAccumulator = 0; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Physics.gravity = new Vector3(0, -9.81f, 0);
            ModuleState.Reset();
            Application.ForgetLogHandlers();
        }

        static Engine() { dontDestroy = new SceneData("DontDestroyOnLoad"); }

        public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;
        public static void RegisterResource(string path, Func<UnityEngine.Object> build) => resourceBuilders[path] = build;
        public static void Seed(int seed) => UnityEngine.Random.rng = new System.Random(seed);

        /// <summary>Runs an action on the main thread at the start of the next frame.</summary>
        public static void Post(Action a) => Post(a, 0f);

        /// <summary>Runs an action on the main thread at the start of the first frame after a delay in game seconds.</summary>
        public static void Post(Action a, float delay) { lock (postLock) posted.Add((a, delay > 0 ? Time.time + delay : float.NegativeInfinity)); }

        /// <summary>Takes a GameObject out of its scene and keeps it as an asset (a prefab).</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            foreach (var g in go.transform.Subtree()) { objects.Remove(g); g.sceneData = null; }
            assets.Add(go);
            return go;
        }

        internal static UnityEngine.Object LoadResource(string path, Type type)
        {
            if (!resources.TryGetValue(path, out var r) && resourceBuilders.TryGetValue(path, out var b))
            {
                var saved = building; building = null; deferMessages++;
                try { r = b(); } finally { deferMessages--; building = saved; }
                if (r is GameObject g && g.sceneData != null) Prefab(g);
                resources[path] = r;
            }
            if (r != null && type.IsInstanceOfType(r)) return r;
            // Missing art is a blank placeholder named after its path.
            if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)
                && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var blank = (UnityEngine.Object)Activator.CreateInstance(type);
                blank.name = path;
                return blank;
            }
            return null;
        }

        // ---------------------------------------------------------------- objects

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToArray();

        internal static void Created(GameObject go)
        {
            go.sceneData = building ?? activeScene ?? dontDestroy;
            objects.Add(go);
        }

        internal static void MoveToScene(GameObject go, SceneData s)
        {
            foreach (var g in go.transform.Subtree())
            {
                if (g.sceneData == null && s != null && !objects.Contains(g)) objects.Add(g);
                g.sceneData = s;
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (deferMessages == 0 && go.sceneData != null && go.activeInHierarchy) Awaken(c);
        }

        internal static IEnumerable<UnityEngine.Object> FindObjects(Type t, bool includeInactive)
        {
            foreach (var g in LiveObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (t.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToArray()) if (!c.destroyed && t.IsInstanceOfType(c)) yield return c;
            }
            if (!includeInactive) yield break;
            foreach (var a in assets.ToArray())
                foreach (var g in a.transform.Subtree())
                    foreach (var c in g.components) if (t.IsInstanceOfType(c)) yield return c;
        }

        internal static GameObject Find(string name) => FindPath(name, true);

        /// <summary>Every object, active or not, that a "/"-path from a root or a name names; the first match.</summary>
        public static GameObject FindAny(string path) => FindPath(path, false);

        static GameObject FindPath(string path, bool activeOnly)
        {
            var live = LiveObjects().Where(g => !activeOnly || g.activeInHierarchy);
            if (!path.Contains('/')) return live.FirstOrDefault(g => g.name == path);
            bool rooted = !activeOnly || path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var g in live.Where(g => g.name == parts[0] && (!rooted || g.transform.parent == null)))
            {
                var t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && (!activeOnly || t.gameObject.activeInHierarchy)) return t.gameObject;
            }
            return null;
        }

        public static IEnumerable<GameObject> Roots() => LiveObjects().Where(g => g.transform.parent == null);

        // ---------------------------------------------------------------- messages

        sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy,
                OnCollisionEnter, OnCollisionExit, OnTriggerEnter, OnTriggerExit, OnGUI;
        }
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) return m;
            }
            return null;
        }

        static Messages MessagesOf(Type t)
        {
            if (!messageCache.TryGetValue(t, out var m))
            {
                m = new Messages();
                foreach (var f in typeof(Messages).GetFields()) f.SetValue(m, FindMethod(t, f.Name));
                messageCache[t] = m;
            }
            return m;
        }

        static void Send(Component c, Func<Messages, MethodInfo> pick, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            var m = pick(MessagesOf(c.GetType()));
            if (m == null) return;
            try
            {
                var ps = m.GetParameters();
                var result = m.Invoke(c, ps.Length == 0 ? null : args);
                // Here any message whose method returns an IEnumerator runs as a coroutine. Unity
                // allows this only for some messages, such as Start and the collision messages,
                // and rejects it for Awake and Update.
                if (result is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, m.Name);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        static void Awaken(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, m => m.Awake); }
            if (!c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabledValue) && !c.enableCalled)
            {
                c.enableCalled = true;
                Send(c, m => m.OnEnable);
            }
        }

        static void Disable(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Send(c, m => m.OnDisable);
        }

        /// <summary>Awake and OnEnable for every active component under these roots, in hierarchy order.</summary>
        static void AwakenAll(IEnumerable<GameObject> roots)
        {
            foreach (var r in roots.ToArray())
                foreach (var g in r.transform.Subtree())
                    if (!g.destroyed && g.activeInHierarchy)
                        foreach (var c in g.components.ToArray()) if (!c.destroyed && g.activeInHierarchy) Awaken(c);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || b.go.sceneData == null || deferMessages > 0 || !b.go.activeInHierarchy) return;
            if (b.enabledValue) Awaken(b); else Disable(b);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            bool was = go.activeInHierarchy;
            go.activeSelfValue = value;
            ActiveChanged(go, was);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || go.sceneData == null || deferMessages > 0) return;
            foreach (var g in go.transform.Subtree().ToArray())
            {
                if (now && !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (now) Awaken(c);
                    else
                    {
                        Disable(c);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
                    }
                }
            }
        }

        // ---------------------------------------------------------------- instantiate

        internal static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<UnityEngine.Object, UnityEngine.Object>();
            deferMessages++;
            var savedBuilding = building;
            building = savedBuilding ?? activeScene ?? dontDestroy;
            GameObject clone;
            try
            {
                clone = CloneTree(srcRoot, null, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc && !(sc is Transform)) Cloner.CopyFields(sc, (Component)pair.Value, map);
                clone.name = srcRoot.name + "(Clone)";
            }
            finally { building = savedBuilding; deferMessages--; }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (building == null) AwakenAll(new[] { clone });
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfValue = src.activeSelfValue;
            // Of a RectTransform only sizeDelta is carried over, along with the local position,
            // rotation and scale set below; transforms are never passed to Cloner. Unity's
            // Instantiate copies the whole RectTransform, including anchors and pivot.
            if (src.transform is RectTransform srt) { var rt = g.AddComponent<RectTransform>(); rt.sizeDelta = srt.sizeDelta; }
            map[src] = g; map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = g; g.components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.go, g.transform, map);
            return g;
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(UnityEngine.Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, t > 0 ? Time.time + t : float.NegativeInfinity));
        }

        internal static void DestroyNow(UnityEngine.Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in go.transform.Subtree().Reverse().ToArray())
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                go.transform.parentTr?.children.Remove(go.transform);
                foreach (var g in go.transform.Subtree().ToArray()) { g.destroyed = true; objects.Remove(g); }
                assets.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.go != null && c.go.sceneData != null)
            {
                Disable(c);
                if (c.awoken) Send(c, m => m.OnDestroy);
            }
            c.destroyed = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb, r => true); invokes.RemoveAll(i => i.owner == mb); }
        }

        internal static void DontDestroyOnLoad(UnityEngine.Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.go;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            MoveToScene(go, dontDestroy);
        }

        // ---------------------------------------------------------------- invoke

        sealed class InvokeEntry
        {
            public MonoBehaviour owner; public string name; public float at; public float rate;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (mb.destroyed) return;
            invokes.Add(new InvokeEntry { owner = mb, name = name, at = Time.time + Math.Max(0, time), rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.owner == mb && (name == null || i.name == name));

        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(x => x.at).ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                var m = FindMethod(i.owner.GetType(), i.name);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called."); continue; }
                try { m.Invoke(i.owner, null); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal sealed class Routine
        {
            public MonoBehaviour owner; public string methodName; public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait; public float until; public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string methodName)
        {
            if (e == null) return null;
            if (mb.go == null || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = mb, methodName = methodName };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return new Coroutine(r);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Routine, bool> which)
        {
            foreach (var r in routines.Where(r => r.owner == mb && which(r)).ToArray()) { r.done = true; routines.Remove(r); }
        }

        static void Step(Routine r)
        {
            r.wait = null;
            while (!r.done && r.stack.Count > 0)
            {
                var e = r.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(r); return; }
                if (!more) { r.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) r.until = Time.time + ws.seconds;
                r.wait = y;
                return;
            }
            Finish(r);
        }

        static void Finish(Routine r) { r.done = true; routines.Remove(r); }

        static bool Ready(Routine r, bool endOfFrame)
        {
            switch (r.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= r.until;
                case CustomYieldInstruction c: return !endOfFrame && !c.keepWaiting;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case Coroutine co: return !endOfFrame && (co.routine == null || co.routine.done);
                default: return !endOfFrame;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
                if (!r.done && !r.owner.destroyed && Ready(r, endOfFrame)) Step(r);
        }

        // ---------------------------------------------------------------- scenes

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            loadQueue.Add((name, mode, op));
            return op;
        }

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void LoadNow(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!sceneBuilders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' is not in the player's registry."); return; }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in scenes.ToArray())
                {
                    foreach (var g in LiveObjects().Where(g => g.sceneData == s && g.transform.parent == null).ToArray()) DestroyNow(g);
                    s.loaded = false;
                    scenes.Remove(s);
                }
            }
            var scene = new SceneData(name);
            scenes.Add(scene);
            if (mode == LoadSceneMode.Single || activeScene == null || !activeScene.loaded) activeScene = scene;
            building = scene; deferMessages++;
            try { build(); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { building = null; deferMessages--; }
            AwakenAll(LiveObjects().Where(g => g.sceneData == scene && g.transform.parent == null));
        }

        // ---------------------------------------------------------------- collisions

        /// <summary>Delivers a collision (enter or exit) to both objects' components.</summary>
        public static void Collide(GameObject a, GameObject b, bool exit = false)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                var col = new Collision(other);
                foreach (var c in self.components.ToArray()) Send(c, m => exit ? m.OnCollisionExit : m.OnCollisionEnter, col);
            }
        }

        /// <summary>Delivers a trigger enter (or exit) to both objects' components.</summary>
        public static void Trigger(GameObject a, GameObject b, bool exit = false)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                var col = other.GetComponent<Collider>();
                if (col == null) continue;
                foreach (var c in self.components.ToArray()) Send(c, m => exit ? m.OnTriggerExit : m.OnTriggerEnter, col);
            }
        }

        // ---------------------------------------------------------------- the frame

        static IEnumerable<MonoBehaviour> Running() => LiveObjects().Where(g => g.sceneData != null && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.enabledValue && b.awoken).ToArray();

        static void Each(Func<Messages, MethodInfo> pick, bool startedOnly = true)
        {
            foreach (var b in Running())
                if ((!startedOnly || b.started) && !b.destroyed && b.isActiveAndEnabled) Send(b, pick);
        }

        /// <summary>Runs one frame of the loop.</summary>
        public static void Frame()
        {
            Action[] todo;
            lock (postLock)
            {
                todo = posted.Where(p => p.at <= Time.time).Select(p => p.action).ToArray();
                posted.RemoveAll(p => p.at <= Time.time);
            }
            foreach (var a in todo)
            {
                try { a(); } catch (Exception ex) { Debug.LogException(ex); }
            }

            foreach (var b in Running())
                if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Send(b, m => m.Start); }

            Time.BeginFrame();
            Input.BeginFrame();

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Each(m => m.FixedUpdate);
                    foreach (var rb in FindObjects(typeof(Rigidbody), false).Cast<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }

            Each(m => m.Update);
            RunInvokes();
            RunRoutines(false);
            Each(m => m.LateUpdate);
            // WaitForEndOfFrame coroutines resume here, before OnGUI. Unity resumes them only
            // after the frame's cameras and GUI have been rendered.
            RunRoutines(true);
            GUILayout.drawn.Clear();
            // OnGUI is sent once per frame here. Unity calls it several times per frame, once for
            // each GUI event such as layout and repaint.
            Each(m => m.OnGUI);

            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }

            var loads = loadQueue.ToArray();
            loadQueue.Clear();
            foreach (var (name, mode, op) in loads) { LoadNow(name, mode); op.isDone = true; }

            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void RunSeconds(float seconds) => Run((int)Math.Round(seconds / FrameTime));
    }
}
