using System;
using System.Text;

/// <summary>
/// Starts the game on the engine stand-in and reads the player's commands from standard input.
/// PlayerPrefs are kept in ROCKET_PREFS, or else in Host.DefaultPrefsPath.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var host = new Host(Environment.GetEnvironmentVariable("ROCKET_PREFS") ?? Host.DefaultPrefsPath);
        host.Wait(1f / 60f);
        host.Run(Console.In, Console.Out);
    }
}
