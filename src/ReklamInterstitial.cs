/*
 * Keeps one persistent object that counts down the seconds between interstitial ads in
 * GameState.reklam_sayac and raises GameState.reklam_beklendi when the count reaches zero.
 * ReklamiGoster shows an ad only while that flag is up, then restarts the countdown. The ad unit
 * id comes from a web-supplied config when one exists, otherwise from per-platform static ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReklamInterstitial : MonoBehaviour {

    public bool test_button;
    public float reklam_bekle_sn = 60;

    public static string reklamId_Android = "ca-app-pub-0000000000000000/1111111111";
    public static string reklamId_iOS = "ca-app-pub-0000000000000000/2222222222";
    public static string reklamId_Amazon = "ca-app-pub-0000000000000000/3333333333";


     InterstitialAd reklamObjesi;
    /// <summary>
    /// Static, so it survives scene loads and records that a persistent instance exists; later
    /// copies destroy themselves in Start.
    /// </summary>
    static bool created = false;
    public void btn_test() {
        Debug.LogWarning("ReklamInterstitial btn_test");
    }
    /// <summary>
    /// Without a web config the static ids are used. With one, andinters is the default and
    /// iosinters replaces it on iOS. iOS is tested before Amazon, so a system string matching both
    /// counts as iOS.
    /// </summary>
    public string reklam_id{
        get {
            if ( WebReklamId.randomReklam == null ) {
                Debug.Log("WebReklamId.randomReklam == null");
                string id = reklamId_Android;
                if ( iOS ) {
                    id = reklamId_iOS;
                } else if ( Amazon ) {
                    id = reklamId_Amazon;
                }


                return id;
            } else {
                string id = WebReklamId.randomReklam.andinters;
                if ( iOS ) {
                    id = WebReklamId.randomReklam.iosinters;
				} else if ( Amazon ) {
                    id = WebReklamId.randomReklam.andinters;
                }

                return id;
            }
        }
    }

    private void Start() {
        // Runs before the duplicate check, so even a copy about to be destroyed writes the id.
        GameState.reklam_id = reklam_id;
        if ( created ) {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        GameState.ReklamInterstitial = this;
        created = true;
        // Started by name, so it can also be stopped by name; it loops for the object's whole
        // life.
        StartCoroutine("reklam_sayac");
    }

    public void ChartBoostCacheKontrol() {
    }
    public void YeniReklamAl(object sender, EventArgs args) {
        if ( reklamObjesi != null ) {
            reklamObjesi.Destroy();
        }
        reklamObjesi = new InterstitialAd(reklam_id);
        // The handler subscribes itself to the new ad's close event, so closing an ad loads a
        // fresh one.
        reklamObjesi.OnAdClosed += YeniReklamAl;
        AdRequest yeni_istek = new AdRequest.Builder().Build();
        Debug.Log("!! YeniReklamAl");
        reklamObjesi.LoadAd(yeni_istek);
        Debug.Log("!! YeniReklamAl 22");
    }

    public void ReklamiGoster() {
        if ( GameState.RemoveAdsActive ) { return; }
        // An ad shows only after the countdown has reached zero; an earlier call only logs.
        if ( GameState.reklam_beklendi ) {
            if ( !GameState.RemoveAdsActive && Advertisements.initialized ) {
                Advertisements.Instance.ShowInterstitial();
            }
            // The countdown restarts from WebReklamId.wait when that value is positive, otherwise
            // from 60. For example, wait 0 gives 60 seconds and wait 90 gives 90.
            int wait = 60;
            if ( WebReklamId.wait > 0 ) {
                wait = WebReklamId.wait;
            }
            GameState.reklam_sayac = wait;
            GameState.reklam_beklendi = false;
        } else {
            Debug.LogWarning("gecis reklam hazir degil");
        }
    }

    void reklamLoadedKontrol() {
        // Assumes YeniReklamAl has already created reklamObjesi.
        if (reklamObjesi.IsLoaded() == false) {
            Debug.Log("reklamLoadedKontrol tekrar yukleniyor");
            YeniReklamAl(null, null);
        } else {
            Debug.Log("reklamLoadedKontrol zaten yuklu gosterime hazir");
        }
    }

    IEnumerator ReklamiGosterRoutine() {
        Debug.Log("!!! ReklamiGosterRoutine");
        // Polls once per frame until the ad has loaded, then shows it and restarts the countdown.
        while (reklamObjesi.IsLoaded() == false) {
            yield return null;
        }
        Debug.Log("!!! ReklamiGosterRoutine 22");
        int sayac = 60;
        if ( WebReklamId.wait > 0 ) {
            sayac = WebReklamId.wait;
        }
        GameState.reklam_sayac = sayac;
        reklamObjesi.Show();
        Debug.Log("!!! ReklamiGosterRoutine 33");
        GameState.reklam_beklendi = false;
    }

    public void UnityGecisReklami() {
    }

    IEnumerator reklam_sayac() {
        Debug.Log("reklam_sayac baslatildi");
        List<string> sayma = new List<string>() { "mainmenu", "kutu", "wheel" };
        while (true) {

            // Seconds spent in the mainmenu, kutu or wheel scenes do not count toward the next ad.
            if (sayma.Contains(SceneManager.GetActiveScene().name) == false) {
                GameState.reklam_sayac -= 1;
            }
            // The counter keeps going below zero until an ad is shown and resets it, and the ready
            // flag stays true until then.
            if (GameState.reklam_sayac <= 0) {
                GameState.reklam_beklendi = true; ;
            }
            if (GameState.reklam_sayac % 10 == 0 && GameState.reklam_sayac != 60) {
                string id = "null";
                if (WebReklamId.randomReklam != null) {
                    id = WebReklamId.randomReklam.alias;
                }

            }
            // WaitForSeconds uses scaled time, so the countdown pauses while Time.timeScale is 0.
            yield return new WaitForSeconds(1);

        }
    }

    void reklam_beklendi_aktiflestir() {
        GameState.reklam_beklendi = true;
    }
    void OnGUI() {
        if (test_button) {
            if (GUI.Button(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 150, 300, 300), "Reklamı Göster")) {
            }
        }
    }
    public static bool iOS {
        get {
            // The platform is detected by a substring of the reported OS string, and each read
            // also writes a log line.
            if ( SystemInfo.operatingSystem.Contains("iPhone OS") || SystemInfo.operatingSystem.Contains("iOS") ) {
                Debug.Log("iOS true");
                return true;
            }
            Debug.Log("iOS false");
            return false;
        }
    }
    public static bool Amazon {
        get {
            if ( SystemInfo.operatingSystem.Contains("Amazon") || SystemInfo.operatingSystem.Contains("Fire") ) {
                Debug.Log("Amazon true");
                return true;
            }
            Debug.Log("Amazon false");
            return false;
        }
    }
}
