/*
 * Pauses a zone-one game and checks that the pause screen holds the score and wave unchanged
 * through ten seconds, that resuming lets the score rise again, and that going home from pause
 * reaches zone select with no game-over screen.
 */
using Xunit;

public class PauseTests : Play
{
    [Fact]
    public void PauseHoldsScoreAndWaitsResumeGoesOnAndHomeEndsWithoutGameOver()
    {
        Setup.Player(dataPath, zone: ZoneID.ZoneOne);
        StartZoneOne();
        string paused = Do("click Pause", "wait 0.1", "show");
        Assert.Contains("Pause Screen/Score: Score: 200\n", paused);
        Assert.Contains("Pause Screen/Wave: Wave 1\n", paused);
        // Equality of the whole view shows that nothing moved or counted while paused.
        Assert.Equal(paused, Do("wait 10", "show"));

        string resumed = Do("click Resume", "wait 1", "show");
        Assert.DoesNotContain("Pause Screen", resumed);
        // From 200, about a second of play at roughly 100 points a second gives a score in the
        // 290s.
        Assert.Contains("Score Panel/Score: 29", resumed);
        string home = Do("click Pause", "click Home", "wait 4", "show");
        Assert.Contains("text Zone Select/Zone 1/Name: Zone 1\n", home);
        Assert.DoesNotContain("Game Over", home);
    }
}
