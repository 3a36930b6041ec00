/*
 * Drives the championship screen: a scrollable leaderboard of the current round, a countdown to
 * the round's end, the prize table, and the end-of-round flow that shows the result, hands out
 * crates and resets the round. Events from CEventManager set the loading and timer flags.
 * OpenScreen reads those flags and either fills and scrolls the leaderboard or goes straight to
 * the result via TimerReached. From the result screen, ChampionshipEndNextButton leads to the tier
 * map or to CollectPrizes. CollectPrizes pays out by final rank and calls ResetChampionshipData,
 * which starts a new round and refetches the leaderboard. Update only runs once data has loaded;
 * it eases the slider and ticks the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChampionshipScreen_UI : MonoBehaviour
{
    bool m_IsScreenOpen = false;
    public CrateBox m_CrateManager;
    public MainMenuMasterUI m_MainMenu;
    public GameObject m_ScreenGroup;
    public GameObject m_SliderGrp;
    public TierMapScreen_UI m_TierMapGrp;

    // championship main screen
    public GameObject m_ChampionshipMainScreen;
    /// <summary>
    /// Replaced by the server value in EvaluateBackgroundLength; the scroll position divides by it.
    /// </summary>
    int m_MaxPlayerCount = 15;

    public GameObject m_CollectPrizeScreen;
    
    public GameObject m_PrizeTableScreen;
    public GameObject m_PrizeTableHighlightBar1;
    public GameObject m_PrizeTableHighlightBar2;
    public GameObject m_PrizeTableHighlightBar3;

    public GameObject m_ReincarnationScreen;

    public GameObject m_CollectExpScreen;
    
    public GameObject m_TimerReachedImage;
    /// <summary>
    /// Used only by the first timeRemaining assignment in EvaluateTimeLeft, which the next
    /// statement overwrites.
    /// </summary>
    double m_ChampionshipWaitTime = 3600;

    // championship layout
    public GameObject m_Group7;
    public GameObject m_Group10;
    public GameObject m_Group15;

    /// <summary>
    /// Needs at least as many rows as there are entries in the player data list;
    /// DisplayChampionshipDataUI indexes rows by entry position.
    /// </summary>
    public List<ChampionshipRanking_UI> m_RankUIList;
    public List<ChampionshipPlayerData> m_ChampPlayerDataList;
    public List<ChampionshipPlayerData> m_ChampPlayerDataSortedList;

    public ELevelName m_LevelName;
    public int m_CurrentScreenIndex;

    public Button m_FightButton;
    public TextMeshProUGUI m_TimerText;
    public TextMeshProUGUI m_ButtonTimerText;
    public TextMeshProUGUI m_PrizeTableCurrentRankText;
    public TextMeshProUGUI m_ExpPointAddText;

    /// <summary>
    /// 1-based position of the player; set from the sorted list in DisplayChampionshipDataUI and
    /// from the server in OnFinishPlayfabDataLoading.
    /// </summary>
    int m_PlayerRanking;
    int m_PlayerLeaderboardPosition;
    bool m_HasReachedTime;
    bool m_FinishLoading;
    bool m_ChampionshipTimerReached;
    bool m_InstantWin;
    /// <summary>
    /// Set by TimerReached and cleared by ResetChampionshipData; while set, the event handlers
    /// neither mark the round as ended again nor overwrite m_PlayerRanking.
    /// </summary>
    bool m_HasEvaluateTimerReach = false;

    // prize
    int m_PrizeCoinSet1 = 15000;
    int m_PrizeCoinSet2 = 7500;
    int m_PrizeCoinSet3 = 2500;
    int m_PrizeCoinSet4 = 1000;
    public TextMeshProUGUI m_PrizeCoin1_Text;
    public TextMeshProUGUI m_PrizeCoin2_Text;
    public TextMeshProUGUI m_PrizeCoin3_Text;
    public TextMeshProUGUI m_PrizeCoin4_Text;

    int m_PrizeGem1 = 25;
    int m_PrizeGem2 = 15;
    int m_PrizeGem3 = 5;
    int m_PrizeGem4 = 2;
    public TextMeshProUGUI m_PrizeGem1_Text;
    public TextMeshProUGUI m_PrizeGem2_Text;
    public TextMeshProUGUI m_PrizeGem3_Text;
    public TextMeshProUGUI m_PrizeGem4_Text;

    int m_PrizeHonor = 1500;
    int m_PrizeHonor2 = 750;
    public TextMeshProUGUI m_PrizeHonor_Text;
    public TextMeshProUGUI m_PrizeHonor2_Text;

    /// <summary>
    /// Coin prizes for the current tier, filled by EvaluatePrizeUI; CollectPrizes pays these
    /// values, so they hold whatever tier they were computed for.
    /// </summary>
    int m_PrizeCoin1;
    int m_PrizeCoin2;
    int m_PrizeCoin3;
    int m_PrizeCoin4;
    int m_EndChampionshipRank;

    // tier up
    public GameObject m_TierUpScreen;
    public GameObject m_RobotGrp;
    public Animator m_RobotAnimator;

    public GameObject m_NormalCrateGetImage;
    public GameObject m_SuperCrateGetImage;

    public TextMeshProUGUI m_ChampionshipRank_Text;
    public TextMeshProUGUI m_ChampionshipEndRank_Text;
    public TextMeshProUGUI m_ChampionshipInstantPromote_Text;
    public TextMeshProUGUI m_ChampionshipEndInfo_Text;
    public TextMeshProUGUI m_PrizeCoinGet_Text;
    public TextMeshProUGUI m_PrizeGemGet_Text;
    public TextMeshProUGUI m_PrizeHonorGet_Text;

    // championship slider
    bool m_IsSliderPressed;
    float m_LastPosX;
    float m_PosX;
    float m_LastPosY;
    float m_PosY;
    float m_LerpPosY;
    /// <summary>
    /// m_MaxPosY is set per layout by EvaluateBackgroundLength; drags are clamped between m_MinPosY
    /// and it.
    /// </summary>
    public float m_MinPosX = -2850;
    public float m_MaxPosX = -785;
    public float m_MinPosY = -2850;
    public float m_MaxPosY;

    // Tier up Tier display
    public StarUI m_TierDisplayStarUI;
    public TextMeshProUGUI m_TierNumberText;
    public StarUI m_NextTierDisplayStarUI;
    public TextMeshProUGUI m_NextTierNumberText;
    /// <summary>
    /// Starts with the collect-prize popup and the tier map hidden.
    /// </summary>
    void Awake()
    {
        m_CollectPrizeScreen.SetActive(false);
        m_TierMapGrp.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (!m_FinishLoading)
            return;

        // Eases the shown position toward the target m_PosY at a rate of 5 per second. The
        // position OnDrag writes directly is replaced here each frame, so scrolling follows the
        // finger with smoothing.
        m_LerpPosY = Mathf.Lerp(m_LerpPosY, m_PosY, Time.deltaTime * 5);

        m_SliderGrp.transform.localPosition = new Vector3(m_PosX, m_LerpPosY, 0);

        EvaluateTimeLeft();
    }

    void Init()
    {
        // Loading may already have finished before this event arrived, in which case
        // OnFinishPlayfabDataLoading's flag would otherwise never be seen.
        if (PlayFabLogin.m_FinishedAllDataLoading)
            m_FinishLoading = true;

        m_ScreenGroup.SetActive(false);
        m_TimerReachedImage.SetActive(false);
    }

    void DisplayChampionshipDataUI()
    {
        EvaluatePrizeUI();
        EvaluateBackgroundLength();

        m_FightButton.interactable = false;
        m_ChampPlayerDataList = PlayFabLogin.m_ChampionshipPlayerDataList;

        // get opponents count
        GameInstance.m_ChampionshipOpponentCount = m_ChampPlayerDataList.Count - 1;
        print("Champ opponent count " + GameInstance.m_ChampionshipOpponentCount);

        if (GameInstance.m_ChampionshipOpponentCount > 0)
            m_FightButton.interactable = true;

        // Both fields and PlayFabLogin.m_ChampionshipPlayerDataList now refer to one List object,
        // so the Sort below reorders that shared list in place, using the element type's own
        // comparison.
        m_ChampPlayerDataSortedList = m_ChampPlayerDataList;
        m_ChampPlayerDataSortedList.Sort();

        for (int i = 0; i < m_RankUIList.Count; i++)
        {
            m_RankUIList[i].gameObject.SetActive(false);
        }

        // The player's rank is the 1-based index of the entry flagged isPlayer in sorted order. If
        // no entry is flagged, the previous m_PlayerRanking stays.
        for (int i = 0; i < m_ChampPlayerDataSortedList.Count; i++)
        {
            m_RankUIList[i].gameObject.SetActive(true);
            m_RankUIList[i].UpdateChampionshipDataUI(m_ChampPlayerDataSortedList[i]);

            if (m_ChampPlayerDataSortedList[i].isPlayer)
                m_PlayerRanking = i + 1;
        }
    }

    void EvaluateBackgroundLength()
    {
        m_MaxPlayerCount = PlayFabLogin.m_ChampMaxPlayerCountPublic;

        // Layout and scroll limit follow the round's maximum size: 7 or fewer players use Group7
        // (limit 750), 8 to 10 use Group10 (1050), and more use Group15 (1700).
        if (m_MaxPlayerCount <= 7)
        {
            m_Group7.SetActive(true);
            m_Group10.SetActive(false);
            m_Group15.SetActive(false);

            m_MaxPosY = 750;
            return;
        }

        if (m_MaxPlayerCount <= 10)
        {
            m_Group7.SetActive(false);
            m_Group10.SetActive(true);
            m_Group15.SetActive(false);

            m_MaxPosY = 1050;
            return;
        }

        m_Group7.SetActive(false);
        m_Group10.SetActive(false);
        m_Group15.SetActive(true);

        m_MaxPosY = 1700;
    }

    void EvaluatePrizeUI()
    {
        int playerRank = CPlayerData.PlayerRank;

        // Coin prizes grow with tier. For tier 3: 15000 + 2*5000 = 25000, 7500 + 5000 = 12500,
        // 2500 + 2000 = 4500, and 1000 + 1000 = 2000. Gems and honor are fixed.
        m_PrizeCoin1 = m_PrizeCoinSet1 + ((playerRank - 1) * 5000);
        m_PrizeCoin2 = m_PrizeCoinSet2 + ((playerRank - 1) * 2500);
        m_PrizeCoin3 = m_PrizeCoinSet3 + ((playerRank - 1) * 1000);
        m_PrizeCoin4 = m_PrizeCoinSet4 + ((playerRank - 1) * 500);

        m_PrizeCoin1_Text.text = m_PrizeCoin1.ToString();
        m_PrizeCoin2_Text.text = m_PrizeCoin2.ToString();
        m_PrizeCoin3_Text.text = m_PrizeCoin3.ToString();
        m_PrizeCoin4_Text.text = m_PrizeCoin4.ToString();

        m_PrizeGem1_Text.text = m_PrizeGem1.ToString();
        m_PrizeGem2_Text.text = m_PrizeGem2.ToString();
        m_PrizeGem3_Text.text = m_PrizeGem3.ToString();
        m_PrizeGem4_Text.text = m_PrizeGem4.ToString();

        m_PrizeHonor_Text.text = m_PrizeHonor.ToString();
        m_PrizeHonor2_Text.text = m_PrizeHonor2.ToString();
    }

    public void OpenScreen(bool scrollToPlayerRank = true)
    {
        // With no core equipped, the no-core event is raised and the screen stays closed;
        // OpenLevelName applies the same check.
        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            CEventManager.QueueEvent(new CEventPlayer_NoCoreEquipped());
            print("Open no core screen");
            return;
        }

        print("OpenScreen");

        m_MainMenu.CloseScreen();
        CEventManager.QueueEvent(new CEventPlayer_OpenedScreen(EScreen.Championship));

        m_IsScreenOpen = true;
        SoundManager.PlayAudio("SFX_UIChime2", 1, 1);
        m_ScreenGroup.SetActive(true);

        m_ChampionshipMainScreen.SetActive(true);
        m_PrizeTableScreen.SetActive(false);

        // tier up - Current tier
        m_TierDisplayStarUI.SetStarUIAmount(CPlayerData.PlayerRank, Mathf.FloorToInt(CPlayerData.PlayerRank / 5));
        m_TierNumberText.text = CPlayerData.PlayerRank.ToString();

        int nextPlayerRank = CPlayerData.PlayerRank + 1;
        m_NextTierDisplayStarUI.SetStarUIAmount(nextPlayerRank, Mathf.FloorToInt(nextPlayerRank / 5));
        m_NextTierNumberText.text = nextPlayerRank.ToString();

        // Resets the scroll to 0. DisplayChampionshipDataUI then sets m_MaxPosY and
        // m_PlayerRanking, which the delayed scroll reads half a second later.
        EvaluateSliderStartPos();

        DisplayChampionshipDataUI();

        // A round that has ended goes straight to the result flow, and the leaderboard is not
        // scrolled.
        if (m_HasReachedTime)
        {
            TimerReached();
        }
        else
        {
            if(scrollToPlayerRank)
                StartCoroutine(DelayScrollToPlayerRank());
        }
    }

    public void CloseScreen()
    {
        m_IsScreenOpen = false;

        m_ScreenGroup.SetActive(false);
        m_TierUpScreen.SetActive(false);

        m_MainMenu.OpenScreen();
        // Moves the robot back to height 0 after OpenCollectPrizeScreen raised it to 0.4 for the
        // result screen.
        m_RobotGrp.transform.position = new Vector3(m_RobotGrp.transform.position.x, 0, m_RobotGrp.transform.position.z);
    }

    public void TimerReached()
    {
        print("TimerReached");
        m_HasEvaluateTimerReach = true;
        OpenCollectPrizeScreen();
    }

    void ResetChampionshipData()
    {
        m_TimerReachedImage.SetActive(false);
        // Clears the win-count loading flag and queues the reset event, then starts the new round
        // timer from zero.
        PlayFabLogin.m_FinishChampWinCountLoading = false;
        CEventManager.QueueEvent(new CEventPlayer_ResetChampiopnshipData());

        m_HasEvaluateTimerReach = false;

        PlayFabLogin.SetServerTimestamp();
        CPlayerData.ChampionshipTimePassed = 0;
        m_HasReachedTime = false;
        m_ChampionshipTimerReached = false;
        m_InstantWin = false;

        StartCoroutine(DelayGetLeaderboard());
    }

    IEnumerator DelayGetLeaderboard()
    {
        // Waits 2 seconds before clearing the cached player lists and requesting the leaderboard
        // around the player again.
        yield return new WaitForSeconds(2);

        // refresh the list,
        CPlayerData.m_ChampionshipPlayersListLocalCache.Clear();
        CPlayerData.m_ChampPlayfabDataListCache.Clear();

        CSingleton<PlayFabLogin>.Instance.GetChampionshipEloLeaderboardAroundPlayer();
    }

    void OpenCollectPrizeScreen()
    {
        int endChampionshipRank = m_PlayerRanking;

        // An instant win counts as first place whatever the leaderboard says.
        if (m_InstantWin)
            endChampionshipRank = 1;

        int playerWinCount = 0;

        for (int i = 0; i < PlayFabLogin.m_ChampionshipPlayerDataList.Count; i++)
        {
            if (PlayFabLogin.m_ChampionshipPlayerDataList[i].isPlayer)
            {
                playerWinCount = PlayFabLogin.m_ChampionshipPlayerDataList[i].winCount;
                break;
            }
        }

        print(playerWinCount);
        // A result screen is shown only for ranks up to 15 with at least one win. Otherwise the
        // round resets with no prize and no result screen. A rank below 1 passes this check but
        // matches no branch below, so the crate images and prize texts keep their earlier values.
        if (endChampionshipRank <= 15 && playerWinCount > 0)
        {
            // Recomputes the prize amounts for the current tier, before any promotion, so the
            // amounts shown here match what CollectPrizes pays.
            EvaluatePrizeUI();

            m_TierUpScreen.SetActive(true);
            m_ScreenGroup.SetActive(false);

            m_MainMenu.CloseScreen();
            m_RobotGrp.transform.position = new Vector3(m_RobotGrp.transform.position.x, 0.4f, m_RobotGrp.transform.position.z);

            m_ChampionshipRank_Text.gameObject.SetActive(true);
            m_ChampionshipEndRank_Text.gameObject.SetActive(true);
            m_ChampionshipInstantPromote_Text.gameObject.SetActive(false);
            m_ChampionshipEndRank_Text.text = endChampionshipRank.ToString();

            if (m_InstantWin)
            {
                m_ChampionshipRank_Text.gameObject.SetActive(false);
                m_ChampionshipEndRank_Text.gameObject.SetActive(false);
                m_ChampionshipInstantPromote_Text.gameObject.SetActive(true);
            }

            // This default message stays only for ranks 4 to 15; ranks 1 to 3 replace it with the
            // promotion message.
            m_ChampionshipEndInfo_Text.text = "You didn't get promoted this time";

            if (endChampionshipRank == 1)
            {
                m_ChampionshipEndInfo_Text.text = "You are promoted to Tier " + (CPlayerData.PlayerRank + 1).ToString();
                m_NormalCrateGetImage.SetActive(false);
                m_SuperCrateGetImage.SetActive(true);

                m_PrizeCoinGet_Text.text = m_PrizeCoin1.ToString();
                m_PrizeGemGet_Text.text = m_PrizeGem1.ToString();
                m_PrizeHonorGet_Text.text = m_PrizeHonor.ToString();
            }
            else if (endChampionshipRank == 2 || endChampionshipRank == 3)
            {
                // Ranks 2 and 3 are promoted like rank 1 and also get the super crate, but with
                // the second prize set and the lower honor value.
                m_ChampionshipEndInfo_Text.text = "You are promoted to Tier " + (CPlayerData.PlayerRank + 1).ToString();

                m_NormalCrateGetImage.SetActive(false);
                m_SuperCrateGetImage.SetActive(true);

                m_PrizeCoinGet_Text.text = m_PrizeCoin2.ToString();
                m_PrizeGemGet_Text.text = m_PrizeGem2.ToString();
                m_PrizeHonorGet_Text.text = m_PrizeHonor2.ToString();
            }
            else if (endChampionshipRank >= 4 && endChampionshipRank <= 10)
            {
                m_NormalCrateGetImage.SetActive(true);
                m_SuperCrateGetImage.SetActive(false);

                m_PrizeCoinGet_Text.text = m_PrizeCoin3.ToString();
                m_PrizeGemGet_Text.text = m_PrizeGem3.ToString();
                // Ranks 4 to 15 earn no honor and get the normal crate.
                m_PrizeHonorGet_Text.text = "0";
            }
            else if (endChampionshipRank >= 11 && endChampionshipRank <= 15)
            {
                m_NormalCrateGetImage.SetActive(true);
                m_SuperCrateGetImage.SetActive(false);

                m_PrizeCoinGet_Text.text = m_PrizeCoin4.ToString();
                m_PrizeGemGet_Text.text = m_PrizeGem4.ToString();
                m_PrizeHonorGet_Text.text = "0";
            }
        }
        else
        {
            ResetChampionshipData();
        }
    }

    public void ChampionshipEndNextButton()
    {
        // An instant win counts as first place here too, as for the prizes.
        if(m_PlayerRanking <= 3 || m_InstantWin)
        {
            m_TierUpScreen.SetActive(false);
            OpenTierMapButton();

            // animate tier up
            m_TierMapGrp.PlayTierUpSequence();
        }
        else
        {
            CollectPrizes();
        }
    }

    public void CollectExp()
    {
        CloseScreen();
        m_CollectExpScreen.SetActive(false);

        // Uses the rank stored by CollectPrizes, so it only gives the right amount after
        // CollectPrizes has run for this round.
        CPlayerData.AddChampionshipWinExp(m_EndChampionshipRank);
    }

    public void CollectPrizes()
    {
        CloseScreen();
        // Closes the main screen first; each prize branch below hands its coins and gems to the
        // crate manager.
        m_CollectPrizeScreen.SetActive(false);

        int endChampionshipRank = m_PlayerRanking;

        if (m_InstantWin)
            endChampionshipRank = 1;

        m_EndChampionshipRank = endChampionshipRank;
        // Shows the Fame amount for this rank now; CollectExp adds it later using the same stored
        // rank.
        m_ExpPointAddText.text = "+" + CPlayerData.GetChampionshipWinExp(m_EndChampionshipRank) + " Fame";

        print("Get championship reward based on rank : " + endChampionshipRank);

        if (endChampionshipRank == 1)
        {
            // Ranks 1 to 3 go up one tier. The coin amounts passed come from the earlier
            // EvaluatePrizeUI run, so they still use the tier before promotion.
            CPlayerData.AddPlayerRank();
            m_CrateManager.GetCrateContent(ECrateType.Super, m_PrizeCoin1, m_PrizeGem1);
        }
        else if (endChampionshipRank == 2 || endChampionshipRank == 3)
        {
            CPlayerData.AddPlayerRank();
            m_CrateManager.GetCrateContent(ECrateType.Super, m_PrizeCoin2, m_PrizeGem2);
        }
        else if (endChampionshipRank >= 4 && endChampionshipRank <= 10)
        {
            m_CrateManager.GetCrateContent(ECrateType.Normal, m_PrizeCoin3, m_PrizeGem3);
        }
        else if (endChampionshipRank >= 11 && endChampionshipRank <= 15)
        {
            m_CrateManager.GetCrateContent(ECrateType.Normal, m_PrizeCoin4, m_PrizeGem4);
        }

        // Runs for every rank, including ranks above 15 that receive nothing.
        ResetChampionshipData();
    }
    
    void EvaluateTimeLeft()
    {
        // Once the end is reached, the flag holds until ResetChampionshipData clears it, and the
        // countdown text is no longer updated.
        if (m_HasReachedTime)
        {
            m_TimerReachedImage.SetActive(true);
            return;
        }

        float timeRemaining = (float)(m_ChampionshipWaitTime - CPlayerData.ChampionshipTimePassed);

        int timeInSeconds = System.DateTime.UtcNow.Hour * 3600 + System.DateTime.UtcNow.Minute * 60 + System.DateTime.UtcNow.Second;

        // Counts down to the next midnight UTC. At 23:59:30, timeInSeconds is 86370, so 86400 -
        // 86370 = 30 seconds remain. At exactly 00:00:00 the result is 86400, which displays as 1d
        // 0h 00m 00s.
        timeRemaining = 86400 - (timeInSeconds % 86400); 

        // Fires when one second or less remains, which is the second starting at 23:59:59 UTC.
        if (timeRemaining - 1 <= 0)
        {
            timeRemaining = 0;
            m_HasReachedTime = true;

            m_TimerText.text = "0d 0h 0m 0s";
            m_ButtonTimerText.text = "0d 0h 0m 0s";

            m_TimerReachedImage.SetActive(true);
        }
        else
        {
            int days = (int)(timeRemaining / 86400);
            // Hours are not zero-padded; minutes and seconds are. For example, 3725 seconds gives
            // 0d 1h 02m 05s.
            int hours = (int)(timeRemaining / 3600) % 24;
            int minutes = (int)(timeRemaining / 60) % 60;
            float seconds = (int)(timeRemaining % 60);

            string daysString = days.ToString();
            string hoursString = hours.ToString();

            string minutesString;
            if (minutes > 9)
                minutesString = minutes.ToString();
            else
                minutesString = "0" + minutes.ToString();

            string secondsString;
            if (seconds > 9)
                secondsString = seconds.ToString();
            else
                secondsString = "0" + seconds.ToString();

            m_TimerText.text = daysString + "d " + hoursString + "h " + minutesString + "m " + secondsString + "s";
            // The button label leaves out the days.
            m_ButtonTimerText.text = hoursString + "h " + minutesString + "m " + secondsString + "s";
        }
    }

    public void OpenTierMapButton()
    {
        m_TierMapGrp.OpenScreen();
        m_ChampionshipMainScreen.SetActive(false);
    }

    public void CloseTierMapButton()
    {
        m_TierMapGrp.CloseScreen();
        m_ChampionshipMainScreen.SetActive(true);
    }

    public void OnPressReincarnationScreenButton()
    {
        m_ReincarnationScreen.SetActive(true);
    }

    public void OnPressCloseReincarnationScreenButton()
    {
        m_ReincarnationScreen.SetActive(false);
    }

    public void OnPressConfirmReincarnationButton()
    {
        m_ReincarnationScreen.SetActive(false);
        // Increases the mastery level stored on the server, resets the local mastery data, and
        // returns to the Start scene.
        PlayFabLogin.AddUserReadOnlyMasteryLevel();
        CPlayerData.ResetDataMastery();
        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(ELevelName.Start));
    }

    public void OpenLevelName()
    {
        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            CEventManager.QueueEvent(new CEventPlayer_NoCoreEquipped());
            print("Open no core screen");
            return;
        }

        // Selects opponent 0 before changing to the configured level, and stores the screen index
        // so the menu can return to it.
        PlayFabLogin.SetChampionshipFightOpponent(0);

        SoundManager.PlayAudio("SFX_UIChime", 1, 1);
        CPlayerData.CurrentScreenIndex = m_CurrentScreenIndex;
        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(m_LevelName));
    }

    void EvaluateSliderStartPos()
    {
        m_LerpPosY = 0;
        m_PosX = 0;
        m_PosY = 0;
        UpdateSliderGroupPosition();
    }

    IEnumerator DelayScrollToPlayerRank()
    {
        yield return new WaitForSeconds(0.5f);

        // Scrolls in proportion to the player's position. For rank 5 of 10 with the Group10 limit,
        // the target is 1050 * 0.5 = 525, and Update eases toward it. m_LastPosY is also set, and
        // OnBeginDrag replaces it when a drag starts.
        float percentage = ((float)m_PlayerRanking / (float)m_MaxPlayerCount);
        m_LastPosY = m_MaxPosY * percentage;
        m_PosY = m_MaxPosY * percentage;
    }

    public void OnBeginDrag()
    {
        m_LastPosX = Input.mousePosition.x;
        m_LastPosY = Input.mousePosition.y;
    }

    public void OnDrag()
    {
        // Vertical pointer movement is scaled by 2.5 and kept within the layout's bounds;
        // horizontal movement is ignored.
        m_PosY = m_PosY + (Input.mousePosition.y - m_LastPosY) * 2.5f;

        m_PosY = Mathf.Clamp(m_PosY, m_MinPosY, m_MaxPosY);

        UpdateSliderGroupPosition();

        m_LastPosY = Input.mousePosition.y;
    }

    void UpdateSliderGroupPosition()
    {
        m_SliderGrp.transform.localPosition = new Vector3(m_PosX, m_PosY, 0);
    }

    void OnEnable()
    {
        // Subscribes only in play mode or on mobile. OnDisable uses the same condition, so every
        // subscription added here is removed there.
        if (Application.isPlaying == true || Application.isMobilePlatform == true)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.AddListener<CEventPlayer_ChampionshipTimeReachedNextRound>(CPlayer_OnChampionshipTimeReachedNextRound);
            CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(OnFinishPlayfabDataLoading);
            CEventManager.AddListener<CEventPlayer_RefreshChampionshipUI>(OnRefreshChampionshipUI);
            CEventManager.AddListener<CEventPlayer_ChampionshipInstantWin>(OnChampionshipInstantWin);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying == true || Application.isMobilePlatform == true)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.RemoveListener<CEventPlayer_ChampionshipTimeReachedNextRound>(CPlayer_OnChampionshipTimeReachedNextRound);
            CEventManager.RemoveListener<CFabEvent_FinishPlayfabDataLoading>(OnFinishPlayfabDataLoading);
            CEventManager.RemoveListener<CEventPlayer_RefreshChampionshipUI>(OnRefreshChampionshipUI);
            CEventManager.RemoveListener<CEventPlayer_ChampionshipInstantWin>(OnChampionshipInstantWin);
        }
    }

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }

    void CPlayer_OnChampionshipTimeReachedNextRound(CEventPlayer_ChampionshipTimeReachedNextRound evt)
    {
        print("CPlayer_OnChampionshipTimeReachedNextRound");
        m_ChampionshipTimerReached = true;

        // If data is still loading, only m_ChampionshipTimerReached is recorded, and
        // OnFinishPlayfabDataLoading turns it into m_HasReachedTime later.
        if (!m_HasEvaluateTimerReach && m_FinishLoading)
            m_HasReachedTime = true;
    }

    void OnChampionshipInstantWin(CEventPlayer_ChampionshipInstantWin evt)
    {
        print("OnChampionshipInstantWin");
        m_ChampionshipTimerReached = true;
        m_InstantWin = true;

        if (!m_HasEvaluateTimerReach && m_FinishLoading)
            m_HasReachedTime = true;

        // Opens at once. If the round end was applied above, OpenScreen moves straight to the
        // result as first place.
        OpenScreen();
    }

    void OnFinishPlayfabDataLoading(CFabEvent_FinishPlayfabDataLoading evt)
    {
        m_FinishLoading = true;

        if (m_HasEvaluateTimerReach)
            return;

        // Adds one to match the 1-based positions that DisplayChampionshipDataUI assigns (i + 1).
        m_PlayerRanking = PlayFabLogin.m_ChampPlayerRanking + 1;

        if (m_ChampionshipTimerReached)
            m_HasReachedTime = true;
    }

    void OnRefreshChampionshipUI(CEventPlayer_RefreshChampionshipUI evt)
    {
        DisplayChampionshipDataUI();
    }
}
