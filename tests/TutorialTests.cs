using System.IO;
using Xunit;

public class TutorialTests : Play
{
    /// <summary>
    /// Origins' start, the title, the two move targets, the enemy avoided by the other two (after
    /// one badly timed try, if asked), and the fragments instruction tapped away.
    /// </summary>
    private void PlayToTheFragments(bool crashInTheAvoidStep = false)
    {
        Do(Setup.ToZoneSelect);
        Assert.Contains("Tutorial Title: Tutorial\n", Do("click Origins Start", "wait 4", "show"));
        Assert.Contains("Move Instruction 1", Do("wait 1.5", "show"));
        Assert.Contains("Move Instruction 2", Do(TapOn("move target"), "wait 2.5", "show"));
        Assert.Contains("Avoid Instruction", Do(TapOn("move target"), "wait 4", "show"));
        if (crashInTheAvoidStep)
        {
            // Sent across the enemy's line as it comes: the orb crashes and the step starts again.
            string crash = Do("wait 0.5", TapOn("move target"), "wait 1.5", "show");
            Assert.Contains("(exploded)", crash);
            Assert.DoesNotContain("Avoid Instruction", crash);
            string again = Do("wait 7.5", "show");
            Assert.Contains("Avoid Instruction", again);
            Assert.Contains("move target Move Target 3", again);
            Assert.Contains("(green)", again);
        }
        Do(TapOn("move target"), "wait 4");
        Assert.Contains("Fragments Instruction 1", Do(TapOn("move target"), "wait 4.5", "show"));
        Do("tap 960 540", "wait 0.1");
    }

    /// <summary>
    /// Steers the orbs to the things shown, one orb at a time while the other stays, until the text
    /// shows; returns the views on the way.
    /// </summary>
    private string Collect(string thing, string until)
    {
        string seen = "";
        for (int i = 0; i < 40 && !seen.Contains(until); i++)
        {
            Do(TapOn(thing), "wait 0.5", TapOn("(green)"), "wait 1");
            seen += Show();
        }
        return seen;
    }

    [Fact]
    public void OriginsPlaysTheTutorialWithACrashInTheAvoidStepToTheEndAndZoneOneShows()
    {
        PlayToTheFragments(true);
        Collect("orb fragment", "Pickups Instruction");
        Assert.Contains("Pickups Instruction 2: Collect 5 charge orbs\n", Collect("charge orb", "End Tutorial: Tutorial complete"));
        string zones = Do("wait 5", "show");
        Assert.Contains("text Zone Select/Zone 1/Name: Zone 1\n", zones);
        Assert.DoesNotContain("Origins", zones);
        Assert.Contains("Show Tutorial\t0", File.ReadAllText(Path.Combine(dataPath, "PlayerPrefs.txt")));
    }

    [Fact]
    public void ACrashDuringTheTutorialRespawnsTheOrbsAndTheStepGoesOn()
    {
        PlayToTheFragments();
        Assert.Contains("(exploded)", Do(TapOn("(red)"), "wait 2.5", "show"));
        string after = Do("wait 3", "show");
        Assert.Contains("(green)", after);
        Assert.Contains("Fragments Instruction 2", after);
        Assert.Contains("orb fragment", after);
    }

    [Fact]
    public void TheChargeOrbInstructionWaitsItsTimeAndTappedAwayAfterACrashTheOrbsStillReturn()
    {
        PlayToTheFragments();
        Collect("orb fragment", "Pickups Instruction 1");
        string crash = Do(TapOn("(red)"), "wait 1", "show");
        Assert.Contains("Pickups Instruction 1", crash);
        Assert.Contains("(exploded)", crash);
        Assert.Contains("Pickups Instruction 2", Do("tap 960 540", "wait 0.1", "show"));
        Assert.Contains("(green)", Do("wait 3.5", "show"));
    }
}
