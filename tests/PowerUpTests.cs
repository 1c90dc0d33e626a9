/*
 * Plays a zone-one game with the power-up frequency upgrade at 5 until a power-up shows, steers an
 * orb onto it, and checks that exactly one known notice appears. The power-up bar shows for every
 * effect except the mega fragment and is gone fifteen seconds later. With the upgrade, another
 * power-up shows within the next fifteen seconds.
 */
using System.Linq;
using Xunit;

public class PowerUpTests : Play
{
    /// <summary>
    /// Only the last notice, the mega fragment, gives no timed effect, so the bar check below
    /// compares against it.
    /// </summary>
    private static readonly string[] notices = { "Shield Activated", "Freeze Activated", "NEO Controls inverted", "Enemies speed increased", "Mega Orb Fragment Collected" };

    [Fact]
    public void APowerUpAppearsAndTouchingItGivesItsEffectWithANoticeForAWhile()
    {
        Setup.Player(dataPath, zone: ZoneID.ZoneOne, powerUpFrequency: 5);
        StartZoneOne();
        // Random numbers that, without the upgrade's cut, keep the second power-up away 36 s.
        UnityEngine.Random.InitState(2);
        OrbController.Instance.ActiveShields();
        // Waits at most 20 seconds, one second a round, for the first power-up to show.
        for (int i = 0; i < 20 && !Show().Contains("power-up"); i++)
        {
            Do("wait 1");
        }
        Do(TapOn("power-up"), "wait 0.5", TapOn("(green)"));
        string seen = "";
        for (int i = 0; i < 8; i++)
        {
            seen += Do("wait 0.5", "show");
        }
        string notice = notices.Single(text => seen.Contains("Notification: " + text));
        // The power-up bar is active exactly when the effect is not the mega fragment.
        Assert.Equal(notice != notices[4], Find<PowerUpUIBar>().gameObject.activeInHierarchy);
        Do("wait 15");
        Assert.False(Find<PowerUpUIBar>().gameObject.activeInHierarchy);

        // The upgrade brings the next one sooner too.
        OrbController.Instance.ActiveShields();
        // Two taps far apart move both orbs, and fifteen seconds later a power-up must be on
        // screen.
        Assert.Contains("power-up", Do("tap 300 300", "wait 0.5", "tap 1600 800", "wait 15", "show"));
    }
}
