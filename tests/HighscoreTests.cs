/*
 * Loads a player with saved bests for zones one and two, checks that each zone card shows its own
 * best, and checks that a new zone-one score replaces the best it shows.
 */
using Xunit;

public class HighscoreTests : Play
{
    [Fact]
    public void EachZoneShowsItsHighscoreAndABetterScoreUpdatesIt()
    {
        Do("quit");
        Setup.Player(dataPath, zone: ZoneID.ZoneTwo, best: new[] { 120, 77, 0, 0 });
        Restart();
        Do(Setup.ToZoneSelect);
        Assert.Contains("Zone 2/Highscore: 77\n", Show());
        Assert.Contains("Zone 1/Highscore: 120\n", Do("click Zone 2 Left", "wait 1", "show"));

        Do("click Zone 1 Start", "wait 5", "click Pause");
        string score = Shown("Pause Screen/Score").Substring("Score: ".Length);
        Assert.Contains("Zone 1/Highscore: " + score + "\n", Do("click Home", "wait 2", "show"));
    }
}
