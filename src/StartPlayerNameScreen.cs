/*
 * After game data loads, decides whether the player must enter a name. Init opens the screen for
 * an empty name or the literal "PlayerName", and otherwise tries to close it. Closing succeeds
 * only for a name of at least 3 characters that is neither of those, and that path also starts the
 * tutorial.
 */
using UnityEngine;

public class StartPlayerNameScreen : MonoBehaviour
{
    public GameObject m_ScreenGroup;
    public TutorialManager m_Tutorial;
    void Init()
    {
        if (CPlayerData.PlayerName == "" || CPlayerData.PlayerName == "PlayerName")
        {
            OpenScreen();
            return;
        }

        // A saved name of 1 or 2 characters reaches CloseScreen, which only logs and leaves the
        // screen and the tutorial as they were.
        CloseScreen();
    }
    public void OpenScreen()
    {
        m_ScreenGroup.SetActive(true);
    }
    public void CloseScreen()
    {
        if (CPlayerData.PlayerName != "" && CPlayerData.PlayerName != "PlayerName" && CPlayerData.PlayerName.Length >= 3)
        {
            m_Tutorial.Init();
            m_ScreenGroup.SetActive(false);
        }
        else
        {
            print("Invalid name");
        }
    }
    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }
    void OnDisable()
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
}
