using System;
using System.IO;

/// <summary>
/// What tests set up around a play: the commands that reach zone select, saves written as the game
/// writes them, for a start after a quit.
/// </summary>
public static class Setup
{
    public static readonly string[] ToZoneSelect = { "wait 3", "click Tap To Start", "wait 3" };

    /// <summary>
    /// A player.dat in the game's order: header, level, fragments, ads, zone, reviewed, four
    /// highscores, four upgrade levels.
    /// </summary>
    public static void Player(string dataPath, int level = 1, int fragments = 0, ZoneID zone = ZoneID.Tutorial, bool reviewed = false, int[] best = null, int powerUpFrequency = 0, string header = "PlayerData")
    {
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(dataPath, "player.dat"))))
        {
            writer.Write(header);
            writer.Write(level);
            writer.Write(fragments);
            writer.Write(true);
            writer.Write((int)zone);
            writer.Write(reviewed);
            foreach (int value in best ?? new int[4])
            {
                writer.Write(value);
            }
            foreach (int value in new[] { powerUpFrequency, 0, 0, 0 })
            {
                writer.Write(value);
            }
        }
    }

    public static void Json(string dataPath, string file, string text)
    {
        File.WriteAllText(Path.Combine(dataPath, file), text);
    }
}
