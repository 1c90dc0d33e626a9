/*
 * Buys orb packs and No Ads through the store's test purchasing. Tapping a pack only starts a
 * purchase, which fails and adds nothing until the test completes it. A completed purchase adds
 * the fragments or hides the No Ads button, and both are saved at once, as a restart shows.
 */
using UnityEngine.Purchasing;
using Xunit;

public class RealMoneyStoreTests : Play
{
    [Fact]
    public void AnOrbPackUnpaidAddsNothingAndPaidAddsFragmentsSavedAtOnce()
    {
        Do(Setup.ToZoneSelect);
        Assert.Contains("More Orbs/Fragments: 0\n", Do("click More Orbs", "wait 1", "click Small Orbs", "wait 0.1", "show"));
        // Nothing completed the purchase, so the store reports it failed and the count stays at 0.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + Purchaser.kProductIDSmallOrbs + "'", Log);

        UnityPurchasing.CompletePurchaseForTest(Purchaser.kProductIDSmallOrbs);
        Assert.Contains("More Orbs/Fragments: 500\n", Show());
        // The restart loads only what was saved, without waiting for the periodic save.
        Restart();
        Do(Setup.ToZoneSelect);
        Assert.Contains("Top Bar/Fragments: 500\n", Show());
    }

    [Fact]
    public void NoAdsPaidHidesItsButtonAndIsSavedAtOnce()
    {
        Do(Setup.ToZoneSelect);
        // Before paying, the No Ads button is still listed.
        Assert.Contains("button No Ads\n", Do("click More Orbs", "wait 1", "click No Ads", "wait 0.1", "show"));

        UnityPurchasing.CompletePurchaseForTest(Purchaser.kProductIDNoAds);
        Assert.DoesNotContain("No Ads", Show());
        Restart();
        Do(Setup.ToZoneSelect);
        Assert.DoesNotContain("No Ads", Do("click More Orbs", "wait 1", "show"));
    }
}
