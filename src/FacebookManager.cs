using UnityEngine;

/// <summary>
/// Facebook app events (TEMPORARY SKELETON: issue "Menus" writes it).
/// </summary>
public class FacebookManager : MonoBehaviour
{
    public static void LogOpenCrate() { }
    public static void LogTutorialFinished() { }
}
