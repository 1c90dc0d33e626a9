/*
 * Checks the theme window: a level-5 player who has reviewed has the Triangle and Exclusive themes
 * unlocked while Star waits for level 10, and choosing Triangle disables its button, frees Square,
 * switches the background and moves the highlight onto it.
 */
using Xunit;

public class ThemeTests : Play
{
    [Fact]
    public void ThemesUnlockByLevelAndReviewAndTheChosenOneSwitchesTheBackground()
    {
        Do("quit");
        // Level 5 unlocks Triangle and the review unlocks Exclusive.
        Setup.Player(dataPath, level: 5, reviewed: true);
        Restart();
        Do(Setup.ToZoneSelect);
        string menu = Do("click Menu", "wait 1", "show");
        Assert.Contains("button Triangle\n", menu);
        Assert.Contains("button Exclusive\n", menu);
        Assert.Contains("Star Theme/Star Locked: Level 10\n", menu);
        Assert.DoesNotContain("Triangle Locked", menu);

        string chosen = Do("click Triangle", "wait 0.1", "show");
        Assert.Contains("button Triangle (can't press)\n", chosen);
        Assert.Contains("button Square\n", chosen);
        Assert.Contains("background Triangle Theme/Blue\n", chosen);
        Assert.DoesNotContain("background Square", chosen);
        ThemeWindow themes = Find<ThemeWindow>();
        // The highlight is reparented under the chosen theme's button.
        Assert.Equal(themes.triangle.transform, themes.themeSelectHighlight.parent);
        Assert.True(themes.triangleExplosion.activeSelf);
    }
}
