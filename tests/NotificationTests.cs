/*
 * Writes saves that make starting a zone-one game bring two notifications at once, then checks
 * that the goal notice shows alone first and the level-up notice follows after it.
 */
using Xunit;

public class NotificationTests : Play
{
    [Fact]
    public void NotificationsShowOneAtATimeAndTheRestWait()
    {
        // The app quits before its save files are replaced, as for a start after a quit.
        Do("quit");
        Setup.Player(dataPath, level: 4, zone: ZoneID.ZoneOne);
        // A 49 in the third statistic is one below the 50 in the goal text expected below.
        Setup.Json(dataPath, "stats.dat", "{\"statistics\":[0,0,49]}");
        Setup.Json(dataPath, "goals.dat", "{\"goalOneCompleted\":true,\"goalTwoCompleted\":false,\"goalThreeCompleted\":true}");
        Restart();
        Do(Setup.ToZoneSelect);

        string first = Do("click Zone 1 Start", "wait 1", "show");
        Assert.Contains("Notifications/Notification: Completed: / Play 50 Games\n", first);
        Assert.DoesNotContain("Level Up", first);
        string second = Do("wait 3", "show");
        Assert.Contains("Notifications/Notification: Level Up! / Level 4 Completed\n", second);
    }
}
