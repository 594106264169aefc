using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads scene 0, runs frames and reads the player's commands, one a line.
/// Usage: dotnet run --project example [-- PREFS_FILE]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.UsePrefsFile(args.Length > 0 ? args[0] : "player.prefs");
        Scenes.Register();
        Engine.LoadFirstScene();
        Player.Wait(2 * Player.FrameTime);
        string line;
        while (!Engine.QuitRequested && !Player.Quitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Player.Run(line);
        }
        PlayerPrefs.Save();
    }
}
