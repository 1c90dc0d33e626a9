/*
 * Opens the menu, which pans the camera to -60, switches from goals to stats with a short
 * cross-fade while the highlight moves onto the tab, and returns with Back.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void WindowsSlideInAndOutAndBackReturns()
    {
        Do(Setup.ToZoneSelect);
        string goals = Do("click Menu", "wait 1", "show");
        Assert.Contains("camera -60.0 0.0", goals);
        Assert.Contains("Menu/Windows/Goals Window/Goal 1: Survive Wave 1\n", goals);

        Assert.Contains("Goals Window/Goal 1: Survive Wave 1 (alpha 0.", Do("click Stats", "wait 0.1", "show"));
        string stats = Do("wait 0.6", "show");
        Assert.DoesNotContain("Goals Window", stats);
        Assert.Contains("Menu/Windows/Stats Window/Games Played: 0\n", stats);
        Button tab = host.Scene.GetComponentsInChildren<Button>().First(b => b.name == "Stats");
        // Once the switch is done, the highlight sits exactly on the Stats tab.
        Assert.Equal(tab.transform.position, Find<MenuHighlight>().transform.position);

        string back = Do("click Back", "wait 1.1", "show");
        Assert.Contains("camera 0.0 0.0", back);
        Assert.DoesNotContain("Menu/", back);
    }
}
