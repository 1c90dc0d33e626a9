/*
 * Checks the first start: its default prefs, the title fading in from black, and a tap that fades
 * the title out and moves to zone select. Zone select shows the saved zone-one best with a
 * thousands separator, and the leaderboard reports it.
 */
using System.IO;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void TitleFadesInATapMovesToZoneSelectAndTheSavedScoreIsReported()
    {
        // The prefs file already exists from the start made by the constructor, before any command
        // ran.
        string prefs = File.ReadAllText(Path.Combine(dataPath, "PlayerPrefs.txt"));
        Assert.Contains("Show Tutorial\t1", prefs);
        Assert.Contains("Music Volume\t0", prefs);

        Setup.Player(dataPath, zone: ZoneID.ZoneOne, best: new[] { 1234, 0, 0, 0 });
        Restart();
        // Half a second in, the black cover is still over the title.
        Assert.Contains("cover Title/Black", Do("wait 0.5", "show"));
        string title = Do("click Tap To Start", "wait 2", "show");
        Assert.DoesNotContain("cover", title);
        Assert.Contains("text Title/Title Text: Title\n", title);

        // A second tap starts the title's fade, shown by its alpha.
        Assert.Contains("Title Text: Title (alpha", Do("click Tap To Start", "wait 1", "show"));
        string zones = Do("wait 2", "click Leaderboard", "wait 0.1", "show");
        Assert.DoesNotContain("text Title/", zones);
        Assert.Contains("text Zone Select/Top Bar/Rank: Rookie\n", zones);
        // The saved 1234 is shown as "1,234".
        Assert.Contains("text Zone Select/Zone 1/Highscore: 1,234\n", zones);
        Assert.Contains("Leaderboard ZONE_ONE (ALL_TIME): 1. Local player 1234", Log);
    }
}
