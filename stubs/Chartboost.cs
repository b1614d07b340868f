// Stand-in for the Chartboost ad network, an ad service that is not rebuilt: no ad is fetched or shown.
// It prints the ad that it would show, and reports a rewarded video as watched to the end once shown.
using System;
using UnityEngine;

public static class Chartboost
{
    public static event Action RewardedVideoCompleted;

    public static void ShowInterstitial() => Debug.Log("Chartboost: interstitial ad shown");

    public static void ShowRewardedVideo()
    {
        Debug.Log("Chartboost: rewarded video shown");
        RewardedVideoCompleted?.Invoke();
    }
}
