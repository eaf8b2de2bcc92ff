using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scenes, runs frames, takes the player's commands on standard
/// input and prints the screen as text.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.Out);
        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
    }
}
