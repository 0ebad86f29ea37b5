// Runs the game in the test process: a fresh start over a temporary data folder, and the host's input.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameRun : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameRun()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        Restart(false);
    }

    // A new start of the program: nothing kept in memory, the saved data read back from the folder.
    protected void Restart(bool buildScene = true)
    {
        Host.Reset();
        NotificationCenter.Instance.Observers.Clear();
        if (buildScene)
        {
            FirstScene.Build();
            Host.Run(1f);
        }
    }

    public void Dispose()
    {
        Host.Reset();
        NotificationCenter.Instance.Observers.Clear();
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }
}
