using System;
using System.Globalization;

/// <summary>
/// The console host: reads a player's commands from standard input, one a line, and prints what
/// the game shows. End of input quits, as the quit command does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // Piped commands are echoed, so the output reads as a session.
        bool echo = Console.IsInputRedirected;
        Host host = new Host();
        string line;
        while (!host.HasQuit && (line = Console.In.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0)
            {
                Console.Out.WriteLine("> " + line);
            }
            Console.Out.Write(host.Run(line));
        }
        Console.Out.Write(host.Run("quit"));
    }
}
