/*
 * Grays out a UI Image while the player cannot boost and restores its starting color once boosting
 * is allowed, by listening for boost-availability events only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterButtonUI : MonoBehaviour
{
    Image m_Image;
    Color m_DefaultColor;

    private void Start()
    {
        m_Image = GetComponent<Image>();
        // The starting color is stored once so that it can be put back after a gray tint.
        m_DefaultColor = m_Image.color;
    }

    private void OnEnable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
        CEventManager.AddListener<CEventPlayer_CanBoost>(CPlayer_OnCanBoost);
    }

    private void OnDisable()
    {
        // Removing the listener mirrors the registration in OnEnable.
        if (Application.isPlaying || Application.isMobilePlatform)
            CEventManager.RemoveListener<CEventPlayer_CanBoost>(CPlayer_OnCanBoost);
    }

    void CPlayer_OnCanBoost(CEventPlayer_CanBoost evt)
    {
        if(evt.m_CanBoost)
        {
            m_Image.color = m_DefaultColor;
            return;
        }

        m_Image.color = Color.gray;
    }
}
