/*
 * Holds the player's profile and progress as static state: names, machines, equipped parts per
 * slot, stats, coins, gems, streaks, timers and championship caches. Most property setters store
 * the value and then queue a CEventPlayer_UpdateText through CEventManager so display text
 * refreshes, while experience, rank and tag team wins change without an event. Coins and gems have
 * read-only properties and change through event handlers on the singleton instance, which
 * subscribes in Awake and OnEnable and unsubscribes in OnDisable, so those events only take effect
 * while an instance is listening. ResetData, CreateDefaultData and ResetDataMastery rewrite this
 * shared state back to starting values; the mastery reset keeps names, gems, experience, tutorial
 * progress and crate timers.
 */
using System.Collections.Generic;
using UnityEngine;

#region Start

/// <summary>
/// Every data member is static, so all scenes read the same values; the instance exists for its
/// Unity callbacks and the currency event handlers, which are instance methods.
/// </summary>
public class CPlayerData : CSingleton<CPlayerData>
{
    //Machines saved
    public static MachineStruct m_Machine1;
    public static MachineStruct m_Machine2;
    public static MachineStruct m_Machine3;
    public static int m_CurrentSelectedMachineIndex;

    //information to save
    //coin, rank, name, robotname, all the parts, isFinishedTutorial, WinStreak, Tourney Streak, AtkPower, Hp, Energy, ExpAmount, rank, JoinedGroupId, Level --- in CPlayerData 
    //level

    private static string m_PlayerName;
    private static string m_RobotName;

    //list of part data, that player has collected
    private static BasePartDataStruct m_LWeapon;
    private static BasePartDataStruct m_RWeapon;
    private static BasePartDataStruct m_LShoulderWeapon;
    private static BasePartDataStruct m_RShoulderWeapon;
    private static BasePartDataStruct m_Chip;
    private static BasePartDataStruct m_Chip2;
    private static BasePartDataStruct m_Chip3;
    /// <summary>
    /// Exposed read-only; inside the class it changes through SetQuickFightWinAmount, WinQuickFight
    /// and the two resets.
    /// </summary>
    private static int m_QuickFightWinAmount;

    //Tag Team
    public static TagTeamData m_TagTeamData;

    // Championship
    public static ChampionshipPlayerData m_ChampionshipPlayerData;

    // Selected Highlight Index
    public static int m_SelectedLightIndex = 0;

    //Tag Team Name
    private static string m_TagTeamName = "";
    /// <summary>
    /// Zeroed by CreateDefaultData but left unchanged by ResetDataMastery.
    /// </summary>
    public static int m_OldExpAmount = 0;


    public static bool m_EnableInventoryAutoSort;
    public static bool m_HasActivatedCrateTimer;

    public static bool m_IsCrateSlotFull;

    public static int m_ActivatedCrateIndex;

    public static int m_CrateWatchAdAmount;

    //sound fix
    public static float m_MusicVolumeDecrease;
    public static float m_SoundVolumeDecrease;

    //cursor display
    public static bool m_IsCursorOff = false;

    //menu info
    public static string m_TagGroupID;

    protected CPlayerData()
    {
    }

    //reward data
    private static List<bool> m_TournamentRewardClaimed = new List<bool>(new bool[100]);
    public static List<bool> TournamentRewardClaimed
    {
        // Returns the live list, so a caller that edits it changes the shared state directly.
        get { return m_TournamentRewardClaimed; }
        set { m_TournamentRewardClaimed = value; }
    }

    //customization
    private static int m_SelectedHandIndex = 0;
    public static int SelectedHandIndex
    {
        get { return m_SelectedHandIndex; }
        set { m_SelectedHandIndex = value; }
    }

    private static int m_CurrentScreenIndex = 0;
    public static int CurrentScreenIndex
    {
        get { return m_CurrentScreenIndex; }
        set { m_CurrentScreenIndex = value; }
    }

