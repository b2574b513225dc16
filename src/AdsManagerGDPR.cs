/*
 * Keeps a persistent object across scene loads and offers a static check of whether the region
 * returned by PreciseLocale.GetRegion is one of a fixed list of region codes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class AdsManagerGDPR : MonoBehaviour { 
    public GameObject go_GDPRPanel;
    void Start () {
        DontDestroyOnLoad(gameObject);	
	}
    /// <summary>
    /// The list is rebuilt on every call and matched with exact, case-sensitive string comparison,
    /// so a region reported in another case or form returns false.
    /// </summary>
    public static bool IsGDPRRegion() {
        List<string> GDPRRegion = new List<string>() {
            "BE",
            "EL",
            "LT",
            "PT",
            "BG",
            "ES",
            "LU",
            "RO",
            "CZ",
            "FR",
            "HU",
            "SI",
            "DK",
            "HR",
            "MT",
            "SK",
            "DE",
            "IT",
            "NL",
            "FI",
            "EE",
            "CY",
            "AT",
            "SE",
            "IE",
            "LV",
            "PL",
            "UK",
            "CH",
            "NO",
            "IS",
            "LI",
            "GB",
            "GR",
            "OE",
        };
        return GDPRRegion.Contains(PreciseLocale.GetRegion());
    }
}
