/*
 * Checks the title's buttons: No Ads asks the store and, with the purchase failing, ads stay on,
 * and Start begins a zone-one game whose score the leaderboard reports after going home.
 */
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void TheStartButtonStartsAZoneOneGameAndNoAdsAsksTheStore()
    {
        Do("wait 3", "click No Ads", "wait 0.1");
        // The store's failure leaves ads on.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + Purchaser.kProductIDNoAds + "'", Log);
        Assert.True(Player.Instance.ShowAds);

        string game = Do("click Start", "wait 3", "show");
        // The game's camera sits at 0, -40.
        Assert.Contains("camera 0.0 -40.0\n", game);
        Assert.Contains("music Game Music\n", game);
        Assert.Contains("orb Player Orb 1", game);
        Assert.Contains("orb Player Orb 2", game);

        Do("click Pause", "click Home", "wait 2", "click Leaderboard", "wait 0.1");
        Assert.Contains("Leaderboard ZONE_ONE (ALL_TIME): 1. Local player ", Log);
    }
}
