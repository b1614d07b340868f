/*
 * Serves the menu buttons' ad and link calls through Chartboost and Application.OpenURL. A
 * finished rewarded video is reported through Chartboost's static event, which Awake hooks and
 * OnDestroy unhooks so that a destroyed manager stops receiving it, and is passed on to the
 * scene's ModifyTukTukManager.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    #region Variables
    [SerializeField] private string RateUsLink, MoreAppsLink, PrivacyPolicyLink;
    #endregion

    #region Awake Function
    private void Awake()
    {
        Chartboost.RewardedVideoCompleted += userCompletedChartboostVideo;
    }
    #endregion

    #region OnDestroy Function
    private void OnDestroy()
    {
        Chartboost.RewardedVideoCompleted -= userCompletedChartboostVideo;
    }
    #endregion

    #region Show Ads
    public void ShowAds()
    {
        // "RemoveAds" is set by the Store once the ad removal is bought.
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            Chartboost.ShowInterstitial();
        }
    }
    #endregion

    #region Show Rewarded Video
    public void ShowRewardedVideo()
    {
        Chartboost.ShowRewardedVideo();
    }
    #endregion

    #region Chartboost Video
    private void userCompletedChartboostVideo()
    {
        // The garage is looked up when the video finishes, so a ModifyTukTukManager must be live
        // in the scene at that moment.
        FindObjectOfType<ModifyTukTukManager>().userCompletedChartboostVideo();
    }
    #endregion

    #region Rate Us
    public void RateUs()
    {
        Application.OpenURL(RateUsLink);
    }
    #endregion

    #region More Apps
    public void MoreApps()
    {
        Application.OpenURL(MoreAppsLink);
    }
    #endregion

    #region Privacy Policy
    public void PrivacyPolicy()
    {
        Application.OpenURL(PrivacyPolicyLink);
    }
    #endregion
}
