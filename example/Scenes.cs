using System.Linq;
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
        new GameObject("GameManager", typeof(CGameManager), typeof(CPlayerData), typeof(GameInstance), typeof(CPartsManager));
        new GameObject("PlayFab", typeof(PlayFabLogin), typeof(PlayFabFriendGroup));
        EngineHost.Spawn<SoundManager>("SoundManager", sound => sound.m_AudioClipList = new[] { "SFX_UIChime", "SFX_UIChime2",
            "SFX_Booster", "SFX_Explosion1", "SFX_Explosion2", "SFX_ProjectileHit", "SFX_DamageHit" }.Select(n => new AudioClip { name = n }).ToList());
        new GameObject("Analytics", typeof(UnityAnalytic), typeof(FacebookManager));
        GameObject screenGroup = new GameObject("LoadingScreenGroup");
        EngineHost.Spawn<LoadingScreen>("LoadingScreen", loading => loading.m_ScreenGrp = screenGroup);
    }
}