    #region Get/Set values/text
    //All local names and values here
    public static string PlayerName
    {
        get { return m_PlayerName; }
        set
        {
            m_PlayerName = value;

            // Only the empty string is replaced with the placeholder; null is stored as given. The
            // text event is queued on every assignment, even when the value is unchanged.
            if (m_PlayerName == "")
            {
                m_PlayerName = "PlayerName";
            }

            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.PlayerName, m_PlayerName));
        }
    }
    public static string RobotName
    {
        get { return m_RobotName; }
        set
        {
            m_RobotName = value;
            // Same rule as PlayerName with its own placeholder: only the empty string is replaced.
            if (m_RobotName == "")
            {
                m_RobotName = "Insert Name";
            }

            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.PlayerRobotName, m_RobotName));
        }
    }
    /// <summary>
    /// These four are plain auto-properties, so unlike the slots below, assigning them queues no
    /// text event.
    /// </summary>
    public static BasePartDataStruct Core { get; set; }
    public static BasePartDataStruct Head { get; set; }
    public static BasePartDataStruct Arm { get; set; }
    public static BasePartDataStruct Leg { get; set; }
    public static BasePartDataStruct LWeapon
    {
        get { return m_LWeapon; }
        set
        {
            m_LWeapon = value;
            // GetName runs on the part just stored; a name of "0" or "Bare Fist" is shown as the
            // "Drag here" prompt instead of the part name.
            string tempName = m_LWeapon.GetName();
            if (tempName == "0" || tempName == "Bare Fist")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.LHandWeapon, tempName));
        }
    }
    public static BasePartDataStruct RWeapon
    {
        get { return m_RWeapon; }
        set
        {
            m_RWeapon = value;
            // Reads back through the getter, which returns the field set on the line above, so
            // this behaves like the LWeapon setter.
            string tempName = RWeapon.GetName();
            if (tempName == "0" || tempName == "Bare Fist")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.RHandWeapon, tempName));
        }
    }
    public static BasePartDataStruct LShoulderWeapon
    {
        get { return m_LShoulderWeapon; }
        set
        {
            m_LShoulderWeapon = value;
            string tempName = LShoulderWeapon.GetName();
            if (tempName == "0" || tempName == "Bare Fist")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.LShoulderWeapon, tempName));
        }
    }
    public static BasePartDataStruct RShoulderWeapon
    {
        get { return m_RShoulderWeapon; }
        set
        {
            m_RShoulderWeapon = value;
            string tempName = RShoulderWeapon.GetName();
            if (tempName == "0" || tempName == "Bare Fist")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.RShoulderWeapon, tempName));
        }
    }
    public static BasePartDataStruct Chip
    {
        get { return m_Chip; }
        set
        {
            m_Chip = value;
            string tempName = Chip.GetName();
            // Chip slots compare against "None" rather than "Bare Fist" before showing the prompt.
            if (tempName == "0" || tempName == "None")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Chip, tempName));
        }
    }
    public static BasePartDataStruct Chip2
    {
        get { return m_Chip2; }
        set
        {
            m_Chip2 = value;
            string tempName = Chip2.GetName();
            if (tempName == "0" || tempName == "None")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Chip2, tempName));
        }
    }
    public static BasePartDataStruct Chip3
    {
        get { return m_Chip3; }
        set
        {
            m_Chip3 = value;
            string tempName = Chip3.GetName();
            if (tempName == "0" || tempName == "None")
            {
                tempName = "Drag here";
            }
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Chip3, tempName));
        }
    }

    //set from other scripts
    private static int m_AtkPower = 0;
    public static int AtkPower
    {
        get
        {
            return m_AtkPower;
        }
        set
        {
            // Each stat setter below follows this pattern: store the value, then queue its
            // ToString text under the matching ETextType.
            m_AtkPower = value;
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.AtkPower, m_AtkPower.ToString()));
        }
    }

    //stats
    private static int m_HP = 0;
    public static int HP
    {
        get
        {
            return m_HP;
        }
        set
        {
            m_HP = value;
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.HP, m_HP.ToString()));
        }
    }
    private static int m_Energy = 0;
    public static int Energy
    {
        get
        {
            return m_Energy;
        }
        set
        {
            m_Energy = value;
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Energy, m_Energy.ToString()));
        }
    }
    private static int m_EnergyMax = 0;
    public static int EnergyMax
    {
        get
        {
            return m_EnergyMax;
        }
        set
        {
            m_EnergyMax = value;
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.EnergyMax, m_EnergyMax.ToString()));
        }
    }

    private static int m_Level = 0;
    public static int Level
    {
        get
        {
            return m_Level;
        }
        set
        {
            m_Level = value;
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Level, m_Level.ToString()));
        }
    }



    //Only add/reset
    public static int QuickFightWinAmount
    {
        get
        {
            return m_QuickFightWinAmount;
        }
    }

    //Streak
    private static int m_WinStreak = 0;
    public static int WinStreak
    {
        get
        {
            return m_WinStreak;
        }
        set
        {
            m_WinStreak = value;
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.WinStreak, m_WinStreak.ToString()));
        }
    }
    private static int m_TournamentWinAmount = 0;
    public static int TournamentWinAmount
    {
        get
        {
            return m_TournamentWinAmount;
        }
        set
        {
            m_TournamentWinAmount = value;
            // The amount is published under the TournamentWinStreak text type.
            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.TournamentWinStreak, m_TournamentWinAmount.ToString()));
        }
    }
    private static int m_TagTeamWinAmount = 0;
    public static int TagTeamWinAmount
    {
        get
        {
            return m_TagTeamWinAmount;
        }
        // No text event is queued here, unlike the other win counters.
        set { m_TagTeamWinAmount = value; }
    }

    public static string TagTeamName
    {
        get
        {
            return m_TagTeamName;
        }
        set
        {
            m_TagTeamName = value;

            CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.TagTeamName, m_TagTeamName));
        }
    }

    //Championship cache
    public static List<ChampionshipPlayerData> m_ChampionshipPlayersListLocalCache = new List<ChampionshipPlayerData>();
    /// <summary>
    /// Both reset methods clear this cache and the one above.
    /// </summary>
    public static List<PlayerCustomPlayfabData> m_ChampPlayfabDataListCache = new List<PlayerCustomPlayfabData>();

    private static int m_ExpAmount = 0;
    public static int ExpAmount
    {
        get { return m_ExpAmount; }
        // The setter and AddExp change experience without any event or level-up check; rank is
        // changed separately through PlayerRank or AddPlayerRank.
        set { m_ExpAmount = value; }
    }

    private static int m_CoinAmount = 0;
    public static int CoinAmount
    {
        get
        {
            // No setter: coins change through the coin event handlers and the reset methods.
            return m_CoinAmount;
        }
    }
    private static int m_GemAmount = 0;
    public static int GemAmount
    {
        get
        {
            return m_GemAmount;
        }
    }
    /// <summary>
    /// Starts at 1 and both resets set it back to 1; the experience and part formulas below take
    /// ranks counted from 1.
    /// </summary>
    private static int m_PlayerRank = 1;
    public static int PlayerRank
    {
        get { return m_PlayerRank; }
        set { m_PlayerRank = value; }
    }
    private static int m_ReincarnationCount = 0;
    public static int ReincarnationCount
    {
        get { return m_ReincarnationCount; }
        set { m_ReincarnationCount = value; }
    }
    #endregion

    void Awake()
    {
        //event subscription
        CEventManager.AddListener<CEventPlayer_SetCoin>(CPlayer_OnSetCoin);

        // Core is an auto-property and queues nothing, while LWeapon, RWeapon and Chip go through
        // their setters and queue text events at startup.
        Core = new BasePartDataStruct();
        LWeapon = new BasePartDataStruct();
        RWeapon = new BasePartDataStruct();
        Chip = new BasePartDataStruct();

    }

    public static void ResetData()
    {
        // The scene change to Start is queued first, then PlayFabLogin resets the stored data,
        // then the local defaults are rebuilt.
        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(ELevelName.Start));
        PlayFabLogin.ResetAllPlayerData();
        CreateDefaultData();
    }

    public static int AddPlayerRank()
    {
        // Adds one, announces the tier change, asks PlayFabLogin to store the new tier, and
        // returns the rank after the increment, for example 1 becomes 2.
        m_PlayerRank++;

        CEventManager.QueueEvent(new CEventPlayer_PlayerRankUpTier());

        //save
        PlayFabLogin.AddUserReadOnlyChampionshipTier();

        return m_PlayerRank;
    }

    public static void AddExp(int amount)
    {
        // No clamping is applied; a negative amount lowers the total.
        m_ExpAmount += amount;
    }

    public static int GetChampionshipWinExp(int rank)
    {
        // The reward is a share of the experience needed at the current rank: place 1 gets all of
        // it, 2 or 3 get 80%, 4 to 10 get 60%, 11 to 50 get 40%, 51 to 100 get 20%, and any other
        // place, 0 or below or over 100, gets 0. Place 50 matches the 11 to 50 branch first. At
        // rank 2 (250 needed), place 3 gives FloorToInt(250 * 0.8) = 200 and place 60 gives 50.
        int tempEXP = 0;

        if (rank == 1)
        {
            tempEXP = GetExpRequiredToLevelUp(m_PlayerRank);
        }
        else if (rank == 2 || rank == 3)
        {
            tempEXP = Mathf.FloorToInt(GetExpRequiredToLevelUp(m_PlayerRank) * 0.8f);
        }
        else if (rank >= 4 && rank <= 10)
        {
            tempEXP = Mathf.FloorToInt(GetExpRequiredToLevelUp(m_PlayerRank) * 0.6f);
        }
        else if (rank >= 11 && rank <= 50)
        {
            tempEXP = Mathf.FloorToInt(GetExpRequiredToLevelUp(m_PlayerRank) * 0.4f);
        }
        else if (rank >= 50 && rank <= 100)
        {
            tempEXP = Mathf.FloorToInt(GetExpRequiredToLevelUp(m_PlayerRank) * 0.2f);
        }

        return tempEXP;
    }

    public static void AddChampionshipWinExp(int rank)
    {
        AddExp(GetChampionshipWinExp(rank));
    }

    public static int GetExpRequiredToLevelUp(int rank)
    {
        // Rank 2 needs 250 and rank 3 needs 500; every other rank, including 1 and anything above
        // 3, needs the default 100.
        int tempAmount = 100;

        switch (rank)
        {
            case 2:
                tempAmount = 250;
                break;
            case 3:
                tempAmount = 500;
                break;
        }

        return tempAmount;
    }

    /// <summary>
    /// Full wipe to a new-player state, including names, gems, exp, tutorial progress and crate
    /// timers, then leaves any tag team and drops its name.
    /// </summary>
    public static void CreateDefaultData()
    {
        //set up all stats 
        InventoryBase.m_InventoryPartDataList.m_WeaponPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_CorePartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_HeadPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_ArmPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_LegPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_ChipPartList.Clear();
        // Every part list is emptied first, so the following call starts from empty inventory
        // lists.
        InventoryBase.CreateDefaultInventoryPartIfEmpty();

        //machines
        m_Machine1 = default(MachineStruct);
        m_Machine2 = default(MachineStruct);
        m_Machine3 = default(MachineStruct);
        m_Machine1.CreateEmptyParts();
        m_Machine2.CreateEmptyParts();
        m_Machine3.CreateEmptyParts();
        m_Machine1.m_IsRealPlayerData = true;
        m_Machine2.m_IsRealPlayerData = true;
        m_Machine3.m_IsRealPlayerData = true;

        // RobotName goes through its setter and queues a text event, while the player name is
        // written to the field, so no PlayerName event is queued; machine 1 then copies the name
        // "Robo".
        RobotName = "Robo";
        m_PlayerName = "PlayerName";
        m_Machine1.m_Name = RobotName;

        // Each slot with a custom setter queues its own text update here, and Head, Core, Arm and
        // Leg are replaced silently.
        Head = new BasePartDataStruct();
        Core = new BasePartDataStruct();
        Arm = new BasePartDataStruct();
        Leg = new BasePartDataStruct();
        LWeapon = new BasePartDataStruct();
        RWeapon = new BasePartDataStruct();
        LShoulderWeapon = new BasePartDataStruct();
        RShoulderWeapon = new BasePartDataStruct();
        Chip = new BasePartDataStruct();
        Chip2 = new BasePartDataStruct();
        Chip3 = new BasePartDataStruct();

        m_CurrentSelectedMachineIndex = 0;

        WinStreak = 0;

        TournamentWinAmount = 0;

        TagTeamWinAmount = 0;

        m_TutorialIndex = 0;

        PlayerRank = 1;
        m_ExpAmount = 0;
        m_OldExpAmount = 0;
        m_ReincarnationCount = 0;

        m_HasFinishedTutorial = false;

        // Starting currency is 1000 coins and 200 gems, written to the fields directly, so the two
        // text events below are queued explicitly.
        m_CoinAmount = 1000;
        m_GemAmount = 200;

        m_Level = 0;

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Coin, m_CoinAmount.ToString()));
        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Gem, m_GemAmount.ToString()));

        m_QuickFightWinAmount = 0;

        //gacha
        CrateTimePassed = 0;
        m_HasActivatedCrateTimer = false;
        m_ActivatedCrateIndex = 0;

        TagTeamTimePassed = 0;
        // Set to 999999 here, while the crate and tag team timers are set to 0.
        FreeCrateTimePassed = 999999;

        m_CrateIndexList = new List<int>();
        m_CrateIndexList.Clear();
        m_IsCrateSlotFull = false;

        //for friendship
        m_ChampionshipPlayersListLocalCache.Clear();

        //Championship rank
        m_ChampPlayfabDataListCache.Clear();

        //tourney reward
        m_TournamentRewardClaimed.Clear();
        // Rebuilt to the same 100 unclaimed entries that the field starts with.
        for (int i = 0; i < 100; i++)
        {
            m_TournamentRewardClaimed.Add(false);
        }

        //Tag team
        TagTeamName = "";
        PlayFabLogin.m_TagTeamMembership = ETagTeamMembership.None;
        PlayFabFriendGroup.TagTeamLeaveTeam();
        PlayFabFriendGroup.RemoveAllJoinedTagTeamGroup("");
    }

    /// <summary>
    /// Resets parts, machines, stats, coins, streaks and caches, but keeps the player name, robot
    /// name, gems, experience, tutorial state, crate timers and tag team name, and adds one to the
    /// reincarnation count.
    /// </summary>
    public static void ResetDataMastery()
    {
        //set up all stats 
        InventoryBase.m_InventoryPartDataList.m_WeaponPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_CorePartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_HeadPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_ArmPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_LegPartList.Clear();
        InventoryBase.m_InventoryPartDataList.m_ChipPartList.Clear();
        InventoryBase.CreateDefaultInventoryPartIfEmpty();

        //machines
        m_Machine1 = default(MachineStruct);
        m_Machine2 = default(MachineStruct);
        m_Machine3 = default(MachineStruct);
        m_Machine1.CreateEmptyParts();
        m_Machine2.CreateEmptyParts();
        m_Machine3.CreateEmptyParts();
        m_Machine1.m_IsRealPlayerData = true;
        m_Machine2.m_IsRealPlayerData = true;
        m_Machine3.m_IsRealPlayerData = true;

        Head = new BasePartDataStruct();
        Core = new BasePartDataStruct();
        Arm = new BasePartDataStruct();
        Leg = new BasePartDataStruct();
        LWeapon = new BasePartDataStruct();
        RWeapon = new BasePartDataStruct();
        LShoulderWeapon = new BasePartDataStruct();
        RShoulderWeapon = new BasePartDataStruct();
        Chip = new BasePartDataStruct();
        Chip2 = new BasePartDataStruct();
        Chip3 = new BasePartDataStruct();

        m_CurrentSelectedMachineIndex = 0;

        WinStreak = 0;

        TournamentWinAmount = 0;

        TagTeamWinAmount = 0;

        // Rank goes back to 1 while m_ExpAmount and m_OldExpAmount keep their values.
        PlayerRank = 1;
        m_ReincarnationCount++;

        m_CoinAmount = 1000;

        m_Level = 0;

        // Only the coin text event is queued, since gems are left unchanged.
        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Coin, m_CoinAmount.ToString()));

        m_QuickFightWinAmount = 0;

        //tourney reward
        m_TournamentRewardClaimed.Clear();
        for (int i = 0; i < 100; i++)
        {
            m_TournamentRewardClaimed.Add(false);
        }

        m_ChampionshipPlayersListLocalCache.Clear();

        //Championship rank
        m_ChampPlayfabDataListCache.Clear();

        //Tag team
        PlayFabLogin.m_TagTeamMembership = ETagTeamMembership.None;
        PlayFabFriendGroup.TagTeamLeaveTeam();
        PlayFabFriendGroup.RemoveAllJoinedTagTeamGroup("");
    }

    public static void SetQuickFightWinAmount(int amount)
    {
        // Overwrites the counter directly and queues no text event.
        m_QuickFightWinAmount = amount;
    }

    public static void WinQuickFight()
    {
        m_QuickFightWinAmount++;
    }

    public static int CalculatePartGradeForumla(int playerRank)
    {
        // (playerRank - 1) / 5 is integer division done before FloorToInt, so ranks 1 to 5 give
        // grade 0 and 6 to 10 give 1; rank 0 also gives 0 because integer division truncates
        // toward zero.
        return Mathf.FloorToInt((playerRank - 1) / 5);
    }

    public static int CalculatePartStarForumla(int playerRank)
    {
        // The star is the position inside the rank's block of five: rank 7 gives grade 1 and star
        // 7 - 5 = 2, and rank 5 gives grade 0 and star 5, so stars run 1 to 5 for ranks of 1 and
        // above.
        int grade = CalculatePartGradeForumla(playerRank);

        return playerRank - 5 * grade;
    }

    private void OnEnable()
    {
        // The guard skips subscribing when the component is enabled outside play mode on a
        // non-mobile platform, such as in the editor; OnDisable uses the same guard so adds and
        // removes stay paired.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_SetCoin>(CPlayer_OnSetCoin);
            CEventManager.AddListener<CEventPlayer_AddCoin>(CPlayer_OnAddCoin);
            CEventManager.AddListener<CEventPlayer_SetGem>(CPlayer_OnSetGem);
            CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnAddGem);
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_SetCoin>(CPlayer_OnSetCoin);
            CEventManager.RemoveListener<CEventPlayer_AddCoin>(CPlayer_OnAddCoin);
            CEventManager.RemoveListener<CEventPlayer_SetGem>(CPlayer_OnSetGem);
            CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnAddGem);
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    private void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt)
    {
    }

    private void CPlayer_OnAddCoin(CEventPlayer_AddCoin evt)
    {
        // Only an upper cap of 999999999 is applied after adding; lower results, including
        // negative ones, are kept. For example 999999000 + 5000 becomes 999999999.
        m_CoinAmount = m_CoinAmount + evt.m_CoinValue;

        if (m_CoinAmount > 999999999)
        {
            m_CoinAmount = 999999999;
        }

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Coin, m_CoinAmount.ToString()));
    }

    private void CPlayer_OnSetCoin(CEventPlayer_SetCoin evt)
    {
        // The same upper cap applies when the value is set outright.
        m_CoinAmount = evt.m_CoinValue;

        if (m_CoinAmount > 999999999)
        {
            m_CoinAmount = 999999999;
        }

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Coin, m_CoinAmount.ToString()));
    }

    private void CPlayer_OnAddGem(CEventPlayer_AddGem evt)
    {
        // Gems use a lower cap of 99999; for example 99990 + 50 becomes 99999.
        m_GemAmount = m_GemAmount + evt.m_GemValue;

        if (m_GemAmount > 99999)
        {
            m_GemAmount = 99999;
        }

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Gem, "" + m_GemAmount));
    }

    private void CPlayer_OnSetGem(CEventPlayer_SetGem evt)
    {
        m_GemAmount = evt.m_GemValue;

        if (m_GemAmount > 99999)
        {
            m_GemAmount = 99999;
        }
        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Gem, "" + m_GemAmount));
    }

    /// <summary>
    /// CreateDefaultData resets the crate, tag team and free-crate timers, while
    /// ChampionshipTimePassed is not changed by either reset.
    /// </summary>
    public static double CrateTimePassed { get; set; } = 0;
    public static double TagTeamTimePassed { get; set; } = 0;

    public static double ChampionshipTimePassed { get; set; } = 0;
    public static double FreeCrateTimePassed { get; set; } = 0;
    /// <summary>
    /// CreateDefaultData replaces this with a new empty list; ResetDataMastery leaves it.
    /// </summary>
    public static List<int> m_CrateIndexList = new List<int>();
    public static int m_TutorialIndex = 0;
    /// <summary>
    /// This flag and m_TutorialIndex are reset only by CreateDefaultData.
    /// </summary>
    public static bool m_HasFinishedTutorial = false;
    public static bool m_HasFusedPart = false;
    public static List<string> m_JoinedTeamIdList = new List<string>();
}
#endregion
