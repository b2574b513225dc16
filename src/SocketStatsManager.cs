/*
 * Reports usage data over a socket.io connection when GameState.SocketStatsEnabled is set.
 * ReloadConnection points the socket at GameState.SocketStatsUrl after a delay, binds the event
 * handlers and starts periodic SendStats. The server's "register" reply supplies the player id
 * used in later messages and triggers a hardware report. Every report is sent as a "playerstats"
 * event, and its "tip" field tells the kinds apart; SendRoomInfo uses the same socket to emit
 * "joinroom".
 */
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using System;
using UnityEngine.SceneManagement;

public class SocketStatsManager : MonoBehaviour
{

    public static SocketStatsManager i;
    public SocketIOComponent socket;
    private FPSInfo fpsinfo;
    public string thisPlayerId;

    public void Start()
    {
        i = this;
    }

    #region demyolunda

    public void ReloadConnection()
    {
        // The switch happens two seconds later; calling again within that time queues another run.
        this.Invoke("_reloadConnection", 2);
    }

    private void _reloadConnection()
    {
        if (GameState.SocketStatsEnabled)
        {
            Debug.LogWarning("++++++++ SOCKET STATS ++++++++");
            socket.url = GameState.SocketStatsUrl;
            socket.enabled = true;
            // Removing the handlers before adding them keeps each event bound once, however many
            // reloads happen.
            socket.Off("register", OnRegister);
            socket.Off("disconnected", OnDisconnected);
            socket.On("register", OnRegister);
            socket.On("disconnected", OnDisconnected);
            // CancelInvoke clears any earlier SendStats schedule and any other pending invoke
            // here, so only one timer runs. The first report goes out after 1 s, then every
            // SocketStatsFreq seconds.
            CancelInvoke();
            InvokeRepeating("SendStats", 1, GameState.SocketStatsFreq);
        }
    }

    private void SendStats()
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("tip", "stats");

        // "-" means no current map, and the map and mode fields are then left out.
        if (GameState.ServerMapIsim != "-")
        {
            j.AddField("ServerMapIsim", GameState.ServerMapIsim);
            j.AddField("gameMode", GameState.OyunMode.ToString());
        }
        j.AddField("scene", SceneManager.GetActiveScene().name);
        // fps is included only when an FPSInfo is assigned.
        if (this.fpsinfo != null)
        {
            j.AddField("fps", this.fpsinfo.m_lastFramerate);
        }

        // Set by OnRegister; reports sent before registration carry whatever the field held
        // before.
        j.AddField("playerid", thisPlayerId);
        j.AddField("deviceName", SystemInfo.deviceName);
        j.AddField("deviceModel", SystemInfo.deviceModel);
        j.AddField("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
        j.AddField("bhopversion", Application.version);
        j.AddField("Applicationplatform", Application.platform.ToString());
        j.AddField("ControlType", GameState.ControlTypeCache.ToString());
        socket.Emit("playerstats", j);
    }

