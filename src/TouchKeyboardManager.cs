using UnityEngine;

/// <summary>
/// Opens the on-screen keyboard and, when typing ends, queues one CEventPlayer_WaitForKeyboardInput
/// with the typed text, or "" when the keyboard was cancelled.
/// </summary>
public class TouchKeyboardManager : MonoBehaviour
{
    private TouchScreenKeyboard m_Keyboard;

    /// <summary>
    /// Opening again while a keyboard is up replaces it; only the new one reports.
    /// </summary>
    public static void StartInput(int maxCharacters, bool isSecure)
    {
        TouchKeyboardManager manager = CSingleton<TouchKeyboardManager>.Instance;
        manager.m_Keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, isSecure);
        manager.m_Keyboard.characterLimit = maxCharacters;
    }

    private void Update()
    {
        if (m_Keyboard == null || m_Keyboard.status == TouchScreenKeyboard.Status.Visible)
        {
            return;
        }

        string text = "";

        if (m_Keyboard.status == TouchScreenKeyboard.Status.Done)
        {
            text = m_Keyboard.text;
        }

        m_Keyboard = null;
        CEventManager.QueueEvent(new CEventPlayer_WaitForKeyboardInput(text));
    }
}
