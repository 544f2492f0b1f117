// Starts the game as its engine would: scene 0, or the scene named as the argument, then reads
// commands from standard input (see README.md). Saved data goes to GAME_SAVE_DIR, or ./save.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string saveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Environment.CurrentDirectory, "save");
        var host = new GameHost(saveFolder);
        host.Start(args.Length > 0 ? args[0] : "0");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                if (!host.Execute(line))
                {
                    break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }
}
