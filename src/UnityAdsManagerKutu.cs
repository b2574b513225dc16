/*
 * Drives the free extra-case buttons on the case-opening screen. A check repeating every 0.1
 * seconds reads the saved stock of extra cases and the time of the last reward, then works out the
 * seconds left in the cooldown. From these it shows, relabels and recolours a main button and a
 * banner button. A click opens a stored case, grants the reward at once for ad-free players, or
 * plays a rewarded video whose callback adds the cases and restarts the cooldown. kalanSure is
 * shared, so clicks are judged against the value from the latest check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UnityAdsManagerKutu : MonoBehaviour
{
    public GameObject btnExtraCase;
    public GameObject btnExtraCaseBanner;

    public Text txtBtnExtraCase;
    public Text txtBtnExtraCaseBanner;

    public static UnityAdsManagerKutu i;

    /// <summary>
    /// Seconds left until the next reward: positive means waiting, zero or below means claimable.
    /// Only the checks update it, so it is zero until the first one runs.
    /// </summary>
    int kalanSure = 0;

    /// <summary>
    /// "__" must be replaced before "_", otherwise each half of "__" would receive the time. With
    /// ExtraCaseCount 2 and 125 seconds left the label reads "GET 2 FREE CASE IN 02:05".
    /// </summary>
    string sablon_btnwait = "GET __ FREE CASE IN _";
    string sablon_btn
    {
        get
        {
            return  (GameState.RemoveAdsActive == false ) ? "GET _ FREE CASE WITH VIDEO AD" : "GET _ FREE CASE";                 
        }         
    }
    /// <summary>
    /// Dividing by 255 brings the channels into Unity's 0–1 range, giving roughly (0, 0.68, 0.18,
    /// 1).
    /// </summary>
    Color color_aktif = new Color(0, 174, 47, 255) / 255;
    Color color_pasif = Color.gray;

    string sablon_extracase = "EXTRA CASE: _";

    public bool anim_ready = true;

    void Awake()
    {
        i = this;

        // Both buttons start hidden, and the repeating check decides when to show them.
        btnExtraCase.SetActive(false);
        btnExtraCaseBanner.SetActive(false);

        return;
    }

    void Start()
    {        
        // The first check runs with no delay and then repeats every 0.1 seconds while the
        // component lives.
        InvokeRepeating("extra_case_kontrol", 0, .1f);

        OnAdStart();

        return;
    }
    

    public void OnAdStart()
    {        
        if (GameState.ExtraCaseEnabled == false)
        {
            Debug.LogWarning("++ GameState.ExtraCaseEnabled false - extracase yok");
            return;
        }
        else
        {
            Debug.LogWarning("++ GameState.ExtraCaseEnabled true - extracase var");
        }
    }

    public void OnShowAdClicked()
    {
        // A stored extra case is spent by opening a case, so no ad or cooldown applies.
        if (Prefs.ExtraCase > 0)
        {
            KutuAcManager.i.KutuAc();
        }
        else
        {
            // Ad-free players are paid directly, but only once the cooldown has run out.
            if (GameState.RemoveAdsActive && kalanSure <=0 )
            {
                rewardedComplete(true);
                return;
            }


            if (Advertisements.Instance.IsRewardVideoAvailable() && kalanSure <=0 )
            {
                // The callback receives whether the video finished, and only a finished video pays
                // out.
                Advertisements.Instance.ShowRewardedVideo(rewardedComplete);                
            }
        }
    }
    void rewardedComplete(bool completed)
    {
        if (completed)
        {
            // Adding the count and stamping the current time restarts the ExtraCaseTime-second
            // cooldown from now.
            Prefs.ExtraCase += GameState.ExtraCaseCount;
            Prefs.ExtraCaseSonGosterilme = CurrentTime();
        }

        // Refreshes both buttons at once instead of waiting for the next tick.
        extra_case_kontrol();
    }

    public void OnShowAdBannerClicked()
    {
        if (GameState.RemoveAdsActive && kalanSure <=0)
        {
            rewardedComplete(true);
            return;
        }


        if (Advertisements.Instance.IsRewardVideoAvailable()  && kalanSure <=0 )
        {
            Advertisements.Instance.ShowRewardedVideo(rewardedComplete);            
        }
    }

    void Update()
    {
        return;
    }

    private void extra_case_banner_kontrol()
    {
        if (GameState.ExtraCaseEnabled == false)
        {
            return;
        }

        if (btnExtraCaseBanner == null)
        {
            return;
        }

        Image img = btnExtraCaseBanner.GetComponent<Image>();

        if (img == null)
        {
            return;
        }

        // Elapsed seconds since the last reward. For example, ExtraCaseTime 600 with 450 seconds
        // elapsed leaves kalanSure at 150.
        int span = CurrentTime() - Prefs.ExtraCaseSonGosterilme;

        kalanSure = GameState.ExtraCaseTime - span;

        if (Prefs.ExtraCase <= 0 && KutuAcManager.i.coin_yeterli == false)  // extracize kalmadiki
        {
            btnExtraCaseBanner.SetActive(false);
            return;
        }

        // Once the cooldown is over the banner is shown, but it is relabelled and turned green
        // only when a video is available.
        if (kalanSure < 0)
        {
            if (Advertisements.Instance.IsRewardVideoAvailable())
            {
                txtBtnExtraCaseBanner.text = sablon_btn.Replace("_", GameState.ExtraCaseCount.ToString());

                img.color = color_aktif;
            }

            btnExtraCaseBanner.SetActive(true);
        }
        else
        if (kalanSure > 0 && anim_ready)
        {
            // Formats the wait as mm:ss from the TimeSpan's Minutes and Seconds.
            int fark = (kalanSure <= 0) ? 0 : kalanSure;
            TimeSpan t = TimeSpan.FromSeconds(fark);
            string str = string.Format("{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds, t.Milliseconds);

            txtBtnExtraCaseBanner.text = sablon_btnwait.Replace("__", GameState.ExtraCaseCount.ToString()).Replace("_", str);
            {
                img.color = color_pasif;
                btnExtraCaseBanner.SetActive(true);
            }
        }


        // A false anim_ready overrides every branch above and keeps the banner hidden.
        if (anim_ready == false)
        {
            btnExtraCaseBanner.SetActive(false);
        }

    }

    public void extra_case_kontrol()
    {
        // The banner check runs first and also sets kalanSure, and the same value is computed
        // again below.
        extra_case_banner_kontrol();

        // Hidden first so that only a branch below can show it. With kalanSure exactly 0, no
        // branch matches and the button stays hidden.
        btnExtraCase.SetActive(false);

        if (GameState.ExtraCaseEnabled == false)
        {
            return;
        }

        Image img = btnExtraCase.GetComponent<Image>();

        int span = CurrentTime() - Prefs.ExtraCaseSonGosterilme;

        kalanSure = GameState.ExtraCaseTime - span;

        if (anim_ready)
        {
            // Stored cases take priority over both the cooldown and coin_yeterli.
            if (Prefs.ExtraCase > 0)
            {
                btnExtraCase.SetActive(true);
                txtBtnExtraCase.text = sablon_extracase.Replace("_", Prefs.ExtraCase.ToString());
                img.color = color_aktif;
            }
            else if (kalanSure < 0 && KutuAcManager.i.coin_yeterli == false)
            {
                if (Advertisements.Instance.IsRewardVideoAvailable())
                {
                    btnExtraCase.SetActive(true);
                    txtBtnExtraCase.text = sablon_btn.Replace("_", GameState.ExtraCaseCount.ToString());
                    img.color = color_aktif;
                }
            }
            else if (kalanSure > 0 && KutuAcManager.i.coin_yeterli == false)
            {
                int fark = (kalanSure <= 0) ? 0 : kalanSure;
                TimeSpan t = TimeSpan.FromSeconds(fark);
                string str = string.Format("{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds, t.Milliseconds);

                btnExtraCase.SetActive(true);
                txtBtnExtraCase.text = sablon_btnwait.Replace("__", GameState.ExtraCaseCount.ToString()).Replace("_", str);
                img.color = color_pasif;
            }
        }
    }


    /// <summary>
    /// Whole seconds since the Unix epoch in UTC, cast to int. Both the saved reward time and the
    /// cooldown arithmetic use it.
    /// </summary>
    public static int CurrentTime()
    {
        var nowUnixTimestamp = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc))).TotalSeconds;

        return nowUnixTimestamp;

    }
}
