/*
 * Keeps a short rolling text log: Start publishes this instance as GameState.DebugLogHandler,
 * where other scripts can write txt_debug1 and txt_debug2, and HandleLog appends each formatted
 * entry and rewrites txt_debug2 with the newest entries.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;
using System;

public class DebugLogHandler : MonoBehaviour
{
    public GUIStyle debugStyle;
    public Text txt_debug1;
    public Text txt_debug2;
    string debugLog;

    List<string> listLog = new List<string>();
    void Start()
    {
        GameState.DebugLogHandler = this;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        string str = "\n [" + type + "] : " + logString;
        listLog.Add(str);
        if (type == LogType.Exception)
        {
            str = "\n" + stackTrace;
            listLog.Add(str);
        }

        debugLog = string.Empty;
        // Keeps only the last 10 entries. An exception adds two entries, its message and its stack
        // trace, so 9 stored entries plus an exception become 11 and the oldest one is dropped.
        listLog = listLog.Skip(Math.Max(0, listLog.Count - 10)).ToList();
        foreach (string ss in listLog)
        {
            debugLog += ss;
        }
        txt_debug2.text = debugLog;
    }

    void OnGUI()
    {
    }
}
