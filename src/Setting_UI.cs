/*
 * Runs the settings screen. Opening it shows the player name, and two handlers switch between two
 * lighting setups by toggling their objects and storing the choice as index 0 or 1 in CPlayerData.
 * When game data finishes loading, the stored index is applied again, so the saved lighting
 * returns at start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Setting_UI : MonoBehaviour
{
    public GameObject m_ScreenGroup;

    public TextMeshProUGUI m_NameText;

    public GameObject m_LightGroup2;

    public GameObject m_LightGroup1_Light;
    public GameObject m_LightGroup1_BG;
    public GameObject m_LightGroup1_Floor;

    public void OpenScreen()
    {
        m_ScreenGroup.SetActive(true);
     
        m_NameText.text = CPlayerData.PlayerName;
    }

    public void CloseScreen()
    {
        m_ScreenGroup.SetActive(false);
    }

    public void OnSelectLigh1()
    {
        m_LightGroup2.SetActive(false);

        m_LightGroup1_Light.SetActive(true);
        m_LightGroup1_BG.SetActive(true);
        m_LightGroup1_Floor.SetActive(true);

        // Persisted selection that CPlayer_OnGameDataFinishLoaded reads back.
        CPlayerData.m_SelectedLightIndex = 0;
    }

    public void OnSelectLigh2()
    {
        m_LightGroup2.SetActive(true);

        m_LightGroup1_Light.SetActive(false);
        m_LightGroup1_BG.SetActive(false);
        m_LightGroup1_Floor.SetActive(false);

        CPlayerData.m_SelectedLightIndex = 1;
    }

    public void GoToFacebookGroup()
    {
        Application.OpenURL("https://www.facebook.com/groups/examplegamecommunity");
    }

    void OnEnable()
    {
        // Registration is skipped only when the app is not playing and not on a mobile platform.
        // OnDisable uses the same test so that adds and removes stay paired.
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
    }

    void OnDisable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
    }

    void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        // Any index other than 0 or 1 leaves the lights as the scene set them.
        if (CPlayerData.m_SelectedLightIndex == 0)
        {      
            OnSelectLigh1();
        }
        else if (CPlayerData.m_SelectedLightIndex == 1)
        {            
            OnSelectLigh2();
        }
    }
}
