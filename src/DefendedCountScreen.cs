/*
 * Shows how many defenses were won, turns that count into a coin reward and pays it out when the
 * player collects. An open-screen event supplies the count and calls OpenScreen, which fills both
 * texts and clears the count; CollectReward later queues the coin event from the stored reward and
 * hides the screen.
 */
using UnityEngine;
using TMPro;

public class DefendedCountScreen : MonoBehaviour
{
    [SerializeField] public GameObject m_ScreenGroup;
    [SerializeField] public TextMeshProUGUI m_WinCountText;
    [SerializeField] public TextMeshProUGUI m_CoinRewardText;

    private int m_WinCount = 0;
    private int m_CoinReward = 0;

    #region Init
    /// <summary>
    /// Init any values for this page
    /// </summary>
    private void Init()
    {
        
    }
    #endregion

    #region Main
    public void OpenScreen()
    {
        m_ScreenGroup.SetActive(true);

        m_WinCountText.text = m_WinCount.ToString();
        // The count is passed negated, so PlayFabLogin receives -3 when 3 wins are shown.
        PlayFabLogin.PF_AddUserDefendQuickFightCount(PlayFabLogin.m_PlayerPlayFabID, -m_WinCount);

        // Gain coin
        m_CoinReward = m_WinCount * 100;
        m_CoinRewardText.text = "+" + m_CoinReward.ToString();

        // Clear win count
        m_WinCount = 0;
    }
    public void CloseScreen()
    {
        m_ScreenGroup.SetActive(false);
    }

    public void CollectReward()
    {
        // A zero reward queues no coin event, but the screen still closes.
        if (m_CoinReward > 0)
        {
            CEventManager.QueueEvent(new CEventPlayer_AddCoin(m_CoinReward));
        }
        CloseScreen();
    }
    #endregion
    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.AddListener<CEventUI_OpenDefendedCountScreen>(CPlayer_OnOpenDefendedCountScreen);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.RemoveListener<CEventUI_OpenDefendedCountScreen>(CPlayer_OnOpenDefendedCountScreen);
        }
    }

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }

    private void CPlayer_OnOpenDefendedCountScreen(CEventUI_OpenDefendedCountScreen evt)
    {
        // The count must be stored before OpenScreen, which reads it and then zeroes it.
        m_WinCount = evt.m_DefendCount;
        OpenScreen();
    }
        #endregion
}
