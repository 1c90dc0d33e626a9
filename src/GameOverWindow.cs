/*
 * Shows the end-of-game panel and the ways back into play. Setup fills in the score and high-score
 * display and chooses whether the goals panel comes first; OnGoalsOKButtonPressed then moves on to
 * the game-over panel or to the home screen. A continue costs orb fragments at a price that rises
 * with each continue used, and a rewarded video or a store review also continues the game through
 * ZoneSelect.ContinueGame. The static continuesUsed and videoWatched persist between games and are
 * cleared only by restart or home.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using DG.Tweening;
using System;

public class GameOverWindow : MonoBehaviour
{
    public GameObject gameOverUI;
    public GameObject goalsUI;
    public GameObject everyplayUI;
    public Button continueButton;
    public Text continueText;
    public Text continueCost;
    public GameObject watchVideoButton;
    public GameObject leaveReviewButton;
    public Text score;
    public GameObject newHighscore;
    public GameObject twitterButton;
    public GameObject facebookButton;
    public Text fragCount;
    /// <summary>
    /// Static, so the rising continue price carries over when a continued game ends again.
    /// </summary>
    public static int continuesUsed = 0;
    /// <summary>
    /// Base continue price per zone, indexed by the zone's integer value.
    /// </summary>
    private int[] continueAmounts = new int[]
    {
        100, 
        200,
        300,
        500
    };

    private ZoneID zoneID;
    private int currentScore;
    private int currentWaveNumber = 1;
    private bool shaking = false;
    /// <summary>
    /// Set as soon as a video is requested, so the button stays hidden even if the ad fails, until
    /// restart or home.
    /// </summary>
    public static bool videoWatched;
    private bool reviewing = false;
    private bool showGameOverUI = true;
    /// <summary>
    /// Moment the store page was opened; compared with the time of the next resume in
    /// OnApplicationPause.
    /// </summary>
    private DateTime startReviewTime;

    public void Setup(int score, bool isHighScore, ZoneID zoneID, int waveNumber, bool showGoalsUI, bool showGameOverUI)
    {
        this.showGameOverUI = showGameOverUI;
        this.score.text = string.Format("Score: {0}", score.ToString("N0"));
        this.newHighscore.SetActive(isHighScore);
        this.zoneID = zoneID;
        currentScore = score;
        currentWaveNumber = waveNumber;

        // With goals to show, the goals panel appears first and the game-over panel waits for
        // OnGoalsOKButtonPressed.
        if (showGoalsUI)
        {
            gameOverUI.SetActive(false);
            goalsUI.SetActive(true);
            everyplayUI.SetActive(false);
        }
        else
        {
            gameOverUI.SetActive(true);
            goalsUI.SetActive(false);
            everyplayUI.SetActive(EveryplayHelper.Instance.IsSupported());
        }

        if (videoWatched)
        {
            watchVideoButton.SetActive(false);
        }
        else
        {
            watchVideoButton.SetActive(true);
        }

        // While no review is recorded, the review button replaces the video button, so at most one
        // of the two is shown.
        if (Player.Instance.HasReviewed)
        {
            leaveReviewButton.SetActive(false);
        }
        else
        {
            leaveReviewButton.SetActive(true);
            watchVideoButton.SetActive(false);
        }

        continueButton.gameObject.SetActive(true);
        continueCost.text = ContinueAmount().ToString("N0");

        // Outlines are green when the player can afford the continue and red otherwise.
        Color colour = Color.red;

        if (Player.Instance.OrbFragments >= ContinueAmount())
        {
            colour = Color.green;
        }

        continueText.gameObject.GetComponent<NicerOutline>().effectColor = colour;
        continueCost.gameObject.GetComponent<NicerOutline>().effectColor = colour;
        UpdateFragCount();
    }

    private void Shake()
    {
        // The guard keeps a second shake tween from stacking on one in progress; ShakeComplete
        // clears it when the tween ends.
        if (!shaking)
        {
            AudioManager.Instance.Play("UI Zone Unlock Denied", 1, 1);
            continueButton.GetComponent<RectTransform>().DOShakeAnchorPos(0.5f, 25, 10, 90, false, true).OnComplete(ShakeComplete);
            shaking = true;
        }
    }

    private void ShakeComplete()
    {
        shaking = false;
    }

    private void UpdateFragCount()
    {
        fragCount.text = Player.Instance.OrbFragments.ToString("N0");
    }

    private int ContinueAmount()
    {
        // The base price times continues already used plus one, capped at 10,000. For example, a
        // zone with base 200 costs 200, then 400, then 600.
        return Mathf.Min(10000, continueAmounts[(int)zoneID] * (continuesUsed + 1));
    }

    public void OnContinueButtonPressed()
    {
        if (Player.Instance.OrbFragments >= ContinueAmount())
        {
            AudioManager.Instance.Play("UI Zone Start Click", 1, 1);
            // Charged before continuesUsed increments, so the amount paid matches the price
            // displayed.
            Player.Instance.OrbFragments -= ContinueAmount();
            UpdateFragCount();
            ZoneSelect.Instance.ContinueGame(zoneID, currentScore, currentWaveNumber);
            continuesUsed++;
        }
        else
        {
            Shake();
        }
    }

    public void OnEveryplayShareButtonPressed()
    {
        EveryplayHelper.Instance.ShowSharingModal();
    }

    public void OnWatchVideoButtonPressed()
    {
        videoWatched = true;
        AudioManager.Instance.Play("UI Zone Start Click", 1, 1);
        // Subscribes to static ad events. Each handler removes both subscriptions, so only the
        // first outcome is acted on and no handler stays attached.
        Ads.OnRewardedAdFinished += VideoWatched;
        Ads.OnRewardedAdFailed += VideoFailed;
        Ads.Instance.ShowRewardedAd();
    }

    public void OnLeaveReviewButtonPressed()
    {
        reviewing = true;
        startReviewTime = DateTime.Now;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zalbelix.neoduo");
    }

    /// <summary>
    /// Unity calls this with false when the app resumes. The reviewing flag is cleared on the first
    /// resume, whatever the elapsed time.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (reviewing && !pauseStatus)
        {
            reviewing = false;
            // The review counts only if the app was away more than 5 seconds after opening the
            // store page; a quicker return ends it.
            if ((DateTime.Now - startReviewTime).TotalSeconds > 5)
            {
                ReviewSuccess();
            }
        }
    }

    /// <summary>
    /// Records the review, grants 100 fragments and continues the game at no charge.
    /// </summary>
    void ReviewSuccess()
    {
        reviewing = false;
        Player.Instance.HasReviewed = true;
        AudioManager.Instance.Play("UI Zone Start Click", 1, 1);
        Player.Instance.OrbFragments += 100;
        UpdateFragCount();
        ZoneSelect.Instance.ContinueGame(zoneID, currentScore, currentWaveNumber);
    }

    void VideoWatched()
    {
        Ads.OnRewardedAdFinished -= VideoWatched;
        Ads.OnRewardedAdFailed -= VideoFailed;
        ZoneSelect.Instance.ContinueGame(zoneID, currentScore, currentWaveNumber);
    }

    void VideoFailed()
    {
        Ads.OnRewardedAdFinished -= VideoWatched;
        Ads.OnRewardedAdFailed -= VideoFailed;
    }

    public void OnGoalsOKButtonPressed()
    {
        AudioManager.Instance.Play("UI Zone Button Click", 1, 1);

        if (showGameOverUI)
        {
            gameOverUI.SetActive(true);
            goalsUI.SetActive(false);
            everyplayUI.SetActive(EveryplayHelper.Instance.IsSupported());
        }
        else
        {
            OnHomeButtonPressed();
        }
    }

    /// <summary>
    /// Clears the continue and video state and starts a fresh game in the same zone.
    /// </summary>
    public void OnRestartButtonPressed()
    {
        continuesUsed = 0;
        videoWatched = false;
        AudioManager.Instance.Play("UI Zone Button Click", 1, 1);
        ZoneSelect.Instance.StartGame(zoneID);
    }

    bool IsTwitterShareServiceAvailable()
    {
		return false;
    }

    bool IsFBShareServiceAvailable()
    {
		return false;
    }

    /// <summary>
    /// Clears the same static state as restart before returning to zone selection.
    /// </summary>
    public void OnHomeButtonPressed()
    {
        continuesUsed = 0;
        videoWatched = false;
        AudioManager.Instance.Play("UI Zone Button Click", 1, 1);
        ZoneSelect.Instance.ReturnFromGameOver();
    }

    public void OnTwitterShareButtonPressed()
    {
    }

    public void OnFacebookShareButtonPressed()
    {
    }
        
    // Function to be called when sharing operation is finished
    private void FinishedSharing(eShareResult _result)
    {
        Debug.Log("Sharing Complete");
    }
}
