/*
 * Singleton that decides when a video ad is due: more than three minutes since the last reset and
 * at least two games counted. Showing an ad resets both.
 */
using System;

public class AdsController
{
    private const int MandatoryGamesCount = 2;
    
    private TimeSpan TimeLimit = new TimeSpan(0,3,0);
    
    private TimeSpan TimeElapsed;
    private DateTime FirstDateTime;
    private int GamesCount;
    
    private AdsController()
    {
        this.GamesCount = 1;
        this.FirstDateTime = DateTime.Now;
    }

    public static AdsController Instance = new AdsController();

    public void Initialize()
    {
        this.GamesCount = 1;
        this.FirstDateTime = DateTime.Now;
    }

    public bool IsItTimeToShowAd()
    {
        this.TimeElapsed = DateTime.Now.Subtract(this.FirstDateTime);
        // GamesCount starts at 1, so one IncreaseGamesCount call meets the two-game minimum.
        return TimeSpan.Compare(TimeElapsed, TimeLimit) > 0 && GamesCount >= MandatoryGamesCount;
    }

    public void IncreaseGamesCount()
    {
        this.GamesCount++;
    }

    public void ShowVideoAdIfTimeToShow(Action action)
    {
        if (IsItTimeToShowAd())
        {
            // The counters reset before the ad is requested, so the next ad waits another full
            // interval.
            FirstDateTime = DateTime.Now;
            GamesCount = 1;
            AdsManager.Instance.ShowVideoAd(action);
        }
    }
}
