/*
 * Bundles one ad network's script with its mediation settings and per-platform settings.
 */
using GleyMobileAds;
using System.Collections.Generic;

/// <summary>
/// Advertisers class
/// </summary>
public class Advertiser
{
    /// <summary>
    /// Advertiser script
    /// </summary>
    public ICustomAds advertiserScript;
    /// <summary>
    /// Advertiser desc
    /// </summary>
    public SupportedAdvertisers advertiser;
    /// <summary>
    /// Mediation settings 
    /// </summary>
    public MediationSettings mediationSettings;
    /// <summary>
    /// Platform settings
    /// </summary>
    public List<PlatformSettings> platformSettings;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="advertiserScript"></param>
    /// <param name="mediationSettings"></param>
    /// <param name="platformSettings"></param>
    public Advertiser(ICustomAds advertiserScript, MediationSettings mediationSettings, List<PlatformSettings> platformSettings)
    {
        this.advertiserScript = advertiserScript;
        this.mediationSettings = mediationSettings;
        // The advertiser is copied out of mediationSettings, so a null mediationSettings throws a
        // NullReferenceException here.
        advertiser = mediationSettings.advertiser;
        this.platformSettings = platformSettings;
    }
}
