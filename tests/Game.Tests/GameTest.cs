using System;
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
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", null);
        // The backend's store, which the test's devices share.
        Environment.SetEnvironmentVariable("PLAYFAB_STORE_PATH", Path.Combine(DataPath, "PlayFabStore.json"));
        EngineHost.Reset();
        ClearQueuedEvents();
        PlayFab.PlayFabBackend.Reset();
        // A new process has played no championship match yet.
        GameInstance.m_ChampionshipMatchCount = GameInstance.m_ChampionshipWinCount = GameInstance.m_ChampionshipRoundsPlayed = 0;
        // Nor met another player's robot.
        PlayFabLogin.m_QuickFightMachineData = PlayFabLogin.m_ChampionshipMachineData = new CustomMachineData();
        // Nor gained exp.
        CPlayerData.ExpAmount = CPlayerData.m_OldExpAmount = 0;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        ClearQueuedEvents();
        PlayFab.PlayFabBackend.Reset();
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", null);
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }

    /// <summary>
    /// A new process has no queued events and no listeners; a test's own listeners stay through
    /// its restarts.
    /// </summary>
    static void ClearQueuedEvents(bool listenersToo = true)
    {
        foreach (string name in listenersToo ? new[] { "m_EventQueue", "m_Listeners" } : new[] { "m_EventQueue" })
        {
            FieldInfo field = typeof(CEventManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
            field.FieldType.GetMethod("Clear").Invoke(field.GetValue(null), null);
        }
    }

    /// <summary>
    /// The game's start: the start's scenes, the menu stepped until the save is loaded or created
    /// and the online loading is done.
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
    /// The player is past the tutorial, which strips a new player's robot for its first steps:
    /// set before the tutorial reads the saved step, once the online data is in.
    /// </summary>
    protected static void PastTheTutorial()
    {
        CPlayerData.m_TutorialIndex = 17;
    }

    /// <summary>The loaded scene's one active object of this type.</summary>
    protected static T Find<T>() where T : UnityEngine.Object
    {
        T found = UnityEngine.Object.FindObjectOfType<T>();
        Assert.NotNull(found);
        return found;
    }

    /// <summary>
    /// The player taps the screen: the tap-to-start button starts the match, and the touch ends.
    /// </summary>
    protected static void TapToFight()
    {
        Input.MouseDown.Add(0);
        EngineHost.Step();
        ArenaScene.GameMode.TapScreenStartGame();
        Input.MouseUp.Add(0);
        EngineHost.Step();
    }

    /// <summary>
    /// Runs the robot's HP out with the desktop keys that hit for 1000: F the opponent, G the player.
    /// </summary>
    protected static void KnockOut(RobotCharacter robot)
    {
        Assert.True(EngineHost.StepUntil(() =>
        {
            if (robot.m_IsDead)
            {
                return true;
            }
            Input.KeysDown.Add(robot.m_IsPlayer ? KeyCode.G : KeyCode.F);
            return false;
        }, 1f));
    }

    /// <summary>
    /// A backend request's result, as the backend hands it on a later frame.
    /// </summary>
    protected static T Fetch<T>(Action<Action<T>> request) where T : class
    {
        T received = null;
        request(result => received = result);
        Assert.True(EngineHost.StepUntil(() => received != null, 2f));
        return received;
    }

    /// <summary>
    /// The next start is on another device: its own id (its own backend account) and data folder.
    /// </summary>
    protected void UseDevice(string deviceId)
    {
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", deviceId);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(DataPath, deviceId));
    }

    /// <summary>
    /// Quits as the player would, after the half second the game waits before it saves. The next
    /// start is a new process: the backend's store is read from its file again.
    /// </summary>
    protected void QuitGame()
    {
        EngineHost.Run(1f);
        EngineHost.Quit();
        EngineHost.Reset();
        PlayFab.PlayFabBackend.Reset();
        ClearQueuedEvents(false);
    }
}
