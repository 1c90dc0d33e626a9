using System.Linq;
using Xunit;

public class PowerUpTests : Play
{
    private static readonly string[] notices = { "Shield Activated", "Freeze Activated", "NEO Controls inverted", "Enemies speed increased", "Mega Orb Fragment Collected" };

    [Fact]
    public void APowerUpAppearsAndTouchingItGivesItsEffectWithANoticeForAWhile()
    {
        Setup.Player(dataPath, zone: ZoneID.ZoneOne, powerUpFrequency: 5);
        StartZoneOne();
        OrbController.Instance.ActiveShields();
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
        Assert.Equal(notice != notices[4], Find<PowerUpUIBar>().gameObject.activeInHierarchy);
        Do("wait 15");
        Assert.False(Find<PowerUpUIBar>().gameObject.activeInHierarchy);
    }
}
