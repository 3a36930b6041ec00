/*
 * Plays the championship through its screens: the round's ranking, the fights against each
 * opponent in the arena, the win-streak bonus, the round's end with prizes and promotion, the tier
 * map and reincarnation. Rivals seeds other backend accounts with round wins, and must run before
 * StartMenu, which logs the player back in. StartMenu starts the game, registers a counting arena
 * scene and waits for the loaded menu; Restart quits and repeats it, so saved and server data
 * carry across starts. A round's end is forced by moving the stored round start back a day before
 * a restart. Fight, CloseWinStreakScreen and EndRound press the screens in the order the game
 * shows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>
/// The championship: the round's ranking, its fights, its end with prizes and promotion, the tier
/// map and reincarnation, through ChampionshipScreen_UI, PlayFabLogin and the backend stand-in.
/// </summary>
public class ChampionshipTests : GameTest
{
    /// <summary>
    /// Counts arena builds across the whole test, including restarts; WaitForArena waits for an
    /// exact total.
    /// </summary>
    int m_ArenaLoads;

    /// <summary>
    /// Looked up on each use, so after a restart it gives the new menu's screen.
    /// </summary>
    ChampionshipScreen_UI Screen { get { return Find<ChampionshipScreen_UI>(); } }

    /// <summary>
    /// The other players of the round: accounts holding round wins (the ChampionshipElo statistic).
    /// </summary>
    static List<string> Rivals(params int[] wins)
    {
        // Each rival logs in with a custom ID, creating "rival0", "rival1" and so on. The name and
        // statistic calls that follow apply to that rival's session, and the IDs come back in the
        // order of the wins given.
        List<string> ids = new List<string>();
        for (int i = 0; i < wins.Length; i++)
        {
            ids.Add(Fetch<LoginResult>(done => PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "rival" + i, CreateAccount = true }, done, null)).PlayFabId);
            PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "Rival" + i }, null, null);
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "ChampionshipElo", Value = wins[i] } } }, null, null);
        }
        return ids;
    }

    static string ReadOnly(string key)
    {
        // Reads the logged-in player's read-only data and gives null when the key is absent.
        Dictionary<string, UserDataRecord> data = Fetch<GetUserDataResult>(done => PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest(), done, null)).Data;
        return data.ContainsKey(key) ? data[key].Value : null;
    }

    static int RoundWins()
    {
        // The player's ChampionshipElo from the first 20 leaderboard entries; Single throws if the
        // player is not among them.
        return Fetch<GetLeaderboardResult>(done => PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = "ChampionshipElo", MaxResultsCount = 20 }, done, null))
            .Leaderboard.Single(entry => entry.PlayFabId == PlayFabLogin.m_PlayerPlayFabID).StatValue;
    }

    /// <summary>
    /// The player starts the game: the menu with its championship screen (the fight button goes to
    /// the arena as screen 4) and a core on the robot, once the online data is in.
    /// </summary>
    void StartMenu()
    {
        StartGame();
        PastTheTutorial();
        // The arena as the start builds it, counted.
        EngineHost.RegisterScene("Robot", 1, () =>
        {
            ArenaScene.Build();
            m_ArenaLoads++;
        });
        WaitForMenu();
        // Equips the first core, giving the robot a core to fight with.
        InventoryBase.Equip_Core(InventoryBase.m_InventoryPartDataList.m_CorePartList[0], false);
        // The menu takes scene changes after its first half second.
        EngineHost.Run(0.5f);
    }

    void WaitForMenu()
    {
        // The menu counts only in the Start scene with all online data loaded; the asserts allow
        // 10 seconds.
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Start" && PlayFabLogin.m_FinishedAllDataLoading, 10f));
        EngineHost.Run(0.1f);
        Assert.Empty(EngineHost.Errors);
    }

    void Restart()
    {
        QuitGame();
        StartMenu();
    }

    /// <summary>
    /// The player's wins in fights, as CGameMode hands them on at the end of the fights.
    /// </summary>
    static void WinInFights(int wins)
    {
        PlayFabLogin.AddChampionshipWinCountCache(PlayFabLogin.m_PlayerPlayFabID, wins);
        PlayFabLogin.UpdateChampionshipWinCountDisplayData();
    }

    static void RoundStartedYesterday()
    {
        // Moves the stored round start a day back. The start after the next restart then finds the
        // round ended.
        double start = CSingleton<CGameManager>.Instance.DateTimeToUnixTimestamp(DateTime.UtcNow.AddDays(-1));
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { "ChampionshipTimestamp", start.ToString() } } }, null, null);
    }

    /// <summary>
    /// Waits until the arena has loaded the given number of times and shows its championship match.
    /// </summary>
    void WaitForArena(int loads)
    {
        // The exact count keeps an earlier arena load from satisfying the wait for the next one.
        Assert.True(EngineHost.StepUntil(() => m_ArenaLoads == loads && ArenaScene.GameMode.m_ChampionshipUI.activeSelf, 10f));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// The match, started by a tap and ended when one robot is destroyed.
    /// </summary>
    static void Fight(bool won)
    {
        TapToFight();
        // Destroying the enemy wins the match; destroying the player's robot loses it.
        KnockOut(won ? ArenaScene.Enemy : ArenaScene.Player);
    }

    /// <summary>
    /// The win streak screen has counted into the total and closed: the menu is back.
    /// </summary>
    void CloseWinStreakScreen()
    {
        Assert.True(EngineHost.StepUntil(() => ArenaScene.WinStreakScreen.m_ScreenGroup.activeSelf, 5f));
        ArenaScene.WinStreakScreen.CloseScreen();
        WaitForMenu();
    }

    [Fact]
    public void OpeningTheScreenListsTheRoundByWinsWithThePlayersRowTheTiersPrizesAndTheCountdown()
    {
        // With 3 wins the player ranks third: Rival1 9, Rival0 5, the player, Rival2 2.
        Rivals(5, 9, 2);
        StartMenu();
        // Tier 2, so the prize table below is tier 2's.
        CPlayerData.AddPlayerRank();
        WinInFights(3);
        // Renamed with no fight since: the player's row shows the new name.
        Find<PlayerRenameUI>().OnEditNameButtonPress();
        EngineHost.Step();
        TouchScreenKeyboard.Submit("Rook");
        EngineHost.Run(0.1f);

        Screen.OpenScreen();
        EngineHost.Run(1f);

        ChampionshipScreen_UI screen = Screen;
        Assert.True(screen.m_ScreenGroup.activeSelf);
        string[] rows = screen.m_RankUIList.Where(row => row.gameObject.activeSelf)
            .Select(row => row.m_RankText.text + " " + row.m_TeamNameText.text + " " + row.m_WinCountText.text).ToArray();
        Assert.Equal(new[] { "1 Rival1 9", "2 Rival0 5", "3 Rook 3", "4 Rival2 2" }, rows);
        // Only the player's row has a background other than white.
        Assert.Equal(new[] { false, false, true, false }, screen.m_RankUIList.Take(4).Select(row => row.m_RowBGImage.color != Color.white));
        Assert.True(screen.m_FightButton.interactable);
        Assert.True(screen.m_Group7.activeSelf);
        // Tier 2's prize table.
        Assert.Equal(new[] { "20000", "10000", "3500", "1500", "25", "15", "5", "2" },
            new[] { screen.m_PrizeCoin1_Text, screen.m_PrizeCoin2_Text, screen.m_PrizeCoin3_Text, screen.m_PrizeCoin4_Text,
                screen.m_PrizeGem1_Text, screen.m_PrizeGem2_Text, screen.m_PrizeGem3_Text, screen.m_PrizeGem4_Text }.Select(text => text.text));
        // The round ends at UTC midnight.
        int[] shown = screen.m_TimerText.text.Split(' ').Select(part => int.Parse(part.TrimEnd('d', 'h', 'm', 's'))).ToArray();
        double left = (DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
        // The two seconds allowed below cover the time passed between drawing the timer and this
        // check.
        Assert.InRange(shown[0] * 86400 + shown[1] * 3600 + shown[2] * 60 + shown[3], left - 2, left + 1);
        Assert.False(screen.m_TimerReachedImage.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FightsMeetTheOpponentsInTurnAndTheStreakBonusReachesTheBackendBackInTheMenu()
    {
        // The first opponent plays on a device of their own, with a robot and three wins.
        UseDevice("rival");
        StartGame();
        PastTheTutorial();
        string rivalID = PlayFabLogin.m_PlayerPlayFabID;
        InventoryBase.Equip_Core(InventoryBase.m_InventoryPartDataList.m_CorePartList[0], false);
        // The rival's core and HP are kept to compare with the enemy the player meets.
        ECore rivalCore = CPlayerData.Core.m_CoreIndex;
        int rivalHP = CPlayerData.HP;
        WinInFights(3);
        QuitGame();
        UseDevice("player");
        List<string> rivals = Rivals(2, 1);
        // Opponents come in the order of their wins, 3, 2 and 1, so the rival on the device goes
        // first.
        rivals.Insert(0, rivalID);
        StartMenu();
        Screen.OpenScreen();

        Screen.OpenLevelName();
        WaitForArena(1);
        // The fight button leads to the arena as screen 4.
        Assert.Equal(4, CPlayerData.CurrentScreenIndex);
        Assert.Equal(rivals[0], PlayFabLogin.m_ChampionshipOpponentPlayerData.playfabID);
        // The opponent's robot is the one the rival published.
        Assert.Equal(rivalCore, ArenaScene.Enemy.m_Machine.m_Core.m_CoreIndex);
        Assert.Equal((float)rivalHP, ArenaScene.Enemy.m_HPMax);
        // The match text counts the fights of the visit.
        Assert.Equal("1", ArenaScene.GameMode.m_ChampionshipMatchText.text);

        Fight(true);
        WaitForArena(2);
        Assert.Equal(rivals[1], PlayFabLogin.m_ChampionshipOpponentPlayerData.playfabID);
        Assert.Equal("2", ArenaScene.GameMode.m_ChampionshipMatchText.text);

        Fight(false);
        WaitForArena(3);
        Assert.Equal(rivals[2], PlayFabLogin.m_ChampionshipOpponentPlayerData.playfabID);
        Assert.Equal("3", ArenaScene.GameMode.m_ChampionshipMatchText.text);

        // The last fight won: two wins and their bonus of one.
        Fight(true);
        Assert.True(EngineHost.StepUntil(() => ArenaScene.WinStreakScreen.m_ScreenGroup.activeSelf, 5f));
        // Before counting: a bonus of 1 for a streak of 2 wins, and a win count still at 0.
        Assert.Equal(new[] { "1", "2", "0" }, new[] { ArenaScene.WinStreakScreen.m_WinStreakBonusText.text, ArenaScene.WinStreakScreen.m_WinStreakText.text, ArenaScene.WinStreakScreen.m_WinCountText.text });
        ChampionshipWinStreakScreenUI winStreakScreen = ArenaScene.WinStreakScreen;
        CloseWinStreakScreen();

        // After closing, the streak and its bonus are counted into the total: 2 + 1 = 3, which the
        // backend also holds.
        Assert.Equal(new[] { "0", "0", "3" }, new[] { winStreakScreen.m_WinStreakBonusText.text, winStreakScreen.m_WinStreakText.text, winStreakScreen.m_WinCountText.text });
        Assert.Equal(3, RoundWins());
        Screen.OpenScreen();
        // The opponent who won is credited with a win in the round as the player sees it (the rival
        // on a device kept the default name).
        string[] rows = Screen.m_RankUIList.Where(row => row.gameObject.activeSelf).Select(row => row.m_TeamNameText.text + " " + row.m_WinCountText.text).ToArray();
        // Sorted because three rows tie at 3 wins and their order is not fixed. Rival0 went from 2
        // to 3 by beating the player.
        Assert.Equal(new[] { "PlayerName 3", "Rival0 3", "PlayerName 3", "Rival1 1" }.OrderBy(row => row), rows.OrderBy(row => row));
        Assert.False(Screen.m_TierUpScreen.activeSelf);
        // Closing the streak screen resets the match count for the next visit.
        Assert.Equal(0, GameInstance.m_ChampionshipMatchCount);
    }

    /// <summary>
    /// The round's end, on the open championship screen: the prize screen, and for ranks 1
    /// to 3 the tier map's promotion, whose part screen the player closes when the tier unlocks one.
    /// Returns the crate the prizes came in.
    /// </summary>
    CEventUI_OpenWeaponGainedUI EndRound()
    {
        // The listener is added before any step, so it catches a crate paid at any point below;
        // the method returns null when none is paid, as with no wins.
        CEventUI_OpenWeaponGainedUI prize = null;
        CEventManager.AddListener<CEventUI_OpenWeaponGainedUI>(evt => prize = evt);
        if (Screen.m_TierUpScreen.activeSelf)
        {
            Screen.ChampionshipEndNextButton();
            // 2.1 seconds covers the tier map's unlock animation, about 0.6 plus 1.5 seconds,
            // before the part screen can appear.
            EngineHost.Run(2.1f);
            if (Screen.m_TierMapGrp.m_TierUpCloseScreenButton.activeSelf)
            {
                Screen.m_TierMapGrp.OnPressTierUpCloseScreenButton();
            }
        }
        EngineHost.Run(0.1f);
        return prize;
    }

    [Fact]
    public void RoundEndPaysTheWinnerPromotesItOnTheTierMapAndStartsANewRound()
    {
        Rivals(2, 1);
        StartMenu();
        CPlayerData.AddPlayerRank();
        // Four wins against 2 and 1 put the player first in tier 2: 20000 coins and 25 gems from
        // that tier's table, with promotion to tier 3.
        WinInFights(4);
        RoundStartedYesterday();
        Restart();
        CEventUI_OpenWeaponGainedUI prize = null;
        CEventManager.AddListener<CEventUI_OpenWeaponGainedUI>(evt => prize = evt);

        ChampionshipScreen_UI screen = Screen;
        screen.OpenScreen();
        Assert.True(screen.m_TierUpScreen.activeSelf);
        Assert.Equal("1", screen.m_ChampionshipEndRank_Text.text);
        Assert.Equal("You are promoted to Tier 3", screen.m_ChampionshipEndInfo_Text.text);
        Assert.Equal(new[] { "20000", "25", "1500" }, new[] { screen.m_PrizeCoinGet_Text.text, screen.m_PrizeGemGet_Text.text, screen.m_PrizeHonorGet_Text.text });
        Assert.True(screen.m_SuperCrateGetImage.activeSelf);

        screen.ChampionshipEndNextButton();
        TierMapScreen_UI tierMap = screen.m_TierMapGrp;
        Assert.True(tierMap.m_ScreenGroup.activeSelf);
        // Index 2 is tier 3, still shown locked until the animation plays.
        Assert.False(tierMap.m_TierMapUIList[2].m_UnockedImage.activeSelf);
        EngineHost.Run(0.6f);
        Assert.Equal(1, tierMap.m_TierMapUIList[2].m_TierLockedAnimation.PlayCount);
        Assert.True(tierMap.m_TierMapUIList[2].m_UnockedImage.activeSelf && tierMap.m_TierMapUIList[2].m_AnimatedArrow.activeSelf);
        // The arrow moves from tier 2 to tier 3.
        Assert.False(tierMap.m_TierMapUIList[1].m_AnimatedArrow.activeSelf);
        EngineHost.Run(1.5f);
        // Tier 3 unlocks a weapon.
        Assert.True(tierMap.m_TierUnlockedPartScreen.activeSelf);
        Assert.Same(tierMap.m_ImageList.m_WeaponImageList[5], tierMap.m_PartUnlockedImage1.sprite);
        // The crate is paid only once the part screen is closed.
        Assert.Null(prize);

        tierMap.OnPressTierUpCloseScreenButton();
        EngineHost.Run(0.1f);
        Assert.Equal(new object[] { ECrateType.Super, 20000, 25 }, new object[] { prize.m_CrateType, prize.m_CoinAmountGained, prize.m_GemAmountGained });
        Assert.Equal(3, CPlayerData.PlayerRank);
        Assert.Equal("3", ReadOnly("ChampionshipTier"));
        Assert.False(screen.m_TierUpScreen.activeSelf || screen.m_ScreenGroup.activeSelf);

        // A new round from today, the player's wins back at 0.
        EngineHost.Run(2.5f);
        // The new round has reset the player's wins on the server and in the local list.
        Assert.Equal(0, RoundWins());
        Assert.Equal(0, PlayFabLogin.m_ChampionshipPlayerDataList.Single(player => player.isPlayer).winCount);
        Restart();
        Screen.OpenScreen();
        // After the restart the round's end is not shown a second time.
        Assert.False(Screen.m_TierUpScreen.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(1, 2, 10, ECrateType.Super, 7500, 15)]
    [InlineData(1, 3, 10, ECrateType.Super, 7500, 15)]
    [InlineData(3, 4, 10, ECrateType.Normal, 4500, 5)]
    [InlineData(1, 10, 10, ECrateType.Normal, 2500, 5)]
    [InlineData(2, 11, 10, ECrateType.Normal, 1500, 2)]
    [InlineData(1, 15, 10, ECrateType.Normal, 1000, 2)]
    [InlineData(1, 2, 0, ECrateType.None, 0, 0)]
    public void PrizesGoByRankBandAndTierAndOnlyRanksOneToThreeArePromoted(int tier, int rank, int wins, ECrateType crate, int coins, int gems)
    {
        // The rivals hold 20, 21 and so on, all above the player's 10 wins. The player therefore
        // ranks exactly at the row's rank, e.g. rank 4 behind three rivals.
        Rivals(Enumerable.Range(0, rank - 1).Select(i => 20 + i).ToArray());
        StartMenu();
        // Rank-ups from tier 1 to the row's tier.
        for (int i = 1; i < tier; i++)
        {
            CPlayerData.AddPlayerRank();
        }
        WinInFights(wins);
        RoundStartedYesterday();
        Restart();

        Screen.OpenScreen();
        CEventUI_OpenWeaponGainedUI prize = EndRound();

        Assert.Equal(new object[] { crate, coins, gems }, prize == null ? new object[] { ECrateType.None, 0, 0 } : new object[] { prize.m_CrateType, prize.m_CoinAmountGained, prize.m_GemAmountGained });
        // Promotion comes only for ranks 1 to 3 with at least one win, so the 0-win row stays at
        // tier 1.
        int promotedTier = rank <= 3 && wins > 0 ? tier + 1 : tier;
        Assert.Equal(promotedTier, CPlayerData.PlayerRank);
        // Tier 1 is never written to the server here, so the key is absent and reads as null.
        Assert.Equal(promotedTier > 1 ? promotedTier.ToString() : null, ReadOnly("ChampionshipTier"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TierMapShowsTheTiersReachedUnlockedAndTheOnesAboveLocked()
    {
        StartMenu();
        for (int i = 1; i < 4; i++)
        {
            // Three rank-ups reach tier 4.
            CPlayerData.AddPlayerRank();
        }
        Screen.OpenScreen();

        Screen.OpenTierMapButton();
        EngineHost.Run(1f);

        TierMapScreen_UI tierMap = Screen.m_TierMapGrp;
        Assert.True(tierMap.gameObject.activeSelf && tierMap.m_ScreenGroup.activeSelf);
        Assert.False(Screen.m_ChampionshipMainScreen.activeSelf);
        List<TierMap_UI> tiers = tierMap.m_TierMapUIList;
        Assert.Equal(Enumerable.Range(1, tiers.Count).Select(tier => tier.ToString()), tiers.Select(tier => tier.m_RankText.text));
        // Tiers above 4 show the lock, tiers 1 to 4 the unlocked image, and only index 3 (tier 4)
        // has the arrow.
        Assert.Equal(Enumerable.Range(1, tiers.Count).Select(tier => tier > 4), tiers.Select(tier => tier.m_LockImage.activeSelf));
        Assert.Equal(Enumerable.Range(1, tiers.Count).Select(tier => tier <= 4), tiers.Select(tier => tier.m_UnockedImage.activeSelf));
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, tiers.Count).Where(i => tiers[i].m_AnimatedArrow.activeSelf));
        // Scrolled to tier 4.
        Assert.InRange(tierMap.m_SliderGrp.transform.localPosition.x, -841f, -839f);

        Screen.CloseTierMapButton();
        Assert.False(tierMap.m_ScreenGroup.activeSelf);
        Assert.True(Screen.m_ChampionshipMainScreen.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ReincarnationRecordsTheMasteryLevelAndStartsOverAtTierOneKeepingTheGems()
    {
        StartMenu();
        CPlayerData.AddPlayerRank();
        CPlayerData.AddPlayerRank();
        CEventManager.QueueEvent(new CEventPlayer_AddGem(150));
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(4000));
        Screen.OpenScreen();
        EngineHost.Step();
        // The starting balances here are 200 gems and 1000 coins, so the added amounts give 350
        // and 5000.
        Assert.Equal(new[] { 350, 5000 }, new[] { CPlayerData.GemAmount, CPlayerData.CoinAmount });

        Screen.OnPressReincarnationScreenButton();
        Assert.True(Screen.m_ReincarnationScreen.activeSelf);
        Screen.OnPressConfirmReincarnationButton();
        // Confirming reloads the online data; the flag must drop before the wait for the menu
        // means anything.
        Assert.True(EngineHost.StepUntil(() => !PlayFabLogin.m_FinishedAllDataLoading, 2f));
        WaitForMenu();

        // Reincarnation resets the tier to 1, counts one reincarnation and keeps the gems. The
        // coins go back to 1000 and the core is removed.
        Assert.Equal(new[] { 1, 1, 350, 1000 }, new[] { CPlayerData.PlayerRank, CPlayerData.ReincarnationCount, CPlayerData.GemAmount, CPlayerData.CoinAmount });
        Assert.Equal(ECore.None, CPlayerData.Core.m_CoreIndex);
        // Unlike the round's end, tier 1 is written explicitly here.
        Assert.Equal(new[] { "1", "1" }, new[] { ReadOnly("MasteryLevel"), ReadOnly("ChampionshipTier") });
        Assert.Equal(1, PlayFabLogin.m_ChampionshipTier);
        // The reset survives a restart.
        Restart();
        Assert.Equal(new[] { 1, 1, 350 }, new[] { CPlayerData.PlayerRank, CPlayerData.ReincarnationCount, CPlayerData.GemAmount });
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 0)]
    [InlineData(2, 1)]
    [InlineData(3, 3)]
    [InlineData(8, 6)]
    [InlineData(9, 10)]
    [InlineData(13, 15)]
    [InlineData(14, 21)]
    public void EndingTheFightsAddsTheStreakBonusByWins(int wins, int bonus)
    {
        Rivals(1);
        StartMenu();
        Screen.OpenScreen();
        Screen.OpenLevelName();
        WaitForArena(1);

        // The win count is set directly and the fights are ended at once, bypassing the matches.
        GameInstance.m_ChampionshipWinCount = wins;
        ArenaScene.GameMode.OnPressChampionshipEndButton();
        // The streak screen appears only when there are wins.
        if (wins > 0)
        {
            Assert.True(EngineHost.StepUntil(() => ArenaScene.WinStreakScreen.m_ScreenGroup.activeSelf, 5f));
            Assert.Equal(bonus.ToString(), ArenaScene.WinStreakScreen.m_WinStreakBonusText.text);
            CloseWinStreakScreen();
        }
        WaitForMenu();

        // The backend total is wins plus bonus, e.g. 14 + 21 = 35.
        Assert.Equal(wins + bonus, RoundWins());
    }

    [Fact]
    public void WinsBroughtBackThroughTheStreakScreenStayAddUpAndArePaidAtTheRoundsEnd()
    {
        Rivals(5);
        StartMenu();
        for (int visit = 1; visit <= 2; visit++)
        {
            Screen.OpenScreen();
            Screen.OpenLevelName();
            WaitForArena(visit);
            Fight(true);
            CloseWinStreakScreen();
            Restart();
            // Each visit's single win earns no bonus and survives the restart, so the count rises
            // 1 and then 2.
            Assert.Equal(visit, PlayFabLogin.m_ChampionshipPlayerDataList.Single(player => player.isPlayer).winCount);
        }

        RoundStartedYesterday();
        Restart();
        Screen.OpenScreen();
        CEventUI_OpenWeaponGainedUI prize = EndRound();
        // Two wins behind the rival's 5 give rank 2 in tier 1: a Super crate with 7500 coins and
        // 15 gems.
        Assert.Equal(new object[] { ECrateType.Super, 7500, 15 }, new object[] { prize.m_CrateType, prize.m_CoinAmountGained, prize.m_GemAmountGained });
    }

    [Fact]
    public void BeatingEveryOpponentEndsTheRoundAsWonBackInTheMenu()
    {
        Rivals(5);
        StartMenu();
        CPlayerData.m_HasFinishedTutorial = true;
        Screen.OpenScreen();
        Screen.OpenLevelName();
        WaitForArena(1);

        // With one rival, a single won fight beats every opponent.
        Fight(true);
        CloseWinStreakScreen();

        ChampionshipScreen_UI screen = Screen;
        // Beating everyone shows the instant promotion instead of the end rank.
        Assert.True(screen.m_TierUpScreen.activeSelf && screen.m_ChampionshipInstantPromote_Text.gameObject.activeSelf);
        Assert.False(screen.m_ChampionshipEndRank_Text.gameObject.activeSelf);
        Assert.Equal("15000", screen.m_PrizeCoinGet_Text.text);
        CEventUI_OpenWeaponGainedUI prize = EndRound();
        Assert.Equal(new object[] { ECrateType.Super, 15000, 25 }, new object[] { prize.m_CrateType, prize.m_CoinAmountGained, prize.m_GemAmountGained });
        // The instant win promotes from tier 1 to 2.
        Assert.Equal(2, CPlayerData.PlayerRank);
        Assert.Empty(EngineHost.Errors);
    }
}
