using UnityEngine;

/// <summary>
/// The engine's part of the start: the scenes are not written, so this creates the objects the
/// menu scene ("Start", build index 0) holds, with the inspector fields the code needs.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("Start", 0, BuildMenu);
    }

    /// <summary>
    /// The menu scene's managers and its loading screen.
    /// </summary>
    public static void BuildMenu()
    {
        new GameObject("GameManager", typeof(CGameManager), typeof(CPlayerData), typeof(CPartsManager));
        // On an object of its own: it keeps itself across scenes, while each scene loads the save
        // with its own GameManager.
        new GameObject("GameInstance", typeof(GameInstance));
        new GameObject("PlayFab", typeof(PlayFabLogin), typeof(PlayFabFriendGroup));
        new GameObject("SoundManager", typeof(SoundManager));
        GameObject screenGroup = new GameObject("LoadingScreenGroup");
        EngineHost.Spawn<LoadingScreen>("LoadingScreen", loading => loading.m_ScreenGrp = screenGroup);
    }
}
