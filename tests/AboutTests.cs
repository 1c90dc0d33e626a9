/*
 * Checks the About window's version line and its two social buttons: one opens the app address
 * and, a second later, the web page; the other, after a trip to the background, opens only the app
 * address.
 */
using Xunit;

public class AboutTests : Play
{
    [Fact]
    public void TwitterOpensTheAppThenTheWebPageUnlessTheAppTookOver()
    {
        Do(Setup.ToZoneSelect);
        Assert.Contains("About Window/Version: V1.0\n", Do("click Menu", "wait 1", "click About", "wait 1", "show"));

        Do("click Developer Twitter", "wait 1.1");
        Assert.Contains("OpenURL: twitter:///user?screen_name=example_dev\n", Log);
        Assert.Contains("OpenURL: http://www.twitter.com/example_dev\n", Log);

        Do("click Artist Twitter", "background", "foreground", "wait 1.1");
        Assert.Contains("OpenURL: twitter:///user?screen_name=example_artist\n", Log);
        Assert.DoesNotContain("www.twitter.com/example_artist", Log);
    }
}
