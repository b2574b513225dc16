/*
 * Downloads an offer list as JSON, records for each offer whether its Android package is
 * installed, and picks one random offer into the static randomOffer. Offers whose region equals
 * the system language name are preferred, and "global" offers are used only when none match. The
 * static ready becomes true only after a successful parse; readers of randomOffer and
 * offersAndroidPackageNames should check it first, since both stay unset until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ResultOffers
{
    public List<ResultOffer> offers;
}

[Serializable]
public class ResultOffer 
{
    public string region;
    public string appname;
    public string android_package;
    public string fullurl;

    public string bhop_knife;
}

public class WebOfferWall : MonoBehaviour
{
    /// <summary>
    /// Checks every package from the last fetched offer list and returns true on the first one that
    /// is installed. Before a successful fetch the list is null, and reading this property throws.
    /// </summary>
    public static bool appinstalled 
    {
        get
        {
            foreach (var p in offersAndroidPackageNames) 
            {
                if (IsAppInstalled(p))
                    return true;
            }
            return false;
        }
    }

    string url = "https://uc.game-services.example/offers.json";

    int sum_freq;

    ResultOffers offers;

    List<ResultOffer> regionOffers;
    List<ResultOffer> globalOffers;

    public static ResultOffer randomOffer;
    public static bool ready;
    public static List<string> offersAndroidPackageNames;

    public static WebOfferWall i;

    void Awake()
    {
        i = this;
    }

    void Start()
    {
        getOfferWall();
    }

    public void getOfferWall()
    {
        StartCoroutine(OfferWallJson());
    }

    /// <summary>
    /// The "region" is the SystemLanguage enum name, for example "English", so offer.region values
    /// must use those names to match.
    /// </summary>
    public string getRegion()
    {
        Debug.LogWarning("Application.systemLanguage.ToString(): '" + Application.systemLanguage.ToString() + "'");
        return Application.systemLanguage.ToString();
    }

    /// <summary>
    /// Treats a package as installed when Android's package manager returns a launch intent for it,
    /// so an installed app with no launchable activity counts as not installed. In the editor it
    /// always returns false.
    /// </summary>
    public static bool IsAppInstalled(string bundleID)
    {
        if (Application.isEditor)
            return false;

        using AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        using AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");

        using AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject launchIntent = null;
        try
        {
            // An exception from the Java call is logged and leaves launchIntent null, so the
            // result is false.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception e)
        {
            Debug.Log ("exception" + e.Message);
        }
        // Disposing frees only the Java reference; the C# variable keeps its non-null value, so
        // the check below still works.
        launchIntent?.Dispose();

        if (launchIntent == null)
            return false;
        else
            return true;
    }

    /// <summary>
    /// On a network error nothing is logged and ready stays false. Nothing in this class retries
    /// the request.
    /// </summary>
    IEnumerator OfferWallJson()
    {
        WWW www = new WWW(url);

        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
            }
            else
            {
                offers = JsonUtility.FromJson<ResultOffers>(www.text.Trim());

                regionOffers = new List<ResultOffer>();
                globalOffers = new List<ResultOffer>();
                List<ResultOffer> offerSelectList = new List<ResultOffer>();

                offersAndroidPackageNames = new List<string>();

                string region = getRegion();
                Debug.LogWarning("region: " + region);
                // Every offer's package goes into the name list and is checked for installation,
                // whatever its region.
                foreach (ResultOffer offer in offers.offers) 
                {
                    if (offer.region == region)
                    {
                        regionOffers.Add(offer);
                    }
                    if (offer.region == "global")
                    {
                        globalOffers.Add(offer);
                    }
                    offersAndroidPackageNames.Add (offer.android_package);
                    bool installed = IsAppInstalled (offer.android_package);
                    Prefs.SetAppInstalled (offer.android_package,installed);
                    Debug.LogWarning("++ "+offer.android_package+" installed: "+ installed);
                }

                // Region offers take priority. If neither list has entries, offerSelectList stays
                // empty and randomOffer keeps its earlier value, null on the first run.
                if (regionOffers.Count > 0)
                {
                    offerSelectList = regionOffers;
                }
                else if (globalOffers.Count > 0)
                {
                    offerSelectList = globalOffers;
                }

                // For example, with three region offers, Next(3) gives 0, 1 or 2, each equally
                // likely.
                if (offerSelectList.Count > 0)
                {
                    System.Random random = new System.Random();
                    int rand = random.Next(offerSelectList.Count);
                    randomOffer = offerSelectList[rand];
                }

                if (randomOffer != null)
                {
                    Debug.LogWarning("randomOffer: " + randomOffer.region + " " + randomOffer.appname);
                }
                else
                {
                    Debug.LogWarning("randomOffer: null");   
                }

                ready = true;
            }
        }
    }
}
