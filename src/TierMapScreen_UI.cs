/*
 * Drives a horizontally scrollable map of tier tiles. OpenScreen shows it, places the slider group
 * from CPlayerData.PlayerRank and refreshes every tile; the drag callbacks move a target x that
 * Update eases the slider group toward. PlayTierUpSequence moves the arrow to the next tile, then
 * shows the part unlocked at that tier. Closing hands control back to the championship screen and
 * collects prizes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TierMapScreen_UI : MonoBehaviour
{
    public ChampionshipScreen_UI m_MainUI;
    public GameObject m_ScreenGroup;
    public List<TierMap_UI> m_TierMapUIList;
    public GameObject m_SliderGrp;
    public GameObject m_TierUpCloseScreenButton;
    public GameObject m_CloseScreenButton;

    public GameObject m_TierUnlockedPartScreen;
    public PartImage_ScriptableObject m_ImageList;
    public Image m_PartUnlockedImage1;
    public Image m_PartUnlockedImage2;
    public Image m_PartUnlockedImage3;

    private bool m_IsSliderPressed = false;

    // Move the screen
    private float m_LerpPosX = 0f;
    /// <summary>
    /// Pointer x from the previous drag callback, so each OnDrag adds only the movement since then.
    /// </summary>
    private float m_LastPosX = 0f;
    /// <summary>
    /// m_PosX is the target position; m_LerpPosX is what Update actually draws, trailing behind it.
    /// </summary>
    private float m_PosX = 0f;
    /// <summary>
    /// These limits apply only to dragging; EvaluateSliderStartPos sets its own positions without
    /// them.
    /// </summary>
    public float m_MinPosX = -2850f;
    public float m_MaxPosX = -785f;

    public void OpenScreen()
    {
        CEventManager.QueueEvent(new CEventPlayer_OpenedScreen(EScreen.ChampTierMap));
        gameObject.SetActive(true);

        // Play Open Screen audio
        SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);

        m_ScreenGroup.SetActive(true);

        EvaluateSliderStartPos();

        UpdateTierMapUI();
    }

    public void UpdateTierMapUI()
    {
        // Update tier map
        for (int i = 0; i < m_TierMapUIList.Count; i++)
        {
            // Tiles are one-based: list element i shows tier i + 1.
            m_TierMapUIList[i].UpdateTierMapUI((i + 1));
        }
    }

    public void CloseScreen()
    {
        // Only m_ScreenGroup is hidden below; this component's GameObject stays active.
        m_MainUI.OpenScreen(true);

        // Play Open Screen audio
        SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);

        m_ScreenGroup.SetActive(false);
    }

    void Update()
    {
        // Each frame covers 5 * deltaTime of the remaining gap, about 8 percent at 60 fps, so the
        // motion slows as it nears the target.
        m_LerpPosX = Mathf.Lerp(m_LerpPosX, m_PosX, Time.deltaTime * 5f);
        m_SliderGrp.transform.localPosition = new Vector3(m_LerpPosX,
                                                     m_SliderGrp.transform.localPosition.y,
                                                     0);
    }

    public void PlayTierUpSequence()
    {
        StartCoroutine(DelayPlayTierUpSequence());
    }

    IEnumerator DelayPlayTierUpSequence()
    {
        // Both close buttons stay hidden while the animation runs and are shown again in
        // ShowTierUnlockedPartScreen.
        m_CloseScreenButton.SetActive(false);
        m_TierUpCloseScreenButton.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        // Play tiermap lock animation
        m_TierMapUIList[CPlayerData.PlayerRank-1].m_AnimatedArrow.SetActive(false);
        // Element PlayerRank holds the next tier's tile; with rank 4 the arrow leaves tile 4
        // (element 3), and tile 5 (element 4) plays its unlock and gains the arrow.
        m_TierMapUIList[CPlayerData.PlayerRank].m_TierLockedAnimation.Play();
        m_TierMapUIList[CPlayerData.PlayerRank].m_AnimatedArrow.SetActive(true);
        m_TierMapUIList[CPlayerData.PlayerRank].m_UnockedImage.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        // Play tier up screen
        ShowTierUnlockedPartScreen();
    }

    void ShowTierUnlockedPartScreen()
    {
        m_TierUnlockedPartScreen.SetActive(true);

        // Show closing button
        m_CloseScreenButton.SetActive(true);
        m_TierUpCloseScreenButton.SetActive(true);

        // Same numbering as the tiles: the tier just reached is PlayerRank + 1.
        int tier = CPlayerData.PlayerRank+1;

        if (tier == 3)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_WeaponImageList[5];
        }
        else if (tier == 5)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_WeaponImageList[8];
        }
        else if (tier == 6)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_CoreImageList[4];
        }
        else if (tier == 8)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_WeaponImageList[7];
        }
        else if (tier == 10)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_WeaponImageList[9];
        }
        else if (tier == 11)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_CoreImageList[4];
        }
        else if (tier == 13)
        {
            m_PartUnlockedImage1.sprite = m_ImageList.m_WeaponImageList[10];
        }
        else
        {
            // Any other tier has no part image, so the screen closes and prizes are collected at
            // once, without waiting for a button press.
            OnPressTierUpCloseScreenButton();
        }
    }

    public void OnPressTierUpCloseScreenButton()
    {
        // CloseScreen reopens the main UI before CollectPrizes runs on it.
        CloseScreen();

        m_MainUI.CollectPrizes();

        m_TierUpCloseScreenButton.SetActive(false);
    }

    //----------------------------------
    // Movable Scroll Bar
    
    void EvaluateSliderStartPos()
    {
        // Each rank band maps to a fixed start x; ranks of 21 and above match no branch and keep
        // the previous m_PosX.
        if (CPlayerData.PlayerRank <= 3)
        {
            m_PosX = 0;
        }
        else if (CPlayerData.PlayerRank == 4)
        {
            m_PosX = -840;
        }
        else if (CPlayerData.PlayerRank == 5)
        {
            m_PosX = -1300;
        }
        else if (CPlayerData.PlayerRank >= 6 && CPlayerData.PlayerRank < 8)
        {
            m_PosX = -2720;
        }
        else if (CPlayerData.PlayerRank == 8)
        {
            m_PosX = -3500;
        }
        else if (CPlayerData.PlayerRank == 9 || CPlayerData.PlayerRank == 10)
        {
            m_PosX = -4000;
        }
        else if (CPlayerData.PlayerRank >= 11 && CPlayerData.PlayerRank < 13)
        {
            m_PosX = -5400;
        }
        else if (CPlayerData.PlayerRank == 13)
        {
            m_PosX = -6250;
        }
        else if (CPlayerData.PlayerRank == 14 || CPlayerData.PlayerRank == 15)
        {
            m_PosX = -6690;
        }
        else if (CPlayerData.PlayerRank >= 16 && CPlayerData.PlayerRank < 18)
        {
            m_PosX = -8100;
        }
        else if (CPlayerData.PlayerRank >= 18 && CPlayerData.PlayerRank < 21)
        {
            m_PosX = -8900;
        }

        // Starting the drawn position 10 units off the target gives Update a short glide into
        // place.
        m_LerpPosX = m_PosX + 10;   // Intentioally set some difference for the moving animation.
        // Places the group at the target at once; the next Update then redraws it from m_LerpPosX.
        UpdateSliderGroupPosition();
    }
    
    public void OnBeginDrag()
    {
        // Records where the drag starts so the first OnDrag measures from here.
        m_LastPosX = Input.mousePosition.x; 
    }

    public void OnDrag()
    {
        // Example: last x 400, now 430, m_PosX -1000 becomes -970, then the clamp keeps it between
        // m_MinPosX and m_MaxPosX.
        m_PosX += Input.mousePosition.x - m_LastPosX;
        m_PosX = Mathf.Clamp(m_PosX, m_MinPosX, m_MaxPosX);

        // The next Update redraws from m_LerpPosX, so on screen the group trails the pointer
        // smoothly.
        UpdateSliderGroupPosition();
        // Stored after the move so the next call counts only new movement.
        m_LastPosX = Input.mousePosition.x; 
    }

    void UpdateSliderGroupPosition()
    {
        m_SliderGrp.transform.localPosition = new Vector3(m_PosX,
                                                     m_SliderGrp.transform.localPosition.y,
                                                     0);
    }

    // Subscribe events
    void OnEnable()
    {
        // Adding and removing use the same condition, so each registration is paired with its
        // removal in OnDisable.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    // Unsubscribe events
    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
    }

}
