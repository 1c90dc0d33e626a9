/*
 * Checks the replay service calls logged by the game: the title's button opens the replays screen,
 * a zone game starts recording with the face cam preview bottom left, going home stops it and
 * moves the preview bottom right, and the settings' Audio and Off buttons start and stop an
 * audio-only face cam session.
 */
using Xunit;

public class ReplayTests : Play
{
    [Fact]
    public void AZoneGameIsRecordedTheTitleShowsReplaysAndCommentaryIsChosen()
    {
        Do("wait 3", "click Watch Replays");
        Assert.Contains("Everyplay: the replays screen is shown\n", Log);

        Do("click Tap To Start", "wait 3", "click Origins Right", "wait 1", "click Zone 1 Start", "wait 3");
        Assert.Contains("Everyplay: recording started\n", Log);
        Assert.Contains("Everyplay: face cam preview moved to BottomLeft\n", Log);
        // Recording must still run during play; it stops only after leaving the game.
        Assert.DoesNotContain("recording stopped", Log);
        Do("click Pause", "click Home", "wait 2");
        Assert.Contains("Everyplay: recording stopped\n", Log);
        Assert.Contains("Everyplay: face cam preview moved to BottomRight\n", Log);

        Do("click Menu", "wait 1", "click Settings", "wait 1", "click Audio", "wait 0.1");
        // The Audio button turns green once its session has started.
        Assert.Contains("Everyplay: face cam session started audio only\n", Log);
        Assert.Contains("button Audio (green)\n", Show());
        Do("click Off");
        Assert.Contains("Everyplay: face cam session stopped\n", Log);
    }
}
