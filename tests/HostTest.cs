using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh at the menu, with its own save folder, and fails if the game
/// threw anywhere while it ran.
/// </summary>
public abstract class HostTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Application.persistentDataPath = dataPath;
        GameHost.Start();
    }

    protected static Settings Saved { get { return Scores.Instance.settings; } }

    /// <summary>Runs command lines through the host; returns what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(GameHost.Run));
    }

    protected static bool Shown(string name) { return GameObject.Find(name); }

    protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    /// <summary>The settings as a fresh start of the program reads them from the save file.</summary>
    protected static Settings Reloaded()
    {
        GameHost.Start();
        return Saved;
    }

    /// <summary>From the menu into level n, unlocked, on its page of six, briefing skipped.</summary>
    protected static void PlayLevel(int n)
    {
        Saved.IsLevelUnlocked[n] = true;
        Run("click PlayButton");
        for (int page = 0; page < n / 6; page++)
        {
            Run("click LevelNextButton");
        }
        Run("click LevelButton" + n, "click StartButton", "wait 1", "click SkipButton");
    }

    protected static CharacterStates Unit(string name) { return GameObject.Find(name).GetComponent<CharacterStates>(); }

    public void Dispose()
    {
        string[] errors = EngineLoop.Errors.ToArray();
        EngineLoop.Reset();
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
        Assert.Empty(errors);
    }
}
