using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

/// <summary>
/// A launch of the game through the player's own command code, on a save file of its own. The
/// config server stand-in runs in the test process, and SERVER_URL points at it.
/// </summary>
public class TestGame
{
    public static readonly ConfigServer Server;
    public readonly GamePlayer Player;

    static TestGame()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new ConfigServer(port, 1, new[] { 0, 0, 0, 0, 0, 0 });
        System.Environment.SetEnvironmentVariable("SERVER_URL", "http://127.0.0.1:" + port + "/get");
    }

    /// <summary>A new launch; with a save file it goes on from that save.</summary>
    public TestGame(string saveFile = null)
    {
        SaveFile = saveFile ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        PlayerPrefs.FilePath = SaveFile;
        typeof(ServerData).TypeInitializer.Invoke(null, null);
        System.Console.SetOut(Printed);
        Player = new GamePlayer();
    }

    public string SaveFile { get; private set; }

    /// <summary>What the game printed (logs, toasts, pay requests, analytics).</summary>
    public readonly StringWriter Printed = new StringWriter();

    public string Run(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands) output.Append(Player.Run(command));
        return output.ToString();
    }
}
