/*
 * Plays zone-one games kept alive by shields and samples the view each second, to check how goals
 * are shown in play, announced once met and turned into a level-up at game over, and that at the
 * top level no goals appear at all.
 */
using System.Linq;
using Xunit;

public class GoalsTests : Play
{
    /// <summary>
    /// A zone-one game whose orbs are shielded (as by the power-up) while they sit for that long,
    /// then ended from the pause screen; returns each second's view.
    /// </summary>
    private string[] SitOut(int seconds)
    {
        string[] shows = new string[seconds];
        // The first view comes one second in, before the shields are on.
        shows[0] = Do("click Zone 1 Start", "wait 1", "show");
        Do("wait 3");
        // After four seconds in all the shields go up, and each later view is one more second.
        OrbController.Instance.ActiveShields();
        for (int i = 1; i < seconds; i++)
        {
            shows[i] = Do("wait 1", "show");
        }
        // The game is ended from the pause screen rather than by a crash.
        Do("click Pause", "click Home", "wait 1");
        return shows;
    }

    [Fact]
    public void TheLastGoalMetInPlayIsAnnouncedOnceAndAtGameOverRaisesTheLevelWithTheNextGoals()
    {
        Do("quit");
        Setup.Player(dataPath, zone: ZoneID.ZoneOne);
        // Goals one and two are saved as done and goal three is not, so surviving 20 seconds is
        // the only goal left at level 1.
        Setup.Json(dataPath, "goals.dat", "{\"goalOneCompleted\":true,\"goalTwoCompleted\":true,\"goalThreeCompleted\":false}");
        Restart();
        Do(Setup.ToZoneSelect);
        string[] shows = SitOut(33);
        Assert.Contains("Goals UI/Goal 3: Survive for 20 seconds\n", shows[0]);
        Assert.Contains("Goals UI/Goal 1: Survive Wave 1 (alpha 0.35)\n", shows[0]);
        // The completion notice stays up for a few seconds, so it shows in between one and four of
        // the per-second views, and never in none.
        Assert.InRange(shows.Count(show => show.Contains("Notification: Completed: / Survive for 20 seconds")), 1, 4);
        Assert.Contains(shows, show => show.Contains("Notification: Level Up! / Level 1 Completed"));

        string window = Show();
        Assert.Contains("Goals Panel/Level: Level 1\n", window);
        // OK cannot be pressed while the level-up plays; four seconds later the panel reads level
        // 2 with the next goals, and the zone screen shows level 2 and rank Pro.
        Assert.Contains("button OK (can't press)", window);
        string levelled = Do("wait 4", "show");
        Assert.Contains("Goals Panel/Level: Level 2\n", levelled);
        Assert.Contains("Goals Panel/Goal 1: Finish 5 waves\n", levelled);
        string zones = Do("click OK", "wait 2", "show");
        Assert.Contains("Top Bar/Level: 2\n", zones);
        Assert.Contains("Top Bar/Rank: Pro\n", zones);
        Assert.Contains("Goals UI/Goal 1: Finish 5 waves\n", Do("click Zone 1 Start", "wait 1", "show"));
    }

    [Fact]
    public void AtTheTopLevelNoGoalsShowNoneIsMetAndTheGameEndsWithoutTheGoalsWindow()
    {
        // Level 10 is the top: no goal appears or completes in play, the game ends without the
        // goals panel, and the menu's goals window reads Max Level.
        Setup.Player(dataPath, level: 10, zone: ZoneID.ZoneOne);
        Restart();
        Do(Setup.ToZoneSelect);
        string[] shows = SitOut(28);
        Assert.DoesNotContain(shows, show => show.Contains("Goals UI/") || show.Contains("Completed"));
        string zones = Do("wait 1", "show");
        Assert.DoesNotContain("Goals Panel", zones);
        Assert.Contains("Top Bar/Level: 10\n", zones);
        Assert.Contains("Goals Window/Goal 1: Max Level\n", Do("click Menu", "wait 1", "show"));
    }
}
