/*
 * Lists the ad providers and the base class they extend. Subclasses track an on-screen ad in
 * IsBeingShown, and a finished ad calls OnFinalizeAd, which runs the pending FinalizeAd action
 * once.
 */
using System;
using UnityEngine;

public enum AdsProvider
{
    UnityAds,
}

public abstract class AdsProviderBase
{
    protected bool IsBeingShown;
    public Action FinalizeAd;

    protected AdsProviderBase()
    {
    }

    public virtual void Initialize()
    {
        this.IsBeingShown = false;
    }

    public abstract void ShowVideoAd();

    public abstract bool IsVideoAdReady();

    public abstract bool IsRewardedVideoAdReady();
    
    public void OnFinalizeAd()
    {
        this.IsBeingShown = false;
        if (FinalizeAd != null)
        {
            FinalizeAd();
            // Cleared after the call, so an action never runs for a second ad.
            FinalizeAd = null;
        }
    }

}
