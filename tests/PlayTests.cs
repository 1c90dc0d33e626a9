/*
 * Plays a zone-one game: a tap steers the green orb and hands control to the other orb, and points
 * come in at about 100 a second. Shields are renewed each round while both orbs are sent to the
 * charge orbs until all five of the pickup bar's elements are lit. The wave then ends in a blast
 * that leaves fragments and no enemies, and wave 2 gives about 200 points a second.
 */
using System.Globalization;
using System.Linq;
using Xunit;

public class PlayTests : Play
{
    private int PointsInASecond()
    {
        // Scores above 999 are shown with a thousands separator, such as "1,000", so plain parsing
        // would fail.
        int before = int.Parse(Shown("Score Panel/Score"), NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
        Do("wait 1");
        return int.Parse(Shown("Score Panel/Score"), NumberStyles.AllowThousands, CultureInfo.InvariantCulture) - before;
    }

    /// <summary>
    /// The pickup bar's lit elements, and all of them.
    /// </summary>
    private string Bar()
    {
        PickupBarElement[] elements = Find<PickupUIBar>().GetComponentsInChildren<PickupBarElement>();
        return elements.Count(element => element.highlight.activeSelf) + " of " + elements.Length;
    }

    [Fact]
    public void ATapSteersTheGreenOrbAndFiveChargeOrbsEndTheWave()
    {
        Setup.Player(dataPath, zone: ZoneID.ZoneOne);
        StartZoneOne();
        string start = Show();
        Assert.Contains("orb Player Orb 1 at 772 540 (green)\n", start);
        Assert.Contains("orb Player Orb 2 at 1148 540 (red)\n", start);
        Assert.Contains("enemy ", start);
        Assert.Equal("0 of 5", Bar());
        // After the tap the first orb has moved up towards y 300 and turned red, while the second
        // orb is now the green one.
        Assert.Matches("Player Orb 1 at 7[0-9][0-9] 3[0-9][0-9] \\(red\\)\norb Player Orb 2 at [0-9]+ [0-9]+ \\(green\\)", Do("tap 772 300", "wait 2", "show"));
        Assert.InRange(PointsInASecond(), 95, 105);

        // Shields (as from the power-up) keep the enemies off while the orbs fetch the charge orbs.
        string seen = "";
        // At most 40 rounds; the loop stops once the magenta theme appears, which marks the wave's
        // end.
        for (int i = 0; i < 40 && !seen.Contains("Theme/Magenta"); i++)
        {
            OrbController.Instance.ActiveShields();
            seen += Do(TapOn("charge orb"), "wait 0.5", TapOn("(green)"), "wait 1", "show") + Bar();
        }
        Assert.Contains("5 of 5", seen);
        Assert.Contains("Floating Score(Clone): 1,000", seen);
        string blast = Do("wait 0.6", "show");
        Assert.Contains("orb fragment", blast);
        Assert.DoesNotContain("enemy", blast);
        Assert.Contains("Wave: Wave 2", Do("wait 2.5", "show"));
        // Wave 2 roughly doubles the points of wave 1: 190 to 210 a second instead of 95 to 105.
        Assert.InRange(PointsInASecond(), 190, 210);
    }
}
