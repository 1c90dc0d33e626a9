/*
 * Checks that the settings sliders set the audio mixer and write the volumes to PlayerPrefs, and
 * that Reset Game deletes the player, goals and stats saves, so zone select then shows a new
 * player at Origins.
 */
using System.IO;
using Xunit;

public class SettingsTests : Play
{
    [Fact]
    public void SlidersStoreTheVolumesAndResetDeletesTheSaves()
    {
        Do("quit");
        Setup.Player(dataPath, level: 3, fragments: 700, zone: ZoneID.ZoneTwo);
        Restart();
        Do(Setup.ToZoneSelect);
        Do("click Menu", "wait 1", "click Settings", "wait 1", "slide Music Volume -20");
        float music, interfaceSounds;
        // The music slider's value lands in the mixer's "MusicVol" parameter.
        Find<NeoDuoController>().mixer.GetFloat("MusicVol", out music);
        Assert.Equal(-20f, music);
        Do("slide Effects Volume -35");
        // The effects slider drives the "UIVol" parameter.
        Find<NeoDuoController>().mixer.GetFloat("UIVol", out interfaceSounds);
        Assert.Equal(-35f, interfaceSounds);
        // PlayerPrefs are kept as tab-separated lines in this file within the data folder.
        string prefs = File.ReadAllText(Path.Combine(dataPath, "PlayerPrefs.txt"));
        Assert.Contains("Music Volume\t-20\n", prefs);
        Assert.Contains("Effects Volume\t-35\n", prefs);

        Do("click Reset Game");
        Assert.False(File.Exists(Path.Combine(dataPath, "player.dat")));
        Assert.False(File.Exists(Path.Combine(dataPath, "goals.dat")));
        Assert.False(File.Exists(Path.Combine(dataPath, "stats.dat")));
        string zones = Do("click Back", "wait 1", "show");
        Assert.Contains("Top Bar/Level: 1\n", zones);
        Assert.Contains("Top Bar/Fragments: 0\n", zones);
        Assert.Contains("Zone Select/Origins/Name: Origins\n", zones);
        // The unlocked zone two from the save is gone after the reset.
        Assert.DoesNotContain("Zone 2", zones);
    }
}
