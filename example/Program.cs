// The start: does the engine's part for the game and passes on the player's commands, one a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Commands.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try { Commands.Run(line); }
            catch (Exception e) { Console.WriteLine("Can't do \"" + line + "\": " + e.Message); }
        }
    }
}
