using UnityEngine;

/// <summary>
/// Rewarded ads (TEMPORARY SKELETON: issue "Crates" writes it).
/// </summary>
public class AppodelAdManager : MonoBehaviour
{
    public static void ShowAd() { }
}
