using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run [-- WIDTHxHEIGHT]` starts the game and reads commands, one a line, until quit
/// or the end of the input. Saves go to save/ in the current folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var size = args.Length > 0 ? args[0].Split('x') : new[] { "720", "1280" };
        Application.persistentDataPath = "save";
        Host.Start(int.Parse(size[0]), int.Parse(size[1]));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line)) return;
        }
        Engine.Quit();
    }
}
