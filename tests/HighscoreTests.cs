using System.Text.RegularExpressions;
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

        string paused = Do("click Zone 1 Start", "wait 5", "click Pause", "show");
        string score = Regex.Match(paused, "Pause Screen/Score: Score: ([0-9]+)\n").Groups[1].Value;
        Assert.Contains("Zone 1/Highscore: " + score + "\n", Do("click Home", "wait 2", "show"));
    }
}
