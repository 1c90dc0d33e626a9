using System;
using System.IO;
using System.Reflection;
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

    protected Play()
    {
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

    protected T Find<T>() where T : Component
    {
        return host.Scene.GetComponentInChildren<T>(true);
    }

    public void Dispose()
    {
        Engine.Reset();
        try
        {
            Directory.Delete(dataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
