using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, lets Main.Start boot the game, then runs one typed command a line
/// from standard input until quit or end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Run(1f);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Scene.Command(line);
        Scene.Command("quit");
    }
}
