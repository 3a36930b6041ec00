/*
 * Hides the assigned object when HideObject is called, such as from a button.
 */
using UnityEngine;

public class UIButtonFunction : MonoBehaviour
{
    public GameObject m_HideObject;

    public void HideObject()
    {
        m_HideObject.SetActive(false);
    }
}
