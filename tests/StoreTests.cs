/*
 * Buys the power-up frequency upgrade with fragments: the first level costs 100, the next 250, and
 * a click with too few fragments only shakes the button. A save at the fifth level shows the
 * button as fully upgraded, and clicking it prints nothing and keeps the fragments.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
    [Fact]
    public void AnUpgradeIsBoughtWithFragmentsAndTooFewShakeTheButton()
    {
        Do(Setup.ToZoneSelect);
        // 300 fragments cover the first level but not the second.
        Player.Instance.OrbFragments = 300;
        string bought = Do("click Store", "wait 1", "click Power Up Frequency", "show");
        // 300 - 100 = 200 left, and the next level is priced at 250.
        Assert.Contains("Store/Fragments: 200\n", bought);
        Assert.Contains("Store/Power Up Frequency/Upgrade Panel/Price: 250\n", bought);
        StoreButton button = Find<Store>().powerUpFrequencyButton;
        // The first level indicator is lit green and the next still white.
        Assert.Equal(Color.green, button.indicators[0].color);
        Assert.Equal(Color.white, button.indicators[1].color);

        RectTransform place = (RectTransform)button.transform;
        Vector2 before = place.anchoredPosition;
        // With 200 below the 250 price the fragments stay the same and the button's position moves
        // as it shakes.
        Assert.Contains("Store/Fragments: 200\n", Do("click Power Up Frequency", "wait 0.1", "show"));
        Assert.NotEqual(before, place.anchoredPosition);
        Assert.Equal(1, Player.Instance.PowerUpFrequencyUnlocked);
        Assert.Contains("Top Bar/Fragments: 200\n", Do("click Back", "wait 1", "show"));
    }

    [Fact]
    public void AFullyUpgradedButtonRefuses()
    {
        Do("quit");
        // A power-up frequency of 5 is the fully upgraded level.
        Setup.Player(dataPath, fragments: 900, powerUpFrequency: 5);
        Restart();
        Do(Setup.ToZoneSelect);
        string store = Do("click Store", "wait 1", "show");
        Assert.Contains("Store/Power Up Frequency/Fully Upgraded: Fully upgraded\n", store);
        Assert.DoesNotContain("Power Up Frequency/Upgrade Panel", store);
        // An empty output means the click changed nothing shown.
        Assert.Empty(Do("click Power Up Frequency", "wait 0.1"));
        Assert.Contains("Store/Fragments: 900\n", Show());
    }
}
