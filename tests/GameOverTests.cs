/*
 * Plays zone one to a crash by steering the green orb into the red one, then checks the game-over
 * screen: the score, the saved best and leaderboard, an ad on every third game over, paying
 * fragments to continue at a rising price, the review reward and continues from watched videos.
 * Before each game the player file is written and the game restarted, so every test starts from a
 * known fragment count and review state.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameOverTests : Play
{
    /// <summary>
    /// In a game just started, once its orbs can be steered the green one is sent into the red one.
    /// </summary>
    private string Crash()
    {
        Do("wait 3.5");
        // Five seconds after the tap are enough for the Game Over panel to be up.
        return Do(TapOn("(red)"), "wait 5", "show");
    }

    private void ZoneOneWith(int fragments, bool reviewed = false)
    {
        Setup.Player(dataPath, fragments: fragments, zone: ZoneID.ZoneOne, reviewed: reviewed);
        Restart();
        Do(Setup.ToZoneSelect);
        Do("click Zone 1 Start");
    }

    [Fact]
    public void ACrashShowsTheScoreTheBestIsSavedAndEveryThirdGameOverShowsAnAd()
    {
        ZoneOneWith(0);
        // The tap comes sooner here than in Crash; three seconds after it the orbs are gone but
        // the panel is not yet up, and two more seconds bring the panel with the score shown
        // during play.
        Do("wait 2.2");
        string crash = Do(TapOn("(red)"), "wait 3", "show");
        string score = Shown("Score Panel/Score");
        Assert.DoesNotContain("(green)", crash);
        Assert.DoesNotContain("Game Over", crash);
        string first = Do("wait 2", "show");
        Assert.Contains("Game Over Panel/Score: Score: " + score + "\n", first);
        Assert.DoesNotContain("New Highscore", first);

        // This game waits 3.5 s rather than 2.2 s before the crash, so its score beats the first
        // one and is announced as a new highscore.
        Assert.Contains("New Highscore: New highscore!", Do("click Restart") + Crash());
        string best = Shown("Game Over Panel/Score").Substring("Score: ".Length);
        Assert.Contains("Zone 1/Highscore: " + best + "\n", Do("click Home", "wait 2", "click Leaderboard", "show"));
        // The leaderboard written to the log carries the raw number, so the commas of the shown
        // score are removed before matching.
        Assert.Contains("1. Local player " + best.Replace(",", ""), Log);
        // Two game overs bring no ad; the third one does.
        Assert.DoesNotContain("Ad shown", Log);
        Do("click Zone 1 Start");
        Crash();
        Assert.Contains("Ad shown: video", Log);
    }

    [Fact]
    public void ContinueForFragmentsGoesOnWithTheScoreAndAReviewPaysAHundredAndAContinue()
    {
        ZoneOneWith(150);
        string over = Crash();
        // With 150 fragments the first continue costs 100, and continuing keeps the score that was
        // on the board.
        Assert.Contains("Continue/Cost: 100\n", over);
        string score = Shown("Game Over Panel/Score").Substring("Score: ".Length);
        string resumed = Do("click Continue", "wait 1.5", "show");
        Assert.DoesNotContain("Game Over", resumed);
        Assert.Contains("Score Panel/Score: " + score + "\n", resumed);

        // 150 less 100 leaves 50. Leaving a review and coming back after 5.5 s in the background
        // resumes the game rather than ending it and pays 100 fragments, which makes 150.
        Assert.Contains("Game Over Panel/Fragments: 50\n", Crash());
        Assert.DoesNotContain("Game Over", Do("click Leave Review", "background", "wait 5.5", "foreground", "wait 2", "show"));
        string reviewed = Crash();
        Assert.Contains("Game Over Panel/Fragments: 150\n", reviewed);
        // Once the player has reviewed, the review button gives way to the video button.
        Assert.Contains("button Watch Video\n", reviewed);
        Assert.DoesNotContain("Leave Review", reviewed);
    }

    [Fact]
    public void ContinuePriceRisesEachContinueUpToTheCapAndTooFewShakesTheButton()
    {
        ZoneOneWith(300);
        // The first two continues cost 100 and then 200; with continuesUsed set to 200 the price
        // reaches its cap of 10,000.
        Assert.Contains("Continue/Cost: 100\n", Crash());
        Assert.Contains("Continue/Cost: 200\n", Do("click Continue") + Crash());
        Do("click Continue");
        GameOverWindow.continuesUsed = 200;
        Assert.Contains("Continue/Cost: 10,000\n", Crash());
        Do("click Continue", "wait 0.1");
        // Pressing Continue with too few fragments moves the button off its rest position at (0,
        // 150) while it shakes; a second later the 0 fragments (300 less 100 and 200) and the
        // button are both still there.
        Assert.NotEqual(new Vector2(0f, 150f), ((RectTransform)Find<GameOverWindow>().continueButton.transform).anchoredPosition);
        string after = Do("wait 1", "show");
        Assert.Contains("Game Over Panel/Fragments: 0\n", after);
        Assert.Contains("button Continue\n", after);
    }

    [Fact]
    public void AVideoSkippedOrFailedGivesNoContinueAndOneWatchedToTheEndDoes()
    {
        // A reviewed player with no fragments is offered the video; a skipped or a failed video
        // leaves the Continue button, and only a finished one resumes the game.
        ZoneOneWith(0, true);
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Crash();
            Advertisement.ResultForTest = result;
            Assert.Contains("button Continue\n", Do("click Watch Video", "wait 2", "show"));
            Do("click Restart");
        }
        Crash();
        Advertisement.ResultForTest = ShowResult.Finished;
        Assert.DoesNotContain("Game Over", Do("click Watch Video", "wait 2", "show"));
    }
}
