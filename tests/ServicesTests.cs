/*
 * Checks the game services' log for a local player: the leaderboard is for the unlocked zone and
 * shows its saved best, and the zone achievement is reported once reached, even when it was
 * reached before the sign-in answered.
 */
using Xunit;

public class ServicesTests : Play
{
    [Fact]
    public void TheBoardShowsTheCurrentZoneAndAchievementsAreReportedWhenReached()
    {
        Do("quit");
        // The best score of 640 sits in the third slot, matching the unlocked zone three.
        Setup.Player(dataPath, fragments: 2000, zone: ZoneID.ZoneThree, best: new[] { 0, 0, 640, 0 });
        Restart();
        Do(Setup.ToZoneSelect);
        Do("click Leaderboard", "click Achievements", "wait 0.1");
        Assert.Contains("Leaderboard ZONE_THREE (ALL_TIME): 1. Local player 640\n", Log);
        Assert.Contains("Achievements: none\n", Log);

        // Unlocking another zone earns the zone achievement.
        Do("click Unlock", "wait 1", "click Achievements", "wait 0.1");
        Assert.Contains("Achievements: ACH_ZONER 100%\n", Log);
    }

    [Fact]
    public void AnAchievementReachedBeforeTheSignInAnswersIsReportedAfterIt()
    {
        // The first frame has asked for the sign-in; the answer comes on a later one.
        Player.Instance.UnlockedZone = ZoneID.ZoneFour;
        Do(Setup.ToZoneSelect);
        Do("click Achievements", "wait 0.1");
        Assert.Contains("Achievements: ACH_ZONER 100%\n", Log);
    }
}
