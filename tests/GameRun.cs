// Runs the game in the test process: a fresh start over a temporary data folder, the host's input, and what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameRun : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected GameRun()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        Console.SetOut(output);
        Restart(false);
    }

    // What the game and the stand-ins printed so far.
    protected string Output
    {
        get { return output.ToString(); }
    }

    // A new start of the program: nothing kept in memory, the saved data read back from the folder.
    protected void Restart(bool buildScene = true)
    {
        Host.Reset();
        NotificationCenter.Instance.Observers.Clear();
        UnityEngine.Random.InitState(1);
        if (buildScene)
        {
            FirstScene.Build();
            Host.Run(1f);
        }
    }

    // A start past the first-run notice: the title shows.
    protected void StartWithGameData()
    {
        PlayerPrefs.SetInt("IsHasGameData", 1);
        PlayerPrefs.Save();
        Restart();
    }

    // A game saved in a scene, at a corridor cell, the flashlight in hand and on.
    protected static void SaveAt(string scene, int x = 0, int y = 0, Directions facing = Directions.Forward, string source = "")
    {
        PlayerPrefs.SetString("CurrentScene", scene);
        PlayerPrefs.SetString("CurrentSource", source);
        PlayerPrefs.SetInt("CurrentX", x);
        PlayerPrefs.SetInt("CurrentY", y);
        PlayerPrefs.SetString("CurrentDirection", facing.ToString());
        PlayerPrefs.SetString("ItemControllerItems", "[\"item_flashlight2\"]");
        PlayerPrefs.SetInt("IsFlashLightOn", 1);
    }

    // The saved game continued from the title, waited on for a while.
    protected void ContinueGame(float wait)
    {
        StartWithGameData();
        Tap("Continue");
        Wait(wait);
    }

    protected static void Tap(string name)
    {
        Assert.True(Program.Tap(name), "nothing to tap named " + name);
    }

    protected static void Tap(GameObject target)
    {
        Assert.True(Program.Tap(target), "no camera shows " + target.name);
    }

    // Everything posted under a name from now on.
    protected System.Collections.Generic.List<object> Posts(string name)
    {
        var posts = new System.Collections.Generic.List<object>();
        NotificationCenter.Instance.AddObserver(posts, posts.Add, name);
        return posts;
    }

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    protected static T Shown<T>() where T : Panel
    {
        T[] panels = UnityEngine.Object.FindObjectsOfType<T>();
        return panels.Length > 0 ? panels[0] : null;
    }

    public void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Host.Reset();
        NotificationCenter.Instance.Observers.Clear();
        Console.SetOut(console);
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }
}
