/*
 * Lets the player set a tag team name with the touch keyboard. OnEditNameButtonPress subscribes a
 * one-shot handler that saves input of at least 3 characters to the label and to
 * CPlayerData.TagTeamName. CloseScreen hides the screen only once a saved name meets that same
 * length. The load event only calls the empty Init, so loading changes nothing on this screen.
 */
using UnityEngine;

public class TagTeamCreateNameScreen : MonoBehaviour
{
    public GameObject m_ScreenGroup;
    public TMPro.TextMeshProUGUI m_NameText;

    void Init()
    {
    }
    public void OpenScreen()
    {
        m_ScreenGroup.SetActive(true);
        // With no saved name, the label keeps whatever text it already shows.
        if (CPlayerData.TagTeamName != "")
        {
            m_NameText.text = CPlayerData.TagTeamName;
        }
    }
    public void CloseScreen()
    {
        if (CPlayerData.TagTeamName != "" && CPlayerData.TagTeamName.Length >= 3)
        {
            m_ScreenGroup.SetActive(false);
        }
        else
        {
            print("Invalid name");
        }
    }

    public void OnEditNameButtonPress()
    {
        TouchKeyboardManager.StartInput(20, false);
        CEventManager.AddListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
    }
    void CPlayer_OnWaitForKeyboardInput(CEventPlayer_WaitForKeyboardInput evt)
    {
        // The handler removes itself before any checks, so even rejected input ends this
        // subscription and needs another button press.
        CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);

        if (evt.m_Text == "")
        {
            return;
        }

        // Shorter input is dropped without feedback, so CloseScreen keeps refusing until a name of
        // 3 or more characters is saved.
        if (evt.m_Text.Length < 3)
        {
            return;
        }

        if (m_NameText)
        {
            m_NameText.gameObject.SetActive(true);
            m_NameText.text = evt.m_Text;
            CPlayerData.TagTeamName = evt.m_Text;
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
