/*
 * Lets the player rename themselves through the touch keyboard and shows the stored name once game
 * data has loaded.
 */
using UnityEngine;
using TMPro;

public class PlayerRenameUI : MonoBehaviour
{
    [SerializeField] public TextMeshProUGUI m_NameText;

    #region Main
    public void OnEditNameButtonPress()
    {
        TouchKeyboardManager.StartInput(20, false);
        // The listener is added on each press and removed by its own first call, so a press
        // handles a single keyboard result.
        CEventManager.AddListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
    }
    #endregion

    #region Events
    private void CPlayer_OnWaitForKeyboardInput(CEventPlayer_WaitForKeyboardInput evt)
    {
        // The listener is removed before validation, so rejected input still ends the wait and the
        // player must press again to retry.
        CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);

        if (evt.m_Text == "")
        {
            return;
        }

        // Names shorter than three characters are dropped with no feedback: "ab" is ignored and
        // "abc" is accepted.
        if (evt.m_Text.Length < 3)
        {
            return;
        }

        if (m_NameText)
        {
            m_NameText.gameObject.SetActive(true);
            m_NameText.text = evt.m_Text;
            // The label, CPlayerData and the PlayFab display name are updated together.
            CPlayerData.PlayerName = evt.m_Text;
            PlayFabLogin.UpdateUserDisplayName(evt.m_Text);
        }
    }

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
        m_NameText.gameObject.SetActive(true);
        m_NameText.text = CPlayerData.PlayerName;
    }
    #endregion
}
