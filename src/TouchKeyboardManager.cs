using UnityEngine;

/// <summary>
/// TEMPORARY SKELETON.
/// </summary>
public class TouchKeyboardManager : MonoBehaviour
{
    public static void StartInput(int maxCharacters, bool isSecure) { }
}
