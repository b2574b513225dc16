// Stand-in for the engine's Android Java bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject):
// a tiny model of the Android device with no apps installed. Only the calls the game makes exist:
// the Intent class and object, Uri.parse, UnityPlayer.currentActivity with getPackageManager and
// startActivity (which logs the intent), and PackageManager.getLaunchIntentForPackage (null).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private protected readonly string className;
        readonly string value;
        string action, type;
        readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            // Only the first argument is kept, as text; no Java object is built from the arguments
            // as Unity would.
            value = args.Length > 0 ? Convert.ToString(args[0]) : null;
        }

        // The stand-in holds no Java references to release.
        public void Dispose()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        object Invoke(string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "android.content.Intent.setAction":
                    action = (string)args[0];
                    return this;
                case "android.content.Intent.setType":
                    type = (string)args[0];
                    return this;
                case "android.content.Intent.putExtra":
                    extras.Add(new KeyValuePair<string, object>((string)args[0], args[1]));
                    return this;
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    // The apps installed on the device come from STUB_INSTALLED_APPS (comma-separated package names).
                    string installed = Environment.GetEnvironmentVariable("STUB_INSTALLED_APPS") ?? "";
                    // A listed package gets a bare Intent, not the launch intent Android would
                    // build for its main activity.
                    return Array.IndexOf(installed.Split(','), (string)args[0]) >= 0 ? new AndroidJavaObject("android.content.Intent") : null;
                case "android.app.Activity.startActivity":
                    // Nothing starts here: the intent is only logged, where Android would start
                    // the activity.
                    Debug.Log("startActivity " + args[0]);
                    return null;
            }
            // Unity throws AndroidJavaException here; the stub throws a plain Exception.
            throw new Exception("java.lang.NoSuchMethodError: no method " + method + " in " + className);
        }

        public override string ToString()
        {
            if (className != "android.content.Intent")
            {
                return value ?? className;
            }
            var s = new StringBuilder("Intent { act=" + action + " typ=" + type + " extras={");
            for (int k = 0; k < extras.Count; k++)
            {
                s.Append((k > 0 ? ", " : "") + extras[k].Key + "=" + extras[k].Value);
            }
            return s.Append("} }").ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object v = (className + "." + fieldName) switch
            {
                "android.content.Intent.ACTION_SEND" => "android.intent.action.SEND",
                "android.content.Intent.EXTRA_STREAM" => "android.intent.extra.STREAM",
                "android.content.Intent.EXTRA_TEXT" => "android.intent.extra.TEXT",
                "android.content.Intent.EXTRA_SUBJECT" => "android.intent.extra.SUBJECT",
                "com.unity3d.player.UnityPlayer.currentActivity" => new AndroidJavaObject("android.app.Activity"),
                _ => throw new Exception("java.lang.NoSuchFieldError: no static field " + fieldName + " in " + className)
            };
            return (FieldType)v;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (className == "android.net.Uri" && methodName == "parse")
            {
                return (ReturnType)(object)new AndroidJavaObject("android.net.Uri", args[0]);
            }
            throw new Exception("java.lang.NoSuchMethodError: no static method " + methodName + " in " + className);
        }
    }
}
