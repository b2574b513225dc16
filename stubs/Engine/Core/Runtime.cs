// Stand-in for the engine's runtime services: Time, Debug and the log callback, Application,
// the yield instructions, Resources, SceneManager and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        static float scaledTime, frameDelta;
        internal static bool inFixedStep;
        /// <summary>
        /// Inside a fixed step this still gives the frame's time, unlike Unity, which returns
        /// fixedTime there.
        /// </summary>
        public static float time => scaledTime;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        internal static void Reset() { scaledTime = frameDelta = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
        internal static void BeginFrame()
        {
            frameDelta = Engine.FrameTime * timeScale;
            scaledTime += frameDelta;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(LogType type, string text, string stack)
        {
            lock (gate) Console.Error.WriteLine("[" + type + "] " + text);
            Application.RaiseLog(text, stack, type);
        }
        public static void Log(object message) => Write(LogType.Log, Str(message), "");
        public static void LogWarning(object message) => Write(LogType.Warning, Str(message), "");
        public static void LogError(object message) => Write(LogType.Error, Str(message), "");
        public static void LogException(Exception ex) => Write(LogType.Exception, ex.GetType().Name + ": " + ex.Message, ex.StackTrace ?? "");
        static string Str(object o) => o == null ? "Null" : o.ToString();
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, tvOS = 31 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void ForgetLogHandlers() => logMessageReceived = null;
        internal static void RaiseLog(string text, string stack, LogType type)
        {
            var h = logMessageReceived;
            if (h == null) return;
            foreach (LogCallback d in h.GetInvocationList())
            {
                try { d(text, stack, type); }
                catch (Exception ex) { Console.Error.WriteLine("[Exception] " + ex.Message); }
            }
        }

        static Dictionary<string, string> info;
        internal static string Info(string key)
        {
            if (info == null)
            {
                var path = Path.Combine(AppContext.BaseDirectory, "Data", "app.json");
                info = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
            }
            return info.TryGetValue(key, out var v) ? v : "";
        }

        /// <summary>
        /// These are fixed in this stub, whatever the host: the platform is always Android,
        /// isEditor false and unityVersion a constant text, where Unity reports the real ones.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static string version => Info("version");
        public static string productName => Info("productName");
        public static string identifier => Info("identifier");
        public static string unityVersion => "stand-in";
        /// <summary>
        /// Starts at 60 here, where Unity's default is -1.
        /// </summary>
        public static int targetFrameRate { get; set; } = 60;

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "bhop-game");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.Equals(CultureInfo.InvariantCulture)) return SystemLanguage.Unknown;
                // Only a culture whose English language name equals a member name maps. Chinese
                // gives plain Chinese, never the Simplified or Traditional members, and names such
                // as Norwegian Bokmål give Unknown.
                var english = c.TwoLetterISOLanguageName == "iv" ? "" : new CultureInfo(c.TwoLetterISOLanguageName).EnglishName;
                return Enum.TryParse(english, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// The address is only recorded and printed, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Console.Out.WriteLine("open url: " + url);
        }

        public static void Quit() => Engine.QuitRequested = true;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Engine.Routine routine;
        internal Coroutine(Engine.Routine r) { routine = r; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Engine.LoadResource(path, typeof(T));
        /// <summary>
        /// The asset is loaded before this returns and the request is already done, where Unity
        /// loads over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Engine.LoadResource(path, typeof(Object)), isDone = true };
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.FindObjects(typeof(T), true).Cast<T>().ToArray();
        /// <summary>
        /// Nothing is unloaded, and the operation is done at once.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData d) { data = d; }
        public string name => data?.name;
        public int handle => data?.handle ?? 0;
        public bool IsValid() => data != null;
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static int sceneCount => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        public static Scene GetSceneByName(string name) => new Scene(Engine.scenes.LastOrDefault(s => s.name == name));
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.data == null || !scene.data.loaded) throw new ArgumentException("SceneManager.SetActiveScene failed; invalid scene");
            Engine.activeScene = scene.data;
            return true;
        }
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.QueueLoad(sceneName, LoadSceneMode.Single);
    }
}
