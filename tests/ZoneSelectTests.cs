/*
 * Each test writes a player save, restarts, walks to zone select with scripted clicks and waits,
 * then checks the text dump for top-bar values, button states and zone prices as the view slides
 * and zones unlock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZoneSelectTests : Play
{
    [Fact]
    public void RightSlidesToZoneOneAndUnlockSpendsFragmentsAndSlidesOn()
    {
        // Starting with 1600 fragments makes the unlock arithmetic visible: Zone 1 costs 500,
        // leaving 1,100 afterwards.
        Setup.Player(dataPath, level: 2, fragments: 1600);
        Restart();
        Do(Setup.ToZoneSelect);
        string origins = Show();
        Assert.Contains("Top Bar/Level: 2\n", origins);
        Assert.Contains("Top Bar/Rank: Pro\n", origins);
        Assert.Contains("Top Bar/Fragments: 1,600\n", origins);

        // At 0.25 seconds the slide is still running, and both arrow buttons report they can't be
        // pressed.
        string sliding = Do("click Origins Right", "wait 0.25", "show");
        Assert.Contains("button Origins Right (can't press)\n", sliding);
        Assert.Contains("button Zone 1 Left (can't press)\n", sliding);
        string zoneOne = Do("wait 0.5", "show");
        Assert.DoesNotContain("Origins", zoneOne);
        Assert.Contains("text Zone Select/Zone 1/Lock/Price: 500\n", zoneOne);

        string zoneTwo = Do("click Unlock", "wait 1", "show");
        Assert.Contains("Top Bar/Fragments: 1,100\n", zoneTwo);
        Assert.Contains("text Zone Select/Zone 2/Lock/Price: 1,000\n", zoneTwo);
        Assert.Contains("background Star Theme/", zoneTwo);
    }

    [Fact]
    public void UnlockWithTooFewFragmentsShakesTheLockAndSpendsNothing()
    {
        // 499 is one fragment short of Zone 1's price of 500, so the unlock must fail.
        Setup.Player(dataPath, fragments: 499);
        Restart();
        Do(Setup.ToZoneSelect);
        Do("click Origins Right", "wait 1", "click Unlock", "wait 0.1");
        // The shake is checked through the lock's anchored position: 0.1 seconds after the click
        // it is off its resting (700, 0), and one second later it is back.
        RectTransform lockUI = (RectTransform)host.Scene.GetComponentsInChildren<ZoneUI>().First(zone => zone.name == "Zone 1").lockUI.transform;
        Assert.NotEqual(new Vector2(700f, 0f), lockUI.anchoredPosition);
        string after = Do("wait 1", "show");
        Assert.Equal(new Vector2(700f, 0f), lockUI.anchoredPosition);
        Assert.Contains("Top Bar/Fragments: 499\n", after);
        Assert.Contains("text Zone Select/Zone 1/Lock/Price: 500\n", after);
    }
}
