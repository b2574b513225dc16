/*
 * Shows the rewarded-play button on the main menu only while the AdColonyManager countdown has run
 * out, checking once per second. When debugMode is on, it also writes a readout of the ad flags
 * and the remaining time. Start hides the button and registers this instance in GameState. The
 * Cache and Goster methods only log their own names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChartBoostManager : MonoBehaviour
{


    public bool hasRewardedVideo;
    public bool hasInterstitial;
    public Text txtDebug;
    private string debugExtra;
    private bool debugMode = true;

    public GameObject goPlayRewarded;

    public AdColonyManager adColonyManager;

    bool odulVerildi;

    void Start()
    {
        goPlayRewarded.SetActive(false);
        GameState.ChartBoostManager = this;
        // BoolGuncelle runs at once and then every second.
        InvokeRepeating("BoolGuncelle", 0f, 1f);
    }

    void OdulVerildiSifirla()
    {
        odulVerildi = false;
    }

    public void ExampleSceneYukle()
    {
        SceneManager.LoadScene("ChartboostExample");
    }

    void BoolGuncelle()
    {
        if (SceneManager.GetActiveScene().name == "mainmenu")
        {
            // If the reference is missing or its object was destroyed, the button is looked up
            // again by the name ChartboostPlay.
            if (!goPlayRewarded)
                goPlayRewarded = GameObject.Find("ChartboostPlay");

            // The button shows when KalanSure is zero or below and is hidden while time remains,
            // for example at 30.
            if (adColonyManager.KalanSure <= 0)
            {
                goPlayRewarded.SetActive(true);
            }
            else
            {
                goPlayRewarded.SetActive(false);
            }

            if (this.debugMode)
            {
                DebugGuncelle();
            }
        }
    }

    void DebugGuncelle()
    {
        // With no debug Text assigned, the readout is skipped.
        if (!this.txtDebug)
            return;

        string msg = string.Format("hasRewardedVideo: {0}\nhasInterstitial: {1}\n Kalan: {2}", hasRewardedVideo, hasInterstitial, adColonyManager.KalanSure);
        // debugExtra is appended after the three status lines.
        msg += this.debugExtra;
        this.txtDebug.text = msg;

    }

    public void CacheInterstitial()
    {
        Debug.Log("CacheInterstitial");
    }

    public void CacheRewardAd()
    {
        Debug.Log("CacheRewardAd");
    }

    public void GosterRewardAd()
    {
        Debug.Log("GosterRewardAd");
    }

    public void GosterInterstitial()
    {
        Debug.Log("GosterInterstitial");
    }
}
