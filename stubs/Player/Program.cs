// The start of the game here: `dotnet run --project stubs/Player`, one command a line on standard input.
using System;

static class Program
{
    static void Main()
    {
        GamePlayer player = new GamePlayer();
        string line;
        while (!player.Ended && (line = Console.ReadLine()) != null)
            Console.Write(player.Run(line));
        UnityEngine.PlayerPrefs.Save();
    }
}
