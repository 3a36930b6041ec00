/*
 * Shows a prompt object while the player has no core equipped, meaning CPlayerData.Core is null or
 * set to ECore.None. The check runs on enable, after game data loads and after every part equip.
 * Each time it hides the prompt first and shows it again only if the condition holds.
 */
using UnityEngine;

public class TapToBuildUI : MonoBehaviour
{
    public GameObject m_TextImageDisplay;
    void OnEnable()
    {
        m_TextImageDisplay.SetActive(false);
        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            m_TextImageDisplay.SetActive(true);
        }
    
        // The core check above runs even outside play mode; only the event listeners are skipped
        // there. OnDisable skips their removal under the same condition.
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);

        CEventManager.AddListener<CEventPlayer_OnEquipPart>(CPlayer_OnEquipPart);
    }

    void OnDisable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);

        CEventManager.RemoveListener<CEventPlayer_OnEquipPart>(CPlayer_OnEquipPart);
    }

    void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        m_TextImageDisplay.SetActive(false);
 
        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            m_TextImageDisplay.SetActive(true);
        }
    }

    void CPlayer_OnEquipPart(CEventPlayer_OnEquipPart evt)
    {
        m_TextImageDisplay.SetActive(false);

        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            m_TextImageDisplay.SetActive(true);
        }
    }
}
