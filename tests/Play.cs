using System;
using System.IO;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the host from a fresh engine and an empty save folder, and reads what
// the host printed.
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected Play()
    {
        Console.SetOut(output);
        Game.Start(folder);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        SaveGame.Serializer = new SaveGameJsonSerializer();
        DAP.Ad.LoadsFail = false;
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        Assert.DoesNotContain("Exception in", output.ToString());
    }

    // What the action printed.
    protected string Capture(Action action)
    {
        int start = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(start);
    }

    // Runs host commands and gives what they printed.
    protected string Run(params string[] commands) => Capture(() => Array.ForEach(commands, Game.Run));

    protected string Restart() => Capture(() => Game.Start(folder)) + Run("frames 1");

    // Plays the level from the main menu; the tollgate's objects are then under L.
    protected string StartLevel(int level = 1)
    {
        var gm = GameManager.Singleton;
        gm.SetSelectLevel(gm.GetUserInfo().tollgateList[level - 1]);
        L = "Tollgate/GameScene" + level + "/";
        return Run("frames 2", "click Start", "frames 31");
    }

    protected string L = "Tollgate/GameScene1/";

    protected User Player => GameManager.Singleton.GetUserInfo();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static int Count(string text, string part) => text.Split(part).Length - 1;
}
