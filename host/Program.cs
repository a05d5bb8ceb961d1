// The start: does the engine's part for the game's scripts. It builds each scene, loads MainScene,
// then reads one command a line from standard input until the input ends.
using System;
using System.IO;

public static class Program
{
    public static void Main()
    {
        Game.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "puzzle-game"));
        string line;
        while ((line = Console.ReadLine()) != null) Game.Run(line);
    }
}
