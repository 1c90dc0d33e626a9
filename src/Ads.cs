/*
 * Shows Unity Ads in two ways. Interstitials use the "video" placement and appear at most once
 * every third request, and only if the player allows ads. A rewarded placement reports its outcome
 * to listeners through static events.
 */
using UnityEngine;
using UnityEngine.Advertisements;
 
public class Ads : Singleton<Ads> {
 
    public delegate void SimpleDelegate();
    public static event SimpleDelegate OnRewardedAdFinished;
    public static event SimpleDelegate OnRewardedAdFailed;
 
    int                     adAttemptCount;
    /// <summary>
    /// With an interval of 3, calls 1 and 2 show nothing and call 3 shows an ad if one is ready. If
    /// no ad is ready, the count keeps rising, so the next call tries again.
    /// </summary>
    int                     adInterval = 3;
 
    protected Ads () {}
 
    public void ShowSimpleAd ()
    {
        adAttemptCount++;
        bool doShowAd = false;
        if (adAttemptCount >= adInterval)
        {
            doShowAd = true;
        }
        if (!Singleton<Player>.Instance.ShowAds)
        {
            doShowAd = false;
        }
 
        if (doShowAd && Advertisement.IsReady())
        {
            Advertisement.Show("video");
            adAttemptCount = 0;
        }
    }
 
    public void ShowRewardedAd ()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The outcome is delivered later to HandleShowResult.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
 
    private void HandleShowResult (ShowResult result)
    {
        switch (result)
        {
        case ShowResult.Finished:
            Debug.Log ("The ad was successfully shown.");
            // A finished rewarded ad also resets the interstitial count, so the next interstitial
            // waits another three calls.
            adAttemptCount = 0;
            if (OnRewardedAdFinished != null)
            {
                OnRewardedAdFinished();
            }
            break;
        // Listeners treat a skipped ad the same as a failed one.
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            if (OnRewardedAdFailed != null)
            {
                OnRewardedAdFailed();
            }
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            if (OnRewardedAdFailed != null)
            {
                OnRewardedAdFailed();
            }
            break;
        }
    }
}
