/*
 * Sets this object's text whenever a CEventPlayer_UpdateText event carries the same text type as
 * m_TextDataType. The text is written to a TextMeshProUGUI or a TextMeshPro component, whichever
 * is present.
 */
using UnityEngine;
using TMPro;

public class TextUpdate : MonoBehaviour
{
    public ETextType m_TextDataType;

    TextMeshProUGUI m_Text;
    TextMeshPro m_TextMeshPro;

    // Start is called before the first frame update
    void Start()
    {
        m_Text = GetComponent<TextMeshProUGUI>();
    }

    void OnEnable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }
        CEventManager.AddListener<CEventPlayer_UpdateText>(CPlayer_OnUpdateText);
    }

    void OnDisable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }
        CEventManager.RemoveListener<CEventPlayer_UpdateText>(CPlayer_OnUpdateText);
    }

    void CPlayer_OnUpdateText(CEventPlayer_UpdateText evt)
    {
        if (evt.m_TextType == this.m_TextDataType)
        {
            // Also covers an event arriving before Start has cached the component. The 3D
            // TextMeshPro is only looked up here, so it is found only when no UI text component
            // exists.
            if (m_Text == null)
            {
                m_Text = GetComponent<TextMeshProUGUI>();
                m_TextMeshPro = GetComponent<TextMeshPro>();
            }
            
            if (m_Text)
            {
                m_Text.text = evt.m_Text;
            }

            if (m_TextMeshPro)
            {
                m_TextMeshPro.text = evt.m_Text;
            }
        }    
    }
}
