/*
 * Wraps the Unity Ads API: Start initializes the service when the platform supports it, and the
 * show methods play a plain video or a rewarded video only when the matching placement is ready.
 * The boolean they return says whether playback was started, not how it ended; for rewarded videos
 * the outcome arrives later through the callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class OpUnityAds : MonoBehaviour {

    public delegate void OpUnityAdsCallback(bool bSuccess, string msg);

    [System.NonSerialized]
    private static bool isTest = false;
    static string gameId = "YOUR_UNITY_ADS_GAME_ID";

    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, isTest);
        }
    }

    public bool ShowVideoAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
            return true;
        }
        return false;
    }

    public bool IsVideoAdReady()
    {
        return Advertisement.IsReady();
    }

    public bool ShowRewardVideo(OpUnityAdsCallback callback)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    // Only a fully watched video counts as success; skipped and failed both report
                    // false, with the result name as the message.
                    bool success = result == ShowResult.Finished;
                    string msg = result.ToString();
                    if (callback != null)
                        callback(success, msg);
                }
            };
            Advertisement.Show("rewardedVideo", options);
            return true;
        }

        return false;
    }

    public bool IsRewardVideoReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

}
