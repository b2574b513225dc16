/*
 * Captures Unity log messages into an on-screen text buffer and into per-severity lists. DebugHook
 * is kept as a single persistent instance, and the txtDebug and txtInfo components put their Text
 * fields into its static slots on Start. Messages reach HandleLog in two ways: through
 * Application.logMessageReceived, which is subscribed only when DebugActive is already true at
 * enable time, or through SafeLog's queue, which Update drains one entry per frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
public class DebugHook : MonoBehaviour {
    public static DebugHook i;
    public static bool DebugActive = false;
    private string newtext=string.Empty;
    public static Text txtDebug;
    public static Text txtInfo;
    public static Queue<string> logQueue=new Queue<string>();
    public static List<string> logInfo = new List<string>();
    public static List<string> logWarning = new List<string>();
    public static List<string> logError = new List<string>();
    public static List<string> logException = new List<string>();
    public static List<string> logAssert = new List<string>();

    /// <summary>
    /// The first instance claims the static slot and survives scene loads, and any later copy
    /// destroys itself, so only one hook stays alive.
    /// </summary>
    void Awake () {
        if (!i)
        {
            i = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start() {
        if(DontDestorysCanvas.i != null) {
            DontDestorysCanvas.i.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null and ignores writes while no txtInfo component has registered its Text.
    /// </summary>
    public static string txtInfoText {
        get {
            if(txtInfo) {
                return txtInfo.text;
            }
            return null;
        }
        set {
            if(txtInfo)
                txtInfo.text = value;
        }
    }

    public void OnEnable() {
        if(DebugActive) {
            Debug.Log("DebugLogHook OnEnable");
            Application.logMessageReceived += HandleLog;
            Debug.Log("DebugLogHook OnEnable--");
        }
    }
    public void OnDisable() {
        Application.logMessageReceived -= HandleLog;
        
        CancelInvoke();
    }
    void Update() {
        LogQueueProcess();
    }
        /// <summary>
        /// The newest message goes first. When the buffer passes 5000 characters, the tail holding
        /// the oldest text is cut off. The per-type lists keep growing without limit while
        /// DebugActive is true.
        /// </summary>
        public void HandleLog(string logString, string stackTrace, LogType type) {
        int maxTextLength = 5000;
        newtext = type.ToString() + " " + logString + " \n" + newtext;
        if(newtext.Length > maxTextLength) {
            newtext = newtext.Substring(0,maxTextLength);
        }
        if(DebugHook.txtDebug != null) {
            DebugHook.txtDebug.text = newtext;
        }

        if(DebugActive) {
            if(type == LogType.Log) logInfo.Add(logString);
            if(type == LogType.Warning) logWarning.Add(logString);
            if(type == LogType.Error) logError.Add(logString);
            if(type == LogType.Exception) logException.Add(logString);
            if(type == LogType.Assert) logAssert.Add(logString);
        }

    }

    public static void SafeLog(string str) {
        logQueue.Enqueue(str);
    }
    /// <summary>
    /// Handles at most one queued message per frame and tags it as LogType.Log, so a burst of 10
    /// SafeLog calls takes 10 frames to show.
    /// </summary>
    void LogQueueProcess(LogType type = LogType.Log) {
        if(logQueue.Count > 0) {
            HandleLog(logQueue.Dequeue(), "", type);
        }
    }

}

public class txtDebug : MonoBehaviour {
    void Start() {
        DebugHook.txtDebug = GetComponent<Text>();
    }
}
public class txtInfo: MonoBehaviour {
    void Start() {
        DebugHook.txtInfo = GetComponent<Text>();
    }
}
