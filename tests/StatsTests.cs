/*
 * Checks the stats window: one zone game played and left from pause counts a game, wave 1 and its
 * time alive, and saved times show hours, mins and secs with zero mins left out.
 */
using Xunit;

public class StatsTests : Play
{
    [Fact]
    public void AZoneGameIsCountedInTheStatsWindow()
    {
        Do(Setup.ToZoneSelect);
        // Of the 6.5 seconds waited, 4 count as time alive.
        Do("click Origins Right", "wait 1", "click Zone 1 Start", "wait 6.5", "click Pause", "click Home", "wait 2");
        string stats = Do("click Menu", "wait 1", "click Stats", "wait 1", "show");
        Assert.Contains("Stats Window/Games Played: 1\n", stats);
        Assert.Contains("Stats Window/Furthest Wave: 1\n", stats);
        Assert.Contains("Stats Window/Total Time Alive: 4 secs\n", stats);
        Assert.Contains("Stats Window/Longest Time Alive: 4 secs\n", stats);
    }

    [Fact]
    public void TimesShowHoursMinsAndSecsLeavingOutZeroMins()
    {
        Do("quit");
        // 7260 seconds is 2 hours 1 min 0 secs, and 3601 is 1 hour 0 mins 1 sec, shown without its
        // zero mins.
        Setup.Json(dataPath, "stats.dat", "{\"statistics\":[7260,3601]}");
        Restart();
        Do(Setup.ToZoneSelect);
        string stats = Do("click Menu", "wait 1", "click Stats", "wait 1", "show");
        Assert.Contains("Total Time Alive: 2 hours 1 min 0 secs\n", stats);
        Assert.Contains("Longest Time Alive: 1 hour 1 sec\n", stats);
    }
}
