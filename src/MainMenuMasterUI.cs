/*
 * Runs the main menu. It gates the tag-team and championship buttons on loading flags, shows the
 * player rank as stars and a number, and animates the experience bar. The bar shows
 * CPlayerData.m_OldExpAmount, which Update moves one step per frame toward CPlayerData.ExpAmount.
 * A level up resets the bar and carries the surplus into ExpAmount. Events from data loading, rank
 * changes and championship resets call back into the same display methods.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MainMenuMasterUI : MonoBehaviour
{
    [SerializeField] public GameObject m_ScreenGroup;
    [SerializeField] public Button m_TagTeamButton;
    [SerializeField] public Button m_ChampionshipButton;
    [SerializeField] public StarUI m_TierDisplayStarUI;
    [SerializeField] public TextMeshProUGUI m_TierNumberText;
    [SerializeField] public Image m_ExpBarImage;
    [SerializeField] public TextMeshProUGUI m_ExpAmountText;

    #region Init
    /// <summary>
    /// Both buttons start disabled until loading events or flags turn them on.
    /// </summary>
    private void Awake()
    {
        m_TagTeamButton.interactable = false;
        m_ChampionshipButton.interactable = false;
    }
    
    private void Init()
    {
        // The championship button is forced off first. The check below can then turn it on only
        // once all data has loaded and m_FinishChampWinCountLoading is true.
        m_ChampionshipButton.interactable = false;
        if (PlayFabLogin.m_FinishedAllDataLoading)
        {
            m_TagTeamButton.interactable = true;

            // After every data loaded, championship window win count button will not interactive
            if (!m_ChampionshipButton.interactable && PlayFabLogin.m_FinishChampWinCountLoading)
            {
                m_ChampionshipButton.interactable = true;
            }
        }

        // Update tier display
        UpdateRankTierDisplay();

        // Update Exp bar
        UpdateExpBarDisplay(true);
    }
    #endregion

    #region Main
    void Update()
    {
        // After every data loaded, championship window win count button is still not interactive
        if (!m_ChampionshipButton.interactable && PlayFabLogin.m_FinishChampWinCountLoading)
        {
            m_ChampionshipButton.interactable = true;
        }

        UpdateExpBarDisplay();
    }

    public void AddExp()
    {
        CPlayerData.AddExp(23);
    }

    public void ResetExp()
    {
    }

    private void UpdateExpBarDisplay(bool forceUpdate = false)
    {
        // Exp check
        int totalExpGained = CPlayerData.ExpAmount - CPlayerData.m_OldExpAmount;

        // Do not animate on exp decrease
        if (totalExpGained < 0)
        {
            // A drop snaps the displayed amount down at once, with no animation.
            CPlayerData.m_OldExpAmount = CPlayerData.ExpAmount;
        }

        // Exp increased
        if (totalExpGained > 0 || forceUpdate == true)
        {
            if (totalExpGained > 0)
            {
                // The division is integer: 120 gained gives a step of 1 + 2 = 3 per frame, and 30
                // gained gives 1. The step never exceeds the gap, so the bar lands exactly on
                // ExpAmount.
                int expIncreaseRate = 1 + Mathf.CeilToInt(totalExpGained / 50);
                CPlayerData.m_OldExpAmount += expIncreaseRate;
            }

            // Update display
            float percentage = (float)CPlayerData.m_OldExpAmount / CPlayerData.GetExpRequiredToLevelUp(CPlayerData.PlayerRank);
            m_ExpBarImage.fillAmount = percentage;
            m_ExpAmountText.text = CPlayerData.m_OldExpAmount.ToString() + " / " + CPlayerData.GetExpRequiredToLevelUp(CPlayerData.PlayerRank).ToString();

            // Level up check
            if (CPlayerData.m_OldExpAmount >= CPlayerData.GetExpRequiredToLevelUp(CPlayerData.PlayerRank))
            {
                // Reset to new level's exp, carry over exp and level up
                print("Level up");

                // Reset exp count and level up
                int carryOverExpAmount = CPlayerData.ExpAmount - CPlayerData.GetExpRequiredToLevelUp(CPlayerData.PlayerRank);

                CPlayerData.m_OldExpAmount = 0;
                UpdateRankTierDisplay();

                // Set carry over
                if (carryOverExpAmount >= 0)
                {
                    CPlayerData.ExpAmount = carryOverExpAmount;
                    print(carryOverExpAmount + "pass to next");
                }
                // The forced call redraws the reset bar in the same frame instead of waiting for
                // the next Update.
                UpdateExpBarDisplay(true);
            }
        }
    }
        #endregion

    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
            CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(Playfab_OnFinishPlayfabDataLoading);
            CEventManager.AddListener<CEventPlayer_PlayerRankUpTier>(CPlayer_OnPlayerRankUpTier);
            CEventManager.AddListener<CEventPlayer_TierMoreThanServer>(CPlayer_OnTierMoreThanServer);
            CEventManager.AddListener<CEventPlayer_ResetChampiopnshipData>(CPlayer_OnResetChampiopnshipData);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
            CEventManager.RemoveListener<CFabEvent_FinishPlayfabDataLoading>(Playfab_OnFinishPlayfabDataLoading);
            CEventManager.RemoveListener<CEventPlayer_PlayerRankUpTier>(CPlayer_OnPlayerRankUpTier);
            CEventManager.RemoveListener<CEventPlayer_TierMoreThanServer>(CPlayer_OnTierMoreThanServer);
            CEventManager.RemoveListener<CEventPlayer_ResetChampiopnshipData>(CPlayer_OnResetChampiopnshipData);
        }
    }

    private void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }

    private void Playfab_OnFinishPlayfabDataLoading(CFabEvent_FinishPlayfabDataLoading evt)
    {
        m_TagTeamButton.interactable = true;
    }

    public void OpenScreen()
    {
        m_ScreenGroup.SetActive(true);
        SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
    }

    public void CloseScreen()
    {
        m_ScreenGroup.SetActive(false);
    }

    /// <summary>
    /// Updates UI
    /// </summary>
    private void UpdateRankTierDisplay()
    {
        // The second argument is the rank divided by five and rounded down, so rank 12 gives 2.
        m_TierDisplayStarUI.SetStarUIAmount(CPlayerData.PlayerRank, Mathf.FloorToInt(CPlayerData.PlayerRank / 5));
        m_TierNumberText.text = CPlayerData.PlayerRank.ToString();
    }

    private void CPlayer_OnPlayerRankUpTier(CEventPlayer_PlayerRankUpTier evt)
    {

        UpdateRankTierDisplay();
    }

    private void CPlayer_OnTierMoreThanServer(CEventPlayer_TierMoreThanServer evt)
    {
        // Both values are zeroed together, so the forced redraw sees no gain and draws an empty
        // bar.
        CPlayerData.m_OldExpAmount = 0;
        CPlayerData.ExpAmount = 0;
        UpdateRankTierDisplay();
        UpdateExpBarDisplay(true);
    }

    private void CPlayer_OnResetChampiopnshipData(CEventPlayer_ResetChampiopnshipData evt)
    {
        m_ChampionshipButton.interactable = false;
    }
    #endregion
}
