/*
 * Adapts the Unity Ads SDK to AdsProviderBase. The readiness checks ask the SDK about the "video"
 * or "rewardedVideo" placement and also require that no ad is already on screen. ShowVideoAd sets
 * IsBeingShown and registers HandleShowResult as the SDK callback.
 */
using UnityEngine.Advertisements;

public class UnityAds : AdsProviderBase
{
    string RewardedVideoId = "rewardedVideo";
    string VideoId = "video";

    public UnityAds()
    {
    }

    public override void ShowVideoAd()
    {
        if (!this.IsVideoAdReady())
        {
            return;
        }
        IsBeingShown = true;
        var options = new ShowOptions { resultCallback = this.HandleShowResult };
        Advertisement.Show(VideoId, options);
    }

    public override bool IsRewardedVideoAdReady()
    {
        return Advertisement.IsReady(RewardedVideoId) && !this.IsBeingShown;
    }

    public override bool IsVideoAdReady()
    {
        return Advertisement.IsReady(VideoId) && !this.IsBeingShown;
    }

    private void HandleShowResult(ShowResult result)
    {
        IsBeingShown = false;
        switch (result)
        {
            case ShowResult.Finished:
                OnFinalizeAd();
                break;
            // A skipped or failed view drops the pending FinalizeAd without running it, so only
            // Finished runs it.
            case ShowResult.Skipped:
                FinalizeAd = null;
                break;
            case ShowResult.Failed:
                FinalizeAd = null;
                break;
        }
    }
}
