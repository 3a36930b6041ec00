using UnityEngine;

/// <summary>
/// Starts the game as the engine would: builds the menu scene, steps frames until the save is
/// loaded or created and the online loading is done, then quits so that the game saves.
/// Everything shown is what the game printed.
/// </summary>
public static class Program
{
    public static int Main()
    {
        bool gameDataLoaded = false;
        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(evt => gameDataLoaded = true);

        Scenes.Register();
        EngineHost.LoadScene("Start");
        bool started = EngineHost.StepUntil(() => gameDataLoaded && PlayFabLogin.m_FinishedAllDataLoading, 30f);
        EngineHost.Run(1f);
        EngineHost.Quit();

        return started && EngineHost.Errors.Count == 0 ? 0 : 1;
    }
}
