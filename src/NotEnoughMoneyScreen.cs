/*
 * Shows its screen group whenever a CEventPlayer_NotEnoughCoin event arrives. The listener exists
 * only while the component is enabled, and nothing here hides the group again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NotEnoughMoneyScreen : MonoBehaviour
{
    [SerializeField] public GameObject m_ScreenGroup;

    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_NotEnoughCoin>(CPlayer_OnNotEnoughCoin);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_NotEnoughCoin>(CPlayer_OnNotEnoughCoin);
        }
    }

    private void CPlayer_OnNotEnoughCoin(CEventPlayer_NotEnoughCoin evt)
    {
        m_ScreenGroup.SetActive(true);
    }
    #endregion
}
