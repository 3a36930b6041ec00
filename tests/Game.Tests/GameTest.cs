using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with a fresh data folder, no objects, and no events left in the queue.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath;

    protected GameTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        EngineHost.Reset();
        ClearQueuedEvents();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        ClearQueuedEvents();
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }

    static void ClearQueuedEvents()
    {
        FieldInfo queue = typeof(CEventManager).GetField("m_EventQueue", BindingFlags.Static | BindingFlags.NonPublic);
        queue.FieldType.GetMethod("Clear").Invoke(queue.GetValue(null), null);
    }

    /// <summary>
    /// The game's start: the menu scene, stepped until the save is loaded or created and the
    /// online loading is done.
    /// </summary>
    protected void StartGame()
    {
        bool gameDataLoaded = false;
        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(evt => gameDataLoaded = true);
        Scenes.Register();
        EngineHost.LoadScene("Start");
        Assert.True(EngineHost.StepUntil(() => gameDataLoaded && PlayFabLogin.m_FinishedAllDataLoading, 30f));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Quits as the player would, after the half second the game waits before it saves.
    /// </summary>
    protected void QuitGame()
    {
        EngineHost.Run(1f);
        EngineHost.Quit();
        EngineHost.Reset();
        ClearQueuedEvents();
    }
}
