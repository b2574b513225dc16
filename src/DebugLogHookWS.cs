/*
 * Sends log entries to a Socket.IO server and can also show them on screen. Start takes the
 * SocketIOComponent on the same GameObject and answers each "giveinfo" event with a description of
 * the device and build. HandleLog emits each entry under the "DebugLookHookWS" event while the
 * socket is connected and otherwise queues a local notice. Then, if debugText is assigned, it
 * redraws that text with the last 15 entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

public class DebugLogHookWS : MonoBehaviour
{
    private SocketIOComponent socket;
    public Text debugText;
    string debugLog;

    List<string> listLog = new List<string>();

    void Start()
    {

        // A SocketIOComponent is required on this GameObject, and HandleLog reads socket too, so
        // Start must run before any entry is handled.
        socket = GetComponent<SocketIOComponent>();

        socket.On("giveinfo", (e) =>
        {
            // The incoming event must carry an "id" string field. The id is only logged, and the
            // reply does not include it.
            Debug.LogWarning("++++ Give info " + e.data["id"].str);
            Dictionary<string, string> data = new Dictionary<string, string>();

            // Spaces in the product name become hyphens, so "My Game" is sent as "My-Game".
            data["productName"] = Application.productName.Replace(" ", "-");
            data["version"] = Application.version;
            data["unityVersion"] = Application.unityVersion;
            data["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
            data["deviceName"] = SystemInfo.deviceName;
            data["deviceModel"] = SystemInfo.deviceModel;
            data["graphicsDeviceVendor"] = SystemInfo.graphicsDeviceVendor;
            data["graphicsDeviceVersion"] = SystemInfo.graphicsDeviceVersion;
            data["graphicsDeviceType"] = SystemInfo.graphicsDeviceType.ToString();
            data["graphicsShaderLevel"] = SystemInfo.graphicsShaderLevel.ToString();
            data["graphicsMemorySize"] = SystemInfo.graphicsMemorySize.ToString();
            socket.Emit("giveinfo", new JSONObject(data));

        });

    }



    void OnEnable()
    {
        Debug.LogWarning("DebugLookHookWS OnEnable");
        if (debugText != null)
        {
            debugText.text = "vvvv";
        }
    }

    void OnDisable()
    {
        Debug.LogWarning("DebugLookHookWS OnDisable");
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (socket.IsConnected)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["type"] = type.ToString();
            data["logString"] = logString;
            data["scene"] = SceneManager.GetActiveScene().name;
            socket.Emit("DebugLookHookWS", new JSONObject(data));
        }
        else
        {
            // The notice goes into the same list as the log lines, so it shows in debugText on the
            // next redraw and counts toward the 15-entry cap.
            listLog.Add("\n!! DebugLookHookWS socket bagli degil");
        }

        if (debugText != null)
        {
            string str = "\n [" + type + "] : " + logString;
            listLog.Add(str);
            if (type == LogType.Exception)
            {
                str = "\n" + stackTrace;
                listLog.Add(str);
            }

            debugLog = string.Empty;
            // Keeps the 15 newest entries. An exception's stack trace takes up an entry of its
            // own.
            listLog = listLog.Skip(Math.Max(0, listLog.Count - 15)).ToList();
            foreach (string ss in listLog)
            {
                debugLog += ss;
            }
            debugText.text = debugLog;
        }
    }

    void DebugTest()
    {
        Debug.Log("mmmm");
    }

}
