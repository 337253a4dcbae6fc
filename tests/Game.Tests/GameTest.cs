using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the start does, in its own data folder, and keeps every
/// printed line.
/// </summary>
public abstract class GameTest : IDisposable
{
    static bool registered;
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        if (!registered) Program.Register();
        registered = true;
        Config.Setting.Pause = false;
        Config.Game.FirstOpen = false;
        Engine.Output = log.Add;
        Engine.Reset(dataPath);
    }

    protected static GameManager Game => GameManager.Instance;

    /// <summary>The Start scene fades and loads Game; the splash is gone after the given time.</summary>
    protected void Launch(float seconds = 5)
    {
        SceneManager.LoadScene("Start");
        Engine.RunSeconds(seconds);
    }

    /// <summary>Launches, then starts playing from the start screen (teaching level unless taught),
    /// with the given ship selected if one is given.</summary>
    protected void Play(bool taught = true, int ship = -1)
    {
        Launch();
        if (taught) PlayerPrefs.SetInt(Config.SettingName.teached, 1);
        if (ship >= 0) PlayerPrefs.SetInt(Config.PlayerPrefs.SelectShipIndex, ship);
        Assert.True(Engine.Click("btnStart"));
        Engine.RunSeconds(2);
    }

    protected static T UI<T>(string path) => UIManager.Instance.GetUI<T>(path);

    /// <summary>Puts the ship on c (dy above it) for two frames.</summary>
    protected static void Touch(Component c, float dy = 0)
    {
        Game.player.transform.position = c.transform.position + new Vector3(0, dy);
        Engine.RunFrames(2);
    }

    /// <summary>Launches again on the same data folder, as a player reopening the app.</summary>
    protected void Relaunch(float seconds = 5)
    {
        Engine.Quit();
        Config.Game.FirstOpen = false;
        Engine.Reset(dataPath);
        Launch(seconds);
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
