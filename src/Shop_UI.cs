/*
 * Runs the shop screen, which has a dragged horizontal slider of offers, one confirm panel per
 * offer, crates bought with gems and a free crate on a countdown. Nothing runs per frame until the
 * game-data-loaded event calls Init, which sets the loading flag and disables the free crate
 * button. From then on, Update eases the slider toward the dragged position and refreshes the
 * countdown each frame. When the wait elapses, the free crate button and both reminder images turn
 * on and stay on until the free crate is claimed, which zeroes the elapsed time and restarts the
 * countdown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Shop_UI : MonoBehaviour
{
    /// <summary>
    /// Compared with CPlayerData.FreeCrateTimePassed and formatted as seconds below, so the
    /// countdown starts at 6h 00m 00s.
    /// </summary>
    private double m_FreeCrateWaitTime = 21600;

    private AudioClip myAudioClip;
    public GameObject m_ScreenGroup;
    public GameObject m_SliderGrp;

    /// <summary>
    /// OnDrag clamps the target position to these bounds. Opening the screen sets the position to
    /// 0, which lies above this range, so the first drag clamps it to at most m_MaxPosX.
    /// </summary>
    public float m_MinPosX = -2850;
    public float m_MaxPosX = -785;

    public CrateBox m_CrateBoxManager;
    public MainMenuMasterUI m_MainMenu;

    public List<GameObject> m_ShopConfirmUIList;

    public GameObject m_TimerReachedMainMenuImage;
    public GameObject m_TimerReachedShopImage;
    public TMPro.TextMeshProUGUI m_TimerText;
    public Button m_FreeCrateButton;
    /// <summary>
    /// Set once the countdown ends so that EvaluateTimeLeft stops recomputing; only claiming the
    /// free crate (index 5) clears it.
    /// </summary>
    bool m_HasReachedTime = false;
    bool m_FinishLoading = false;
    bool m_IsSliderPressed = false;
    /// <summary>
    /// m_LerpPosX is the eased display position, m_LastPosX is the finger x at the previous drag
    /// event, and m_PosX is the clamped target position.
    /// </summary>
    float m_LerpPosX;
    float m_LastPosX;
    float m_PosX;
    public void OpenScreen()
    {
        CEventManager.QueueEvent(new CEventPlayer_OpenShopScreen());
        SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
        m_ScreenGroup.SetActive(true);

        EvaluateSliderStartPos();
    }
    public void CloseScreen()
    {
        m_MainMenu.OpenScreen();
        m_ScreenGroup.SetActive(false);
    }
    void Init()
    {
        m_FinishLoading = true;
        m_FreeCrateButton.interactable = false;
        m_TimerReachedMainMenuImage.SetActive(false);
        m_TimerReachedShopImage.SetActive(false);
    }
    public void CloseAllConfirmScreen()
    {
        for (int i = 0; i < m_ShopConfirmUIList.Count; i++)
        {
            m_ShopConfirmUIList[i].SetActive(false);
        }
    }
    /// <summary>
    /// The index selects a panel in m_ShopConfirmUIList; an index outside the list throws
    /// ArgumentOutOfRangeException after the event has already been queued.
    /// </summary>
    public void OnPressShopUIButton(int index)
    {
        CEventManager.QueueEvent(new CEventPlayer_OpenShopButtonUI(index));

        CloseAllConfirmScreen();
        m_ShopConfirmUIList[index].SetActive(true);
    }
    /// <summary>
    /// Costs by index are: 0 Super 150 gems, 1 Normal 50, 2 Core 100, 3 Chip 100, 4 Weapon 100, and
    /// 5 a free Normal crate. The balance is read from CPlayerData.GemAmount while the deduction is
    /// queued as a negative CEventPlayer_AddGem. A balance that is too low opens the
    /// not-enough-gems screen and keeps the shop open; a paid purchase closes the shop and returns
    /// to the main menu.
    /// </summary>
    public void OnPressBuyButton(int index)
    {
        CloseAllConfirmScreen();

        if (index == 0)
        {
            if (CPlayerData.GemAmount >= 150)
            {
                CEventManager.QueueEvent(new CEventPlayer_AddGem(-150));
                m_CrateBoxManager.GetCrateContent(ECrateType.Super, 0, 0, 1);
                CloseScreen();
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenNotEnoughGemScreen());
            }
        }
        else if (index == 1)
        {
            if (CPlayerData.GemAmount >= 50)
            {
                CEventManager.QueueEvent(new CEventPlayer_AddGem(-50));
                m_CrateBoxManager.GetCrateContent(ECrateType.Normal, 0, 0, 1);
                CloseScreen();
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenNotEnoughGemScreen());
            }
        }
        else if (index == 2)
        {
            if (CPlayerData.GemAmount >= 100)
            {
                CEventManager.QueueEvent(new CEventPlayer_AddGem(-100));
                m_CrateBoxManager.GetCrateContent(ECrateType.Core, 0, 0, 1);
                CloseScreen();
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenNotEnoughGemScreen());
            }
        }
        else if (index == 3)
        {
            if (CPlayerData.GemAmount >= 100)
            {
                CEventManager.QueueEvent(new CEventPlayer_AddGem(-100));
                m_CrateBoxManager.GetCrateContent(ECrateType.Chip, 0, 0, 1);
                CloseScreen();
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenNotEnoughGemScreen());
            }
        }
        else if (index == 4)
        {
            if (CPlayerData.GemAmount >= 100)
            {
                CEventManager.QueueEvent(new CEventPlayer_AddGem(-100));
                m_CrateBoxManager.GetCrateContent(ECrateType.Weapon, 0, 0, 1);
                CloseScreen();
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenNotEnoughGemScreen());
            }
        }
        else if (index == 5)
        {
            // There is no timer check here; m_FreeCrateButton becomes interactable only in
            // EvaluateTimeLeft once the wait has elapsed. Clearing the elapsed time and the latch
            // restarts the countdown on the next Update.
            m_FreeCrateButton.interactable = false;
            m_TimerReachedMainMenuImage.SetActive(false);
            m_TimerReachedShopImage.SetActive(false);
            m_HasReachedTime = false;
            CPlayerData.FreeCrateTimePassed = 0;

            m_CrateBoxManager.GetCrateContent(ECrateType.Normal, 0, 0, 1);

            CloseAllConfirmScreen();
        }
    }

    void Update()
    {
        if (!m_FinishLoading)
        {
            return;
        }
        // Each frame moves the display position 5 × deltaTime of the remaining gap, about 8% at 60
        // fps, so the slider eases toward m_PosX.
        m_LerpPosX = Mathf.Lerp(m_LerpPosX, m_PosX, Time.deltaTime * 5);
        m_SliderGrp.transform.localPosition = new Vector3(m_LerpPosX, m_SliderGrp.transform.localPosition.y, 0);

        EvaluateTimeLeft();
    }
    void EvaluateSliderStartPos()
    {
        m_LerpPosX = 0;
        m_PosX = 0;

        UpdateSliderGroupPosition();
    }
    public void OnBeginDrag()
    {
        m_LastPosX = Input.mousePosition.x;
    }
    public void OnDrag()
    {
        // Dragging is ignored until the tutorial is finished.
        if (!CPlayerData.m_HasFinishedTutorial)
        {
            return;
        }

        m_PosX += Input.mousePosition.x - m_LastPosX;

        m_PosX = Mathf.Clamp(m_PosX, m_MinPosX, m_MaxPosX);

        UpdateSliderGroupPosition();

        // Updated after the delta is applied so that each event adds only its own movement; for
        // example, a finger moving from 400 to 430 shifts the target 30 units right before
        // clamping.
        m_LastPosX = Input.mousePosition.x;
    }
    void UpdateSliderGroupPosition()
    {
        m_SliderGrp.transform.localPosition = new Vector3(m_PosX, m_SliderGrp.transform.localPosition.y, 0);
    }
    void EvaluateTimeLeft()
    {
        if (m_HasReachedTime)
        {
            return;
        }
        // Remaining seconds. For example, 18000 passed gives t = 3600, shown as "1h 00m 00s", and
        // 21475 passed gives t = 125, shown as "0h 02m 05s".
        float t = (float)(m_FreeCrateWaitTime - CPlayerData.FreeCrateTimePassed);

        // Exactly 0 remaining still formats as a time; only a negative value switches to Collect.
        if (t < 0)
        {
            t = 0;

            m_FreeCrateButton.interactable = true;
            m_TimerReachedMainMenuImage.SetActive(true);
            m_TimerReachedShopImage.SetActive(true);
            m_HasReachedTime = true;

            m_TimerText.text = "Collect";
            return;
        }

        int d = (int)(t / 86400);
        int h = (int)(t / 3600) % 24;
        int m = (int)(t / 60) % 60;
        float s = (int)(t % 60);

        string dayText = d.ToString();
        string hrText = h.ToString();

        string minText;

        // Minutes and seconds are zero-padded to two digits; hours are not.
        if (m > 9)
        {
            minText = m.ToString();
        }
        else
        {
            minText = "0" + m.ToString();
        }

        string secText;
        if (s > 9)
        {
            secText = s.ToString();
        }
        else
        {
            secText = "0" + s.ToString();
        }

        m_TimerText.text = hrText + "h " + minText + "m " + secText + "s";
    }
    void OnEnable()
    {
        // The listener exists only while the shop is enabled and is removed in OnDisable.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }
    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        m_ScreenGroup.SetActive(false);
        Init();
    }
}
