/*
 * Ad provider that reports every ad as ready and, instead of showing one, only writes a log
 * message.
 */
using UnityEngine;

public class PCBuild : AdsProviderBase
{
    public PCBuild()
    {
    }

    public override void Initialize()
    {
    }

    public override bool IsRewardedVideoAdReady()
    {
        return true;
    }

    public override bool IsVideoAdReady()
    {
        return true;
    }

    public override void ShowVideoAd()
    {
        Debug.Log("There will be shown video ad");
    }
}
