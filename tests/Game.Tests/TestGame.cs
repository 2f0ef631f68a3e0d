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

    /// <summary>A new launch; with a save file it goes on from that save. The config server
    /// answers with the reply given, by default six zeros.</summary>
    public TestGame(string saveFile = null, string serverReply = null)
    {
        Server.Body = serverReply ?? ConfigServer.Reply(1, new[] { 0, 0, 0, 0, 0, 0 });
        SaveFile = saveFile ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        PlayerPrefs.FilePath = SaveFile;
        ResetStatics();
        System.Console.SetOut(Printed);
        Random.generator = new System.Random(7);
        Player = new GamePlayer();
    }

    static System.Collections.Generic.List<System.Tuple<System.Reflection.FieldInfo, object>> initialStatics;

    /// <summary>A new process starts with the game's static fields at their initial values: they are
    /// taken before the first launch and put back at each launch (arrays copied, as the game fills them).</summary>
    static void ResetStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = new System.Collections.Generic.List<System.Tuple<System.Reflection.FieldInfo, object>>();
            foreach (System.Type t in typeof(PlayData).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(System.Tuple.Create(f, Copy(f.GetValue(null))));
        }
        foreach (var field in initialStatics) field.Item1.SetValue(null, Copy(field.Item2));
    }

    static object Copy(object value) { return value is System.Array ? ((System.Array)value).Clone() : value; }

    public string SaveFile { get; private set; }

    /// <summary>A save past the first launch: the intro and the tutorial steps done.</summary>
    public static string PastTutorialSave(int diamonds = 10, int lives = 2, int pet = -1, bool allHeroes = false)
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        PlayerPrefs.FilePath = file;
        PlayerPrefs.DeleteAll();
        foreach (string key in new[] { "CGTearch", "Tearcher", "TEARCHERSTEP0", "TEARCHERSTEP1", "TEARCHERSTEP2", "TEARCHERSTEP3", "TEARCHERSTEP4", "TEARCHERSTEP5" })
            PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("StartTutorial", 0);
        PlayerPrefs.SetInt("Diamond", diamonds);
        PlayerPrefs.SetInt("HEROLIFE0", lives);
        for (int hero = 1; allHeroes && hero < 8; hero++)
            if (hero != 3) PlayerPrefs.SetInt("HEROLEVEL" + hero, 1);
        if (pet > 0)
        {
            PlayerPrefs.SetInt("Pet_Use", pet);
            PlayerPrefs.SetInt("PETLOCKLEVEL" + (pet - 1), 1);
        }
        PlayerPrefs.Save();
        return file;
    }

    /// <summary>The text that show prints for the object at the end of that path.</summary>
    public string Text(string path)
    {
        foreach (string line in Run("show").Split('\n'))
            if (line.StartsWith("text ") && line.Contains(path + ": ")) return line.Substring(line.IndexOf(path + ": ") + path.Length + 2);
        return null;
    }

    /// <summary>Waits until the condition holds, closing what pauses the run on its own (the offer
    /// to buy that ends a hero or pet trial, the first giant's tip) as a player who reads and goes on would.</summary>
    public bool PlayUntil(System.Func<bool> condition, float seconds)
    {
        return WaitFor(() =>
        {
            if (GameController.Instance.CurrentState == GameState.GamePasue)
            {
                string shown = Run("show");
                if (shown.Contains("PayUI_HeroPet")) Run("click Close_Button");
                else if (shown.Contains("GiantPotionUI")) Run("click BackButton");
            }
            return condition();
        }, seconds);
    }

    /// <summary>A launch on a save past the first launch (by default a new one), at the main menu
    /// with the day's sign-in taken.</summary>
    public static TestGame AtTheMenu(string save = null, string serverReply = null)
    {
        TestGame game = new TestGame(save ?? PastTutorialSave(), serverReply);
        game.Run("wait 8", "click SignButton", "wait 1");
        return game;
    }

    /// <summary>A save past the first launch with these keys set as well.</summary>
    public static string PastTutorialSave(params (string key, object value)[] settings)
    {
        string file = PastTutorialSave();
        foreach (var setting in settings)
        {
            if (setting.value is string) PlayerPrefs.SetString(setting.key, (string)setting.value);
            else PlayerPrefs.SetInt(setting.key, (int)setting.value);
        }
        PlayerPrefs.Save();
        return file;
    }

    /// <summary>Runs a wait until the condition holds (checked each tenth of a second), at most the given seconds.</summary>
    public bool WaitFor(System.Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Player.Run("wait 0.1");
        return condition();
    }

    /// <summary>What the game printed (logs, toasts, pay requests, analytics).</summary>
    public readonly StringWriter Printed = new StringWriter();

    public string Run(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands) output.Append(Player.Run(command));
        return output.ToString();
    }
}
