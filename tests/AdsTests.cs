using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
    [Fact]
    public void VideoAdRunsItsActionOnceAfterItFinishes()
    {
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        var runs = 0;
        Assert.True(AdsManager.Instance.IsVideoAdReady());
        AdsManager.Instance.ShowVideoAd(() => runs++);
        AdsManager.Instance.ShowVideoAd();
        Assert.Equal(1, runs);
        Assert.True(AdsManager.Instance.IsVideoAdReady());
    }

    [Fact]
    public void TimedAdWaitsOutItsThreeMinutesWhateverTheGamesCount()
    {
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        AdsController.Instance.Initialize();
        AdsController.Instance.IncreaseGamesCount();
        AdsController.Instance.IncreaseGamesCount();
        var runs = 0;
        var output = Play.Capture(() => AdsController.Instance.ShowVideoAdIfTimeToShow(() => runs++));
        Assert.False(AdsController.Instance.IsItTimeToShowAd());
        Assert.Equal(0, runs);
        // No "ad:" line means Advertisement.Show was never reached.
        Assert.DoesNotContain("ad:", output);
    }

    [Fact]
    public void PcBuildIsAlwaysReadyAndOnlyLogs()
    {
        var pc = new PCBuild();
        pc.Initialize();
        Assert.True(pc.IsVideoAdReady() && pc.IsRewardedVideoAdReady());
        Assert.Equal("There will be shown video ad", Play.Capture(pc.ShowVideoAd).Trim());
    }
}