    private void SendDeviceInfo()
    {
        // Full hardware details go out once per registration, while periodic reports carry only
        // the device name, model and identifier.
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("tip", "deviceinfo");

        j.AddField("deviceName", SystemInfo.deviceName);
        j.AddField("deviceModel", SystemInfo.deviceModel);
        j.AddField("deviceType", SystemInfo.deviceType.ToString());
        j.AddField("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
        j.AddField("graphicsDeviceID", SystemInfo.graphicsDeviceID);
        j.AddField("graphicsDeviceName", SystemInfo.graphicsDeviceName);
        j.AddField("graphicsDeviceType", SystemInfo.graphicsDeviceType.ToString());
        j.AddField("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
        j.AddField("graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID);
        j.AddField("graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
        j.AddField("graphicsMemorySize", SystemInfo.graphicsMemorySize);
        j.AddField("graphicsMultiThreaded", SystemInfo.graphicsMultiThreaded.ToString());
        j.AddField("graphicsShaderLevel", SystemInfo.graphicsShaderLevel);
        j.AddField("maxTextureSize", SystemInfo.maxTextureSize);
        j.AddField("npotSupport", SystemInfo.npotSupport.ToString());
        j.AddField("operatingSystem", SystemInfo.operatingSystem);
        j.AddField("Applicationplatform", Application.platform.ToString());
        j.AddField("processorCount", SystemInfo.processorCount);

        j.AddField("processorFrequency", SystemInfo.processorFrequency);
        j.AddField("processorType", SystemInfo.processorType);
        j.AddField("supportsAccelerometer", SystemInfo.supportsAccelerometer);
        j.AddField("supportsComputeShaders", SystemInfo.supportsComputeShaders);
        j.AddField("supportsGyroscope", SystemInfo.supportsGyroscope);
        j.AddField("supportsImageEffects", SystemInfo.supportsImageEffects);
        j.AddField("supportsInstancing", SystemInfo.supportsInstancing);
        j.AddField("supportsLocationService", SystemInfo.supportsLocationService);
        j.AddField("supportsMotionVectors", SystemInfo.supportsMotionVectors);
        j.AddField("supportsRenderTextures", SystemInfo.supportsRenderTextures);
        j.AddField("supportsShadows", SystemInfo.supportsShadows);
        j.AddField("systemMemorySize", SystemInfo.systemMemorySize);
        socket.Emit("playerstats", j);
    }

    void OnRegister(SocketIOEvent e)
    {
        try
        {
            Debug.Log("Succesfully registered, with id: " + e.data);
            // The reply must contain a string "id". A missing field throws inside the try and is
            // only logged, and then no device info is sent.
            thisPlayerId = e.data["id"].str;
            Debug.Log("thisPlayerId: " + thisPlayerId);
            SendDeviceInfo();
        }
        catch (Exception er)
        {
            Debug.LogError(er.ToString());
        }
    }

    void OnDisconnected(SocketIOEvent e)
    {
        Debug.Log("player disconnected: " + e.data);
        string id = e.data["id"].str;
    }

    //--------------------------
    public void SendRoomInfo()
    {
        // Trim strips surrounding whitespace, so the room key is the bare map name.
        string room = ($"{GameState.ServerMapIsim}").Trim();
        try
        {
            Debug.Log("ConnectToRoom: " + room);
            //gidiyo
            JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
            j.AddField("room", room);
            socket.Emit("joinroom", j);
        }
        catch (System.Exception er)
        {
            Debug.LogError(er.Message);
        }
    }
    #endregion

    /// <summary>
    /// Does nothing unless stats are enabled and a socket is set. It sends the same context fields
    /// as SendStats, plus score, seconds, lastPlane and complete, which defaults to "no". Any error
    /// while building or emitting is logged as a warning without details.
    /// </summary>
    public void AnalyticsPlayerDustu(int score, int seconds, string lastPlane, string complete = "no")
    {
        if (GameState.SocketStatsEnabled)
        {
            try
            {
                if (socket == null)
                {
                    return;
                }

                JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
                j.AddField("tip", "playerdustu");

                if (GameState.ServerMapIsim != "-")
                {
                    j.AddField("ServerMapIsim", GameState.ServerMapIsim);
                    j.AddField("gameMode", GameState.OyunMode.ToString());
                }
                j.AddField("scene", SceneManager.GetActiveScene().name);
                if (this.fpsinfo != null)
                {
                    j.AddField("fps", this.fpsinfo.m_lastFramerate);
                }
                j.AddField("playerid", thisPlayerId);
                j.AddField("score", score);
                j.AddField("seconds", seconds);
                j.AddField("lastPlane", lastPlane);
                j.AddField("complete", complete);

                j.AddField("deviceName", SystemInfo.deviceName);
                j.AddField("deviceModel", SystemInfo.deviceModel);
                j.AddField("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
                j.AddField("bhopversion", Application.version);
                j.AddField("Applicationplatform", Application.platform.ToString());
                j.AddField("ControlType", GameState.ControlTypeCache.ToString());
                socket.Emit("playerstats", j);
            }
            catch (Exception)
            {
                Debug.LogWarning("AnalyticsPlayerDustu err");
            }
        }
    }
}
