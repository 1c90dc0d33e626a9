/*
 * Checks how progress reaches disk and comes back after a restart. Fragments set in code are kept
 * after five seconds of waiting and after the app goes to the background. A player file with
 * another header or with no bytes loads as a new player, while a proper one restores level, rank,
 * fragments and zone. Broken statistics and goals files leave their defaults.
 */
using System.IO;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void ProgressIsSavedEveryFiveSecondsAndWhenTheAppGoesAway()
    {
        Do(Setup.ToZoneSelect);
        Player.Instance.OrbFragments = 42;
        // Five seconds is enough for the periodic save to write the new fragment count.
        Do("wait 5");
        Restart();
        Do(Setup.ToZoneSelect);
        Assert.Contains("Top Bar/Fragments: 42\n", Show());

        Player.Instance.OrbFragments = 7;
        // Going to the background saves straight away, with no wait before the restart.
        Do("background");
        Restart();
        Do(Setup.ToZoneSelect);
        Assert.Contains("Top Bar/Fragments: 7\n", Show());
    }

    [Fact]
    public void APlayerFileWithAnotherHeaderOrEmptyLeavesTheDefaultsAndAGoodOneLoads()
    {
        Do("quit");
        // Fields are otherwise valid; only the header differs from the one the game expects.
        Setup.Player(dataPath, level: 3, fragments: 250, zone: ZoneID.ZoneTwo, header: "OtherData");
        Restart();
        string foreign = Do(Setup.ToZoneSelect) + Show();
        Do("quit");
        // A zero-length player.dat must load without an exception, since Dispose fails the test on
        // any logged one.
        File.WriteAllBytes(Path.Combine(dataPath, "player.dat"), new byte[0]);
        Restart();
        string empty = Do(Setup.ToZoneSelect) + Show();
        Do("quit");
        Setup.Player(dataPath, level: 3, fragments: 250, zone: ZoneID.ZoneTwo);
        Restart();
        string good = Do(Setup.ToZoneSelect) + Show();

        foreach (string defaults in new[] { foreign, empty })
        {
            Assert.Contains("Top Bar/Level: 1\n", defaults);
            Assert.Contains("Top Bar/Fragments: 0\n", defaults);
            Assert.Contains("Zone Select/Origins/Name: Origins\n", defaults);
        }
        Assert.Contains("Top Bar/Level: 3\n", good);
        // Level 3 shows the rank Pro, while a level-1 player, as in the start tests, is a Rookie.
        Assert.Contains("Top Bar/Rank: Pro\n", good);
        Assert.Contains("Top Bar/Fragments: 250\n", good);
        Assert.Contains("Zone Select/Zone 2/Name: Zone 2\n", good);
    }

    [Fact]
    public void BrokenStatisticsAndGoalsFilesKeepTheDefaults()
    {
        Do("quit");
        // The statistics JSON is cut off mid-array and the goals file is not JSON at all.
        Setup.Json(dataPath, "stats.dat", "{\"statistics\":[1,2");
        Setup.Json(dataPath, "goals.dat", "not json");
        Restart();
        Do(Setup.ToZoneSelect);
        Assert.Contains("Goals Window/Goal 1: Survive Wave 1\n", Do("click Menu", "wait 1", "show"));
        Assert.Contains("Stats Window/Total Time Alive: 0 secs\n", Do("click Stats", "wait 1", "show"));
    }
}
