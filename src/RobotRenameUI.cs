/*
 * Lets the player rename their robot with the touch keyboard, and shows the saved robot name once
 * game data has loaded. A button press starts keyboard input and subscribes a one-shot handler.
 * That handler writes any non-empty result to the label, to CPlayerData.RobotName and to the name
 * of the selected machine slot, and it queues a rename event.
 */
using UnityEngine;

public class RobotRenameUI : MonoBehaviour
{
    public TMPro.TextMeshProUGUI m_NameText;
    public void OnEditNameButtonPress()
    {
        // The handler is added after input starts and removes itself on its first call, so each
        // press handles exactly one keyboard result.
        TouchKeyboardManager.StartInput(20, false);
        CEventManager.AddListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
    }
    void CPlayer_OnWaitForKeyboardInput(CEventPlayer_WaitForKeyboardInput evt)
    {
        CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);

        // Empty input returns early and leaves every stored name unchanged.
        if (evt.m_Text == "")
        {
            return;
        }

        // If the label is unassigned, nothing is saved at all, not even to player data.
        if (m_NameText)
        {
            m_NameText.gameObject.SetActive(true);
            m_NameText.text = evt.m_Text;
            CPlayerData.RobotName = evt.m_Text;

            CEventManager.QueueEvent(new CEventUI_RenameRobot(evt.m_Text));

            // Only indices 0 to 2 map to a machine; any other index updates the robot name but no
            // machine.
            if (CPlayerData.m_CurrentSelectedMachineIndex == 0)
            {
                CPlayerData.m_Machine1.m_Name = evt.m_Text;
            }
            else if (CPlayerData.m_CurrentSelectedMachineIndex ==1)
            {
                CPlayerData.m_Machine2.m_Name = evt.m_Text;
            }
            else if (CPlayerData.m_CurrentSelectedMachineIndex == 2)
            {
                CPlayerData.m_Machine3.m_Name = evt.m_Text;
            }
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
    void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        m_NameText.gameObject.SetActive(true);
        m_NameText.text = CPlayerData.RobotName;
    }
}
