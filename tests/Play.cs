using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One engine: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start of the app for each test: its own data folder, the game's static state as a new
/// process has it, and the example's scene, played through the commands a player types.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string dataPath;
    protected Host host;
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Restart();
    }

    /// <summary>
    /// The app starts again on the same data folder, as after a quit.
    /// </summary>
    protected void Restart()
    {
        foreach (Type type in typeof(GameController).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType) || field.FieldType.IsInterface)
                {
                    field.SetValue(null, null);
                }
            }
        }
        GameOverWindow.continuesUsed = 0;
        GameOverWindow.videoWatched = false;
        // The same random numbers each run, so a test plays the same each time.
        UnityEngine.Random.InitState(1);
        host = new Host();
    }

    /// <summary>
    /// Runs the commands, one a line, and returns what they print.
    /// </summary>
    protected string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
        {
            output += host.Run(command);
        }
        return output;
    }

    protected string Show()
    {
        return host.Run("show");
    }

    /// <summary>
    /// What the game has written to the console so far.
    /// </summary>
    protected string Log
    {
        get { return log.ToString(); }
    }

    /// <summary>
    /// A new start on the saved progress, then a zone-one game played until its orbs can be steered.
    /// </summary>
    protected void StartZoneOne()
    {
        Restart();
        Do(Setup.ToZoneSelect);
        Do("click Zone 1 Start", "wait 4");
    }

    /// <summary>
    /// The words shown by the text at that path (without its fading), or null while none shows.
    /// </summary>
    protected string Shown(string path)
    {
        Match match = Regex.Match(Show(), "^text [^\n]*" + Regex.Escape(path) + ": ([^\n]*?)( \\(alpha [.0-9]*\\))?$", RegexOptions.Multiline);
        return match.Success ? match.Groups[1].Value : null;
    }

    /// <summary>
    /// A tap on the first thing shown whose line holds that text, e.g. "orb fragment" or "(green)".
    /// </summary>
    protected string TapOn(string thing)
    {
        foreach (string line in Show().Split('\n'))
        {
            int at = line.LastIndexOf(" at ");
            if (at > 0 && !line.StartsWith("text ") && !line.EndsWith("(collected)") && line.Contains(thing))
            {
                string[] pixel = line.Substring(at + 4).Split(' ');
                return "tap " + pixel[0] + " " + pixel[1];
            }
        }
        return "";
    }

    protected T Find<T>() where T : Component
    {
        return host.Scene.GetComponentInChildren<T>(true);
    }

    /// <summary>
    /// An exception the game logged (the frame went on) fails the test too.
    /// </summary>
    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        try
        {
            Directory.Delete(dataPath, true);
        }
        catch (IOException)
        {
        }
        Assert.DoesNotContain("Exception:", log.ToString());
    }
}
