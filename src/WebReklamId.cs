/*
 * Loads remote ad and game settings as JSON, picks one ad id set by weighted random choice, and
 * pushes it and the other values into the static ad setup, GameState and Prefs. WebReklamId is a
 * persistent singleton: Start fetches once and then retries every 15 seconds until ready is true.
 * The serializable classes mirror the JSON shape for JsonUtility, so their field names must match
 * the JSON keys. Missing numeric keys parse as 0, and several settings are copied only when
 * positive so that existing defaults are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ResultReklamIds2
{
    public string ids;
}

[Serializable]
public class ResultReklamIds
{
    public List<ResultReklamId> ids;
    public List<GameServer> servers;
    public int maxplayer;
    public int wait;
    public int waitfirst;

    public float unityintersfactor;
    public float unityintersfactor_android;
    public float unityintersfactor_ios;

    public bool boost;
    public int boosttime;
    public float boostfactor;

    public bool extracase;
    public int extracasecount;
    public int extracasetime;

    public bool SocketStatsEnabled;
    public string SocketStatsUrl;
    public float SocketStatsFreq;

    public float ScoreboardReklamBekle;

    public bool forcecontrol;
    public int controlid;

    public float JumpForceKolaylastir;
    public int JumpForceKolaylastirPuan;
}

[Serializable]
public class ResultReklamId
{
    public int freq;

    public string alias;

    public string andinters;
    public string andreward;

    public string iosinters;
    public string iosreward;

    public string unityadsidand;
    public string unityadsidios;

    /// <summary>
    /// Not read from the JSON by intent: WebReklamJson overwrites it with the running total of
    /// freq, which RandomReklamId searches.
    /// </summary>
    public int cumulative_freq;
}

[Serializable]
public class GameServer
{
    public string name;
    public string url;
}

public class WebReklamId : MonoBehaviour
{
    string url = "https://uc.game-services.example/adids.json";

    int sum_freq;

    ResultReklamIds reklamIds;

    public static ResultReklamId randomReklam;
    public static int wait;
 
    public string randomReklamAlias;
    public string randomReklamAdmobInster;
    public string randomReklamUnityAdsId;

    public bool ready;

    public static WebReklamId i;

    /// <summary>
    /// A fixed ad id set that ForceTestReklam puts in place of the random pick.
    /// </summary>
    ResultReklamId googleTestAds = new ResultReklamId()
    {
        alias = "Google Tests Ads",
        andinters = "ca-app-pub-3940256099942544/1033173712",
        iosinters = "ca-app-pub-3940256099942544/1033173712",
        andreward = "ca-app-pub-3940256099942544/5224354917",
        iosreward = "ca-app-pub-3940256099942544/5224354917",
    };

    /// <summary>
    /// Only the first instance survives scene loads; any later copy is destroyed, so i keeps the
    /// persistent one.
    /// </summary>
    void Awake()
    {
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

    void Start()
    {
        getRandomReklam();
        // First check after 10 seconds, then every 15 seconds.
        InvokeRepeating("ReklamIdGetirKontrol", 10, 15);
    }

    /// <summary>
    /// Each retry starts a new request, even if an earlier one is still in flight.
    /// </summary>
    void ReklamIdGetirKontrol ()
    {
        if (!ready)
        {
            getRandomReklam();
            Debug.LogWarning("ReklamIdGetirKontrol id yeniden cekiliyor - ready degil");
        }
        else
        {
            Debug.LogWarning("ReklamIdGetirKontrol zaten ready");
            // CancelInvoke with no argument stops every pending Invoke on this component, which
            // ends the retry loop.
            CancelInvoke();
        }
    }

    public void getRandomReklam()
    {
        StartCoroutine (WebReklamJson());
    }

    /// <summary>
    /// Counts iPhone, macOS player, tvOS and any device model containing "iPad" as Apple, which
    /// selects the iOS ad ids.
    /// </summary>
    public static bool iosCheck()
    {
        var os = Application.platform;
        if (os == RuntimePlatform.IPhonePlayer || os == RuntimePlatform.OSXPlayer || os == RuntimePlatform.tvOS || SystemInfo.deviceModel.Contains("iPad"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps run in order: weights, random pick, ad counter, ad ids, ready, then the other
    /// GameState settings and the services that depend on them. A network error skips them all and
    /// leaves ready false for the next retry.
    /// </summary>
    IEnumerator WebReklamJson()
    {
        WWW www = new WWW(url);

        yield return www;
        if (www.error == null)
        {
            reklamIds = JsonUtility.FromJson<ResultReklamIds>(www.text.Trim());

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log("------");

                // Builds cumulative weights. For example, freq 5, 3, 2 gives cumulative_freq 5, 8,
                // 10 and sum_freq 10.
                sum_freq = 0;
                foreach (var item in reklamIds.ids)
                {
                    sum_freq += item.freq;
                    item.cumulative_freq = sum_freq;
                    Debug.Log(item.alias + " freq: " + item.freq);
                }

                // Must run after the loop above, because RandomReklamId reads sum_freq and
                // cumulative_freq.
                randomReklam = RandomReklamId();

                wait = reklamIds.wait;
                if (wait > 0)
                {
                    GameState.reklam_sayac = wait;
                }

                // Runs after the wait assignment, so on a first start a positive waitfirst
                // overrides wait.
                if (reklamIds.waitfirst > 0 && Prefs.FirstStart)
                {
                    GameState.reklam_sayac = reklamIds.waitfirst;
                }

                // Copied without a positive check, so a key missing from the JSON sets the factor
                // to 0.
                GameState.unityintersfactor = reklamIds.unityintersfactor;
                GameState.unityintersfactor_android = reklamIds.unityintersfactor_android;
                GameState.unityintersfactor_ios = reklamIds.unityintersfactor_ios;

                Debug.LogWarning("++++ WAIT: " + reklamIds.wait);

                Debug.Log("randomReklam: " + randomReklam.alias);

                randomReklamAlias = randomReklam.alias;
                randomReklamAdmobInster = randomReklam.andinters;
                randomReklamUnityAdsId = randomReklam.unityadsidand;

                // Android ids are set first and replaced below on Apple platforms, so each
                // platform ends with its own ids.
                GleyMobileAds.CustomUnityAds.unityAdsId = randomReklam.unityadsidand;

                GleyMobileAds.CustomAdmob.interstitialId = randomReklam.andinters;
                GleyMobileAds.CustomAdmob.rewardedVideoId = randomReklam.andreward;

                if (iosCheck())
                {
                    GleyMobileAds.CustomUnityAds.unityAdsId = randomReklam.unityadsidios;

                    GleyMobileAds.CustomAdmob.interstitialId = randomReklam.iosinters;
                    GleyMobileAds.CustomAdmob.rewardedVideoId = randomReklam.iosreward;
                }

                // Set before the remaining settings are applied, so the retry loop stops even if a
                // later step fails.
                ready = true;

                GameState.BoostEnabled = reklamIds.boost;
                GameState.BoostTime = reklamIds.boosttime;
                GameState.BoostFactor = reklamIds.boostfactor;

                GameState.ExtraCaseEnabled = reklamIds.extracase;
                GameState.ExtraCaseCount = reklamIds.extracasecount;
                GameState.ExtraCaseTime = reklamIds.extracasetime;

                GameState.SocketStatsEnabled = reklamIds.SocketStatsEnabled;
                GameState.SocketStatsUrl = reklamIds.SocketStatsUrl;
                // Frequency and scoreboard wait are taken only when positive; otherwise the
                // current GameState values stay.
                if (reklamIds.SocketStatsFreq > 0)
                {
                    GameState.SocketStatsFreq = reklamIds.SocketStatsFreq;
                }

                if (reklamIds.ScoreboardReklamBekle > 0)
                {
                    GameState.ScoreboardReklamBekle = reklamIds.ScoreboardReklamBekle;
                }

                // Both services are notified after the ad ids and socket settings above are
                // assigned.
                if (SocketStatsManager.i != null)
                {
                    SocketStatsManager.i.ReloadConnection();
                }

                if (UnityAdsManagerKutu.i != null)
                {
                    UnityAdsManagerKutu.i.OnAdStart();
                }

                // A missing or empty server list leaves the current server settings as they are
                // and triggers no reconnect.
                if (reklamIds.servers != null && reklamIds.servers.Count > 0)
                {
                    GameState.GameServers = reklamIds.servers;
                    foreach (var gs in reklamIds.servers)
                    {
                        Debug.Log(gs.name);
                        Debug.Log(gs.url);
                    }

                    // The int Range excludes the upper bound, so for three servers it yields 0, 1
                    // or 2.
                    int serverIndex = UnityEngine.Random.Range(0,reklamIds.servers.Count);
                    string randomServerUrl = reklamIds.servers[serverIndex].url;
                    Debug.Log("randomServerUrl : " + randomServerUrl);
                    GameState.ServerURL = randomServerUrl;
                    ServerListPanelManager.i.ReloadServerButtons();
                    NetworkMainMenu.i.ConnectWithDelay(1f);
                }

                GameState.maxplayer = reklamIds.maxplayer;

                Debug.LogWarning("reklamIds.controlid: " + reklamIds.controlid);
                Debug.LogWarning("reklamIds.forcecontrol: " + reklamIds.forcecontrol);

                // controlid is cast directly to ControlTypes, and the options UI is refreshed only
                // if it exists.
                if (reklamIds.forcecontrol)
                {
                    Prefs.ControlType = (ControlTypes)reklamIds.controlid;

                    if (GameState.Options != null)
                    {
                        GameState.Options.UIGuncelle();
                    }
                }

                // Both jump values are applied only when JumpForceKolaylastirPuan is positive.
                if (reklamIds.JumpForceKolaylastirPuan > 0)
                {
                    GameState.JumpForceKolaylastirPuan = reklamIds.JumpForceKolaylastirPuan;
                    GameState.JumpForceKolaylastir = reklamIds.JumpForceKolaylastir;
                    Debug.LogWarning("GameState.JumpForceKolaylastirPuan: " + GameState.JumpForceKolaylastirPuan);
                    Debug.LogWarning("GameState.JumpForceKolaylastir: " + GameState.JumpForceKolaylastir);
                }
            }
        }
    }

    /// <summary>
    /// Picks one entry with probability freq / sum_freq, by drawing a number in [0, sum_freq) and
    /// returning the first entry whose cumulative_freq is above it.
    /// </summary>
    public ResultReklamId RandomReklamId()
    {
        int rand = UnityEngine.Random.Range(0,sum_freq);
        foreach (var item in reklamIds.ids)
        {
            // With cumulative values 5, 8, 10: a draw of 6 fails 6 < 5, then passes 6 < 8, so the
            // second entry is returned, as it is for draws 5 to 7.
            if (rand < item.cumulative_freq)
            {
                return item;
            }
        }
        // Reached when no entry qualifies; for example, when every freq is 0, Range(0, 0) returns
        // 0 and no cumulative value is above it.
        return null;
    }

    /// <summary>
    /// Only the static randomReklam changes; the ad id fields set in WebReklamJson keep their
    /// values.
    /// </summary>
    public void ForceTestReklam()
    {
        randomReklam = googleTestAds;
    }
}
