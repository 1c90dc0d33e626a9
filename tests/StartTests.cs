using Xunit;

public class StartTests : Play
{
    [Fact]
    public void TitleFadesInAndATapShowsZoneSelect()
    {
        Do("wait 1");
        Assert.Contains("cover", Show());
        Do("wait 2");
        string title = Show();
        Do("click Tap To Start", "wait 3");
        string zoneSelect = Show();
        System.Console.WriteLine(title + "\n-----\n" + zoneSelect);
        Assert.Contains("Rookie", zoneSelect);
    }
}
