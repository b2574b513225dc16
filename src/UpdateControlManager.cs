/*
 * Checks once per run for a newer app version. It downloads a JSON version record and stores it,
 * together with a parsed ratio value, in GameState. It then compares the platform's published
 * version with Application.version and shows the update panel when the published one is newer.
 * UpdateBhopPro later opens the link stored here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateControlManager : MonoBehaviour
{
    public GameObject PanelUpdateKontrol;
    public Text txt_updateMessage;
    public Text txt_updateVersion;
    private string url_update;
    /// <summary>
    /// Static, so it is shared by all instances and survives scene loads. It is set once a download
    /// attempt has finished, even one that failed, and later Starts then skip the check.
    /// </summary>
    static bool updateKontrolEdildi;
    void Start()
    {
        if (!updateKontrolEdildi)
        {
            StartCoroutine("UpdateKontrol");
        }
    }

    IEnumerator UpdateKontrol()
    {
        string url = "https://uc.updates.example";
        WWW www = new WWW(url);
        // Waits for the request to finish. On error nothing is parsed and GameState keeps its
        // earlier values.
        yield return www;
        if (www.error == null)
        {
            string response = www.text;
            if (GameState.DebugLogHandler)
            {
                GameState.DebugLogHandler.txt_debug1.text = www.text;
            }
            BhopProVersionInfo json = JsonUtility.FromJson<BhopProVersionInfo>(www.text);
            GameState.VersionInfo = json;
            // -2 remains in GameState.UpdateDurum when the OS matches neither branch, which sets
            // it apart from CompareTo's negative, zero or positive results.
            int updatedurum = -2;
            string isim = "-";
            float oran;
            // The ratio is applied only when present and parseable as a float; otherwise the
            // GameState value stays as it was.
            if (json.chartboost_ratio != null && float.TryParse(json.chartboost_ratio, out oran))
                GameState.ChartboostGosterimOran = oran;

            // Windows is grouped with Android here, so Windows runs compare against
            // android_version and use android_url.
            if (SystemInfo.operatingSystem.Contains("Android") || SystemInfo.operatingSystem.Contains("Windows"))
            {
                isim = "Android";
                // System.Version compares each component as a number, so a remote 1.10 against a
                // local 1.9 gives a positive result and the panel appears, while equal versions
                // give 0.
                updatedurum = new Version(json.android_version).CompareTo(new Version(Application.version));
                Debug.Log("updatedurum: " + updatedurum);
                url_update = json.android_url;
                if (updatedurum > 0)
                {
                    txt_updateMessage.text = json.android_message;
                    txt_updateVersion.text = json.android_version;
                    PanelUpdateKontrol.SetActive(true);
                    PanelUpdateKontrol.transform.localPosition = Vector2.zero;
                }
            }
            else if (SystemInfo.operatingSystem.Contains("iPhone OS") || SystemInfo.operatingSystem.Contains("iOS"))
            {
                isim = "iOS";
                updatedurum = new Version(json.ios_version).CompareTo(new Version(Application.version));
                Debug.Log("updatedurum: " + updatedurum);
                url_update = json.ios_url;
                if (updatedurum > 0)
                {
                    txt_updateMessage.text = json.ios_message;
                    txt_updateVersion.text = json.ios_version;
                    PanelUpdateKontrol.SetActive(true);
                    PanelUpdateKontrol.transform.localPosition = Vector2.zero;
                }
            }
            GameState.UpdateDurum = updatedurum;
            // The link is stored under "android_link" whichever branch ran. When no branch
            // matched, it keeps whatever url_update held before.
            GameState.RemoteConfig["android_link"] = url_update;

            if (GameState.DebugLogHandler)
            {
                string str = string.Empty;
                str += "os: " + isim + "\n";
                str += "Application.version: " + Application.version + "\n";
                str += "json.android_version: " + json.android_version + "\n";
                str += "json.ios_version: " + json.ios_version + "\n";
                str += "updatedurum: " + updatedurum + "\n";
                str += "url_update: " + url_update + "\n";
                str += "json.chartboost_ratio: " + json.chartboost_ratio + "\n";
                str += "GameState.ChartboostGosterimOran: " + GameState.ChartboostGosterimOran + "\n";
                str += "SystemInfo.operatingSystem: " + SystemInfo.operatingSystem + "\n";
                str += "GameState.reklam_id: " + GameState.reklam_id + "\n";


                GameState.DebugLogHandler.txt_debug2.text = str;
            }

            Debug.Log(response);
        }
        updateKontrolEdildi = true;
    }

    public void UpdateBhopPro()
    {
        Debug.Log("UpdateBhopPro: " + url_update);
        Application.OpenURL(url_update);
    }
}
