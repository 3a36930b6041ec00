/*
 * Starts a quick fight from the menu after two checks: a core must be equipped and a crate slot
 * must be free. When both pass, it picks a random opponent, stores this screen's index and queues
 * a scene change to m_LevelName.
 */
using UnityEngine;

public class QuickFightUI : MonoBehaviour
{
    [SerializeField] public ELevelName m_LevelName;
    [SerializeField] public int m_CurrentScreenIndex;

    [SerializeField] public GameObject m_NoCrateSlotScreen;

    #region Init
    private void Init()
    {
        
    }
    #endregion

    #region Main
    public void OnPressQuickFightButton()
    {

        // Check IF player did not select a core OR player do not have any equipment yet
        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == 0)
        {
            CEventManager.QueueEvent(new CEventPlayer_NoCoreEquipped());
            print("Open no core screen");
        }
        else
        {
            // A full crate slot opens a local screen instead of starting the fight, and
            // CloseIsCrateSlotFullScreen hides it.
            if (CPlayerData.m_IsCrateSlotFull)
            {
                m_NoCrateSlotScreen.SetActive(true);
                print("Open crate slot full screen");
            }
            else
            {
                GoToQuickFightScene();
            }
        }
    }

    public void CloseIsCrateSlotFullScreen()
    {
        m_NoCrateSlotScreen.SetActive(false);
    }

    /// <summary>
    /// Makes no checks itself. OnPressQuickFightButton makes them before calling it.
    /// </summary>
    public void GoToQuickFightScene()
    {
        PlayFabLogin.RandomizeQuickFightOpponent();
        SoundManager.PlayAudio("SFX_UIChime", 1f, 1f);
        CPlayerData.CurrentScreenIndex = m_CurrentScreenIndex;
        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(m_LevelName));
    }
    #endregion
    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }
    #endregion
}
