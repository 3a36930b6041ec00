/*
 * Shows the end-of-championship win-streak tally and counts it into the total win count before
 * handing control back to the game mode. OpenScreen stores the three counts and shows the panel
 * after 0.5 seconds, or after 3 seconds when not skipping. CloseScreen only sets a flag. Update
 * then moves one point at a time, every 0.05 seconds, first from the streak and then from the
 * bonus, into the total. When both reach zero, the panel waits a further second and calls
 * CGameMode's close handler. For example, streak 3, bonus 2 and total 10 take five ticks, about
 * 0.25 seconds, to reach 15.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class ChampionshipWinStreakScreenUI : MonoBehaviour
{
    public GameObject m_ScreenGroup;

    public TextMeshProUGUI m_WinStreakBonusText;
    public TextMeshProUGUI m_WinStreakText;
    public TextMeshProUGUI m_WinCountText;

    int m_WinStreakBonus;
    int m_ChampionshipWinStreak;
    int m_CurrentTotalwinCount;

    bool m_IsClosingScreen;
    bool m_FinishAddWinStreak;
    bool m_FinishAddBonus;

    float m_Timer;

    void Init()
    {

    }

    public void OpenScreen(int winStreakBonus, int championshipWinStreak, int currentTotalwinCount, bool skipInstantly)
    {
        m_WinStreakBonus = winStreakBonus;
        m_ChampionshipWinStreak = championshipWinStreak;
        m_CurrentTotalwinCount = currentTotalwinCount;
        // Clearing both progress flags lets a new tally run after an earlier one has finished.
        m_FinishAddWinStreak = false;
        m_FinishAddBonus = false;

        if (skipInstantly)
        {
            StartCoroutine(DelayOpenScreen(0.5f));
        }
        else
        {
            StartCoroutine(DelayOpenScreen(3f));
        }
    }

    IEnumerator DelayOpenScreen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_ScreenGroup.SetActive(true);
        m_IsClosingScreen = false;

        UpdateAllText();
    }

    public void CloseScreen()
    {
        // Repeated presses while a tally is running are ignored.
        if (m_IsClosingScreen == true)
            return;

        m_IsClosingScreen = true;
    }

    IEnumerator DelayCloseScreen()
    {
        yield return new WaitForSeconds(1f);

        CSingleton<CGameMode>.Instance.OnPressChampionshipEndWinStreakScreenCloseButton();
    }

    void Update()
    {
        if (m_IsClosingScreen == true && m_FinishAddBonus == false)
        {
            // A streak of zero or below counts as already done, so only the bonus is tallied.
            if (m_ChampionshipWinStreak <= 0)
                m_FinishAddWinStreak = true;

            if (m_FinishAddWinStreak == true && m_WinStreakBonus <= 0)
            {
                m_FinishAddBonus = true;
                // The panel itself is not hidden here; closing is left to the game-mode handler
                // that runs after the 1-second delay.
                StartCoroutine(DelayCloseScreen());
                // Clearing this with m_FinishAddBonus set stops the update loop; both flags stay
                // until the next OpenScreen, so a second close does nothing.
                m_IsClosingScreen = false;
                return;
            }

            m_Timer += Time.deltaTime;

            // The timer builds up across frames and is reset after each point, so the rate is
            // about one point per 0.05 seconds whatever the frame rate.
            if (m_Timer >= 0.05f)
            {
                if (m_FinishAddWinStreak == false)
                {
                    m_ChampionshipWinStreak--;
                    m_CurrentTotalwinCount++;
                    m_Timer = 0;
                    UpdateAllText();
                }
                else if (m_FinishAddWinStreak == true)
                {
                    m_WinStreakBonus--;
                    m_CurrentTotalwinCount++;
                    m_Timer = 0;
                    UpdateAllText();
                }
            }
        }
    }

    void UpdateAllText()
    {
        m_WinStreakBonusText.text = m_WinStreakBonus.ToString();
        m_WinStreakText.text = m_ChampionshipWinStreak.ToString();
        m_WinCountText.text = m_CurrentTotalwinCount.ToString();
    }

    void OnEnable()
    {
        if (Application.isPlaying == true || Application.isMobilePlatform == true)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying == true || Application.isMobilePlatform == true)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
        }
    }

    void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }
}
