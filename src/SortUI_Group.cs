/*
 * Toggles a sort options panel open and closed; CloseScreen forces it shut and keeps the tracked
 * flag in step.
 */
using UnityEngine;
using TMPro;
public class SortUI_Group : MonoBehaviour
{
    public GameObject               m_ScreenGroup;

    bool                            m_IsScreenOn = false;
    public void OpenScreen()
    {
        if (m_IsScreenOn)
        {
            m_IsScreenOn = false;
            m_ScreenGroup.SetActive(false);
        }
        else
        {
            m_IsScreenOn = true;
            m_ScreenGroup.SetActive(true);
        }
    }
    public void CloseScreen()
    {
        m_IsScreenOn = false;
        m_ScreenGroup.SetActive(false);
    }
}
