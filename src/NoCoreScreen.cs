/*
 * Shows its screen group when a CEventPlayer_NoCoreEquipped event arrives, such as the one
 * QuickFightUI queues when no core is equipped. Nothing here hides it again.
 */
using UnityEngine;
using TMPro;

public class NoCoreScreen : MonoBehaviour
{
    [SerializeField] public GameObject m_ScreenGroup;

    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_NoCoreEquipped>(CPlayer_OnNoCoreEquipped);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_NoCoreEquipped>(CPlayer_OnNoCoreEquipped);
        }
    }

    private void CPlayer_OnNoCoreEquipped(CEventPlayer_NoCoreEquipped evt)
    {
        m_ScreenGroup.SetActive(true);
    }
    #endregion
}
