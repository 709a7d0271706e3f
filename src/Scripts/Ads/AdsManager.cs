/*
 * Singleton that forwards ad display and readiness checks to an AdsProviderBase. AdsProvider stays
 * null until Initialize runs, so Initialize must be called first.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager
{
    private static IPrize Prize;

    private AdsManager() { }
    public static AdsManager Instance = new AdsManager();
    
    private AdsProviderBase AdsProvider;

    event EventHandler FinalizeAd;
    
    public void Initialize(AdsProvider adsProvider)
    {
        this.SetAdsProvider(adsProvider);
        this.AdsProvider.Initialize();
    }

    public void ShowVideoAd()
    {
        AdsProvider.ShowVideoAd();
    }

    public void ShowVideoAd(Action action)
    {
        // The callback is stored on the provider before the ad is shown, replacing any earlier
        // one.
        AdsProvider.FinalizeAd = action;
        this.ShowVideoAd();
    }

    public bool IsRewardedVideoAdReady()
    {
        return this.AdsProvider.IsRewardedVideoAdReady();
    }

    public bool IsVideoAdReady()
    {
        return this.AdsProvider.IsVideoAdReady();
    }

    private void SetAdsProvider(AdsProvider adsProvider)
    {
        // Whatever value is passed, the provider is always a new UnityAds.
        this.AdsProvider = new UnityAds();
    }
}
