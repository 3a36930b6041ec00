/*
 * Runs the win screen and its three-win counter. After game data loads, and again in the delayed
 * win display, the three counter images are grayed and then lit white one per quick-fight win, up
 * to three. OnWin waits 4 s and shows the screen only if CPlayerData.CurrentScreenIndex, which
 * Tournament_UI.GoToFightScene writes, is 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WinScreenUI : MonoBehaviour
{
    public GameObject m_ScreenGroup;

    public Image m_WinCounterImage01;
    public Image m_WinCounterImage02;
    public Image m_WinCounterImage03;

    void Init()
    {
        EvaluateCrateBoxWinCounterDisplay();
    }

    public void OpenScreen()
    {
        m_ScreenGroup.SetActive(true);     
    }

    public void CloseScreen()
    {
        m_ScreenGroup.SetActive(false);
    }

    public void EvaluateCrateBoxWinCounterDisplay()
    {
        // Reset to gray first so that a lower count dims images lit earlier; 2 wins lights the
        // first two and leaves the third gray.
        m_WinCounterImage01.color = Color.gray;
        m_WinCounterImage02.color = Color.gray;
        m_WinCounterImage03.color = Color.gray;

        if (CPlayerData.QuickFightWinAmount >= 1)
        {
            m_WinCounterImage01.color = Color.white;
        }

        if (CPlayerData.QuickFightWinAmount >= 2)
        {
            m_WinCounterImage02.color = Color.white;
        }

        if (CPlayerData.QuickFightWinAmount >= 3)
        {
            m_WinCounterImage03.color = Color.white;
        }
    }

    public void OnWin()
    {
        // Runs on this MonoBehaviour, so the delayed display is dropped if the object is
        // deactivated before the 4 s pass.
        StartCoroutine(DelayCrateBoxWinDisplay());
    }

    void OnEnable()
    {
        // Skipped only when not playing and not on a mobile platform, the same test OnDisable
        // uses, so adds and removes stay paired.
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
    }

    void OnDisable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
    }

    void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }

    IEnumerator DelayCrateBoxWinDisplay()
    {
        yield return new WaitForSeconds(4.0f);

        // The screen opens only for screen index 2; any other value leaves it closed.
        if (CPlayerData.CurrentScreenIndex == 2)
        {
            m_ScreenGroup.SetActive(true);

            EvaluateCrateBoxWinCounterDisplay();
        }
    }
}
