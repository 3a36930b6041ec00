using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// Rewarded ads. The screen that asks for an ad sets itself as the Appodeal listener first, so the
/// reward callbacks go to it.
/// </summary>
public class AppodelAdManager : MonoBehaviour
{
    public static void ShowAd()
    {
        if (!Appodeal.show(Appodeal.REWARDED_VIDEO))
        {
            print("Rewarded video not ready");
        }
    }
}
