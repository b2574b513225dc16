// Stand-in for the ads mediation plug-in (global Advertisements, namespace GleyMobileAds). Plain:
// the user's consent is kept in PlayerPrefs, Initialize marks the ads initialized, a rewarded video
// is available once initialized and finishes (calls back true) on the next frame, and an
// interstitial closes on the next frame.
using System;
using System.Collections.Generic;
using GleyMobileAds;
using UnityEngine;

public class Advertisements
{
    const string ConsentKey = "UserConsent";

    internal static Advertisements instance;

    public static bool initialized;

    public static Advertisements Instance => instance ??= new Advertisements();

    public bool UserConsentWasSet()
    {
        return PlayerPrefs.HasKey(ConsentKey);
    }

    public void SetUserConsent(bool accept)
    {
        PlayerPrefs.SetInt(ConsentKey, (int)(accept ? GDPRConsent.Accept : GDPRConsent.Deny));
        PlayerPrefs.Save();
    }

    public GDPRConsent GetConsent()
    {
        return UserConsentWasSet() ? (GDPRConsent)PlayerPrefs.GetInt(ConsentKey) : GDPRConsent.Unset;
    }

    public void Initialize()
    {
        initialized = true;
        Debug.Log("Advertisements.Initialize consent " + GetConsent());
    }

    public bool IsRewardVideoAvailable()
    {
        return initialized;
    }

    public void ShowRewardedVideo(Action<bool> CompleteMethod)
    {
        Debug.Log("Advertisements.ShowRewardedVideo");
        StandIn.Engine.Post(() => CompleteMethod?.Invoke(true));
    }

    public void ShowInterstitial()
    {
        Debug.Log("Advertisements.ShowInterstitial");
        StandIn.Engine.Post(() => Debug.Log("Advertisements interstitial closed"));
    }
}

namespace GleyMobileAds
{
    public enum GDPRConsent
    {
        Unset = 0,
        Accept = 1,
        Deny = 2
    }

    public enum SupportedAdvertisers
    {
        Admob,
        Unity
    }

    public interface ICustomAds
    {
    }

    public class MediationSettings
    {
        public SupportedAdvertisers advertiser;
    }

    public class PlatformSettings
    {
    }

    public static class CustomUnityAds
    {
        public static string unityAdsId;
    }

    public static class CustomAdmob
    {
        public static string interstitialId;
        public static string rewardedVideoId;
    }
}
