using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Starts the Facebook SDK and logs the app events the analytics forward to it.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    private void Awake()
    {
        // The app start is reported once the SDK is up.
        if (!FB.IsInitialized)
        {
            FB.Init(FB.ActivateApp);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    public static void LogOpenCrate()
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent("Open Crate");
        }
    }

    public static void LogTutorialFinished()
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(AppEventName.CompletedTutorial);
        }
    }
}
