/*
 * Shows and hides a panel of external links, playing a chime on each toggle. Each button opens a
 * fixed page, and the game buttons choose between two store links based on the runtime platform.
 */
using UnityEngine;

public class DevScreen : MonoBehaviour
{
    public GameObject m_ScreenGroup;
    public void OpenScreen()
    {
        SoundManager.PlayAudio("SFX_UIChime2");
        m_ScreenGroup.SetActive(true);
    }

    public void CloseScreen()
    {
        SoundManager.PlayAudio("SFX_UIChime2");
        m_ScreenGroup.SetActive(false);
    }

    public void PressDiscordButton()
    {
        Application.OpenURL("https://discord.gg/exampleinvite");
    }

    public void PressFBGroupButton()
    {
        Application.OpenURL("https://www.facebook.com/groups/examplegroup");
    }

    public void PressGame1Button()
    { 
        string googlePlayUrl = "https://play.google.com/store/apps/details?id=com.example.gameone";
        string appStoreUrl = "https://itunes.apple.com/us/app/example-game-one/id0000000001";
        // Only Android opens the first link. iPhone and every other platform, including the editor
        // and desktop builds, fall through to the second link.
        if(Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(googlePlayUrl);
        }else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(appStoreUrl);
        }else
        {
            Application.OpenURL(appStoreUrl);
        }
    }

    public void PressGame2Button()
    {
        string googlePlayUrl = "https://play.google.com/store/apps/details?id=com.example.gametwo";
        string appStoreUrl = "https://itunes.apple.com/us/app/example-game-two/id0000000002";
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(googlePlayUrl);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(appStoreUrl);
        }
        else
        {
            Application.OpenURL(appStoreUrl);
        }
    }

    void OnEnable()
    {
        
    }


    void OnDisable()
    {
        
    }




}
