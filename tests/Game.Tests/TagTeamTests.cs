/*
 * Drives the tag-team features of two or more devices that share one backend, through the game's
 * own screen methods, and then checks both the screen state and the backend state. Start quits the
 * current process, clears the in-memory tag-team fields, switches device, starts the game and
 * records that device's backend ID. Play and NewPlayer build on Start to bring a player to the
 * open tag-team screen. Group, Value, Tags and OpenTeams read the backend directly through Fetch.
 * Because Start quits first, everything a test does happens in the process of the device it last
 * played, until the next Play or Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>
/// Tag teams between two players, two devices on one backend: Alice (device A) creates a team, Bob
/// (device B) finds it and applies, Alice accepts or declines, either leaves, the team is renamed,
/// ranked, and taken to a fight.
/// </summary>
public class TagTeamTests : GameTest
{
    /// <summary>
    /// Maps each device letter to the backend ID recorded at its latest Start, so tests can look up
    /// "A" or "B" after switching away from that device.
    /// </summary>
    readonly Dictionary<string, string> m_IDs = new Dictionary<string, string>();

    /// <summary>
    /// Looked up again on each use rather than kept, so after every restart it names the screen of
    /// the scene that is loaded at that moment.
    /// </summary>
    TagTeamScreen_UI Screen { get { return Find<TagTeamScreen_UI>(); } }

    /// <summary>
    /// The player of that device starts the game after the one before quits: a fresh process, whose
    /// tag-team data in memory is what the device saved (a new device: no name, group or requests).
    /// </summary>
    void Start(string device)
    {
        // Quitting runs a second first, so the device played before saves its state before the
        // switch; on a test's first call it quits an empty engine.
        QuitGame();
        // These static fields outlive the engine reset, so a new device would otherwise start with
        // the previous device's name, group, requests, team data and partner machine.
        CPlayerData.TagTeamName = "";
        CPlayerData.m_TagGroupID = null;
        CPlayerData.m_JoinedTeamIdList = new List<string>();
        CPlayerData.m_TagTeamData = new TagTeamData();
        PlayFabLogin.m_TagPartnerMachineIndex = 0;
        // Must come before StartGame, because the device ID and the data folder are read from the
        // environment when the game starts.
        UseDevice(device);
        StartGame();
        // Comes after StartGame, once the online data is loaded, so the tutorial finds the player
        // past it.
        PastTheTutorial();
        m_IDs[device] = PlayFabLogin.m_PlayerPlayFabID;
    }

    /// <summary>Starts, lets the first group poll and the partner's robot arrive, opens the tag-team screen.</summary>
    void Play(string device)
    {
        Start(device);
        EngineHost.Run(0.5f);
        // Opened only after the run, so the screen is built from the membership and partner data
        // that have just arrived.
        Screen.OpenScreen();
    }

    /// <summary>A new player on that device, named, with the starter core on the robot.</summary>
    string NewPlayer(string device, string name)
    {
        Play(device);
        CPlayerData.PlayerName = name;
        // The name is set both in the local save and on the backend account; the find-team rows
        // and the partner's screen show the backend one.
        PlayFabLogin.UpdateUserDisplayName(name);
        // Puts the first core of the inventory on the current machine; later checks rely on it
        // being ECore.Medium and on a robot that is allowed to fight.
        InventoryBase.Equip_Core(InventoryBase.m_InventoryPartDataList.m_CorePartList[0], true);
        return m_IDs[device];
    }

    /// <summary>The player presses a button that opens the keyboard, types and presses done.</summary>
    static void Type(Action pressButton, string text)
    {
        pressButton();
        // The step lets the pressed button open the keyboard, which makes
        // TouchScreenKeyboard.Current the one that Submit types into.
        EngineHost.Step();
        TouchScreenKeyboard.Submit(text);
        // Gives the game frames to see the Done status and take the text, which Submit has cut to
        // characterLimit when a limit is set.
        EngineHost.Run(0.1f);
    }

    /// <summary>
    /// Presses create, types the name on the name screen, confirms, closes the name screen, and
    /// runs 0.2 seconds so the backend writes finish.
    /// </summary>
    void CreateTeam(string typedName)
    {
        Screen.OnPressCreateTeamButton();
        Type(Find<TagTeamCreateNameScreen>().OnEditNameButtonPress, typedName);
        Screen.OnPressConfirmCreateTeamButton();
        Find<TagTeamCreateNameScreen>().CloseScreen();
        EngineHost.Run(0.2f);
    }

    /// <summary>The find-team screen's rows of its first page.</summary>
    List<FindTagTeamInfo_UI> FindTeams()
    {
        Screen.OnPressFindTeamButton();
        // Filtered by Shown, because the list holds a fixed set of rows and the unused ones are
        // only hidden.
        return Shown(Screen.m_FindTagTeamInfoList);
    }

    static List<FindTagTeamInfo_UI> Shown(List<FindTagTeamInfo_UI> rows)
    {
        return rows.Where(row => row.m_Group.activeSelf).ToList();
    }

    /// <summary>Alice creates the Wolves and Bob applies; Alice starts again and sees Bob among the applicants.</summary>
    CreatorJoinerInfo_UI Apply()
    {
        // Alice creates first, so her group and open-team statistic exist before Bob searches;
        // Bob's Play quits Alice's process, which saves it.
        NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        NewPlayer("B", "Bob");
        FindTeams()[0].OnPressJoinTeam();
        Play("A");
        Screen.OnOpenPendingTeamStatusButton();
        // The first applicant row; in this setup it is Bob's, because he is the only one to apply.
        return Screen.m_CreatorJoinerInfoUIList[0];
    }

    /// <summary>Alice accepts Bob; Bob's next start finds the team formed.</summary>
    void FormTeam()
    {
        Apply().OnPressAccept();
        // The half second lets the accept's backend writes land before Play quits Alice's process.
        EngineHost.Run(0.5f);
        Play("B");
    }

    static GetSharedGroupDataResult Group(string creatorID)
    {
        // A creator's group ID is "TagTeamID_" followed by their backend ID; GetMembers fills
        // Members, and Fetch fails the test if no result arrives within two seconds.
        return Fetch<GetSharedGroupDataResult>(done => PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = "TagTeamID_" + creatorID, GetMembers = true }, done, null));
    }

    static string Value(GetSharedGroupDataResult group, string key)
    {
        // A missing key reads as null, which lets the decline case compare all four partner keys
        // to null.
        return group.Data.TryGetValue(key, out SharedGroupDataRecord record) ? record.Value : null;
    }

    static List<string> Tags(string playfabID)
    {
        return Fetch<GetPlayerTagsResult>(done => PlayFabClientAPI.GetPlayerTags(new GetPlayerTagsRequest { PlayFabId = playfabID }, done, null)).Tags;
    }

    /// <summary>The players whose team is open to joiners.</summary>
    static List<string> OpenTeams()
    {
        // Open teams are the players on the TagTeamCreator leaderboard with a value above 0;
        // reading only the top 50 covers every test here, which creates at most a dozen.
        GetLeaderboardResult board = Fetch<GetLeaderboardResult>(done => PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = "TagTeamCreator", MaxResultsCount = 50 }, done, null));
        return board.Leaderboard.Where(entry => entry.StatValue > 0).Select(entry => entry.PlayFabId).ToList();
    }

    void AssertNoTeam()
    {
        // Checks both the membership read from the backend and the screen's no-team button group,
        // since the two are set separately.
        Assert.Equal(ETagTeamMembership.None, PlayFabLogin.m_TagTeamMembership);
        Assert.True(Screen.m_NoTeamBtnGroup.activeSelf);
    }

    /// <summary>
    /// "AB" has two characters, one short of the minimum, so no name is kept, the name screen stays
    /// open, and neither a group key nor a leaderboard entry appears.
    /// </summary>
    [Theory]
    [InlineData("Wolves", true)]
    [InlineData("AB", false)]
    public void CreatingATeamTakesANameOfThreeCharactersAndOpensTheTeamToJoiners(string typed, bool created)
    {
        string alice = NewPlayer("A", "Alice");

        CreateTeam(typed);

        Assert.Equal(created ? "Wolves" : "", CPlayerData.TagTeamName);
        Assert.Equal(!created, Screen.m_CreateTeamNameScreen.activeSelf);
        Assert.Equal(created ? ETagTeamMembership.PendingCreator : ETagTeamMembership.None, PlayFabLogin.m_TagTeamMembership);
        Assert.Equal(created, Screen.m_PendingCreatorBtnGroup.activeSelf);
        Assert.Equal(created ? "Wolves" : null, Value(Group(alice), "TagTeamName"));
        Assert.Equal(created, OpenTeams().Contains(alice));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASecondPlayerFindsTheOpenTeamAppliesAndCancels()
    {
        string alice = NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        string bob = NewPlayer("B", "Bob");

        List<FindTagTeamInfo_UI> rows = FindTeams();
        // Exactly one row is shown, holding Alice's group ID.
        Assert.Equal(new[] { "TagTeamID_" + alice }, rows.Select(row => row.m_PlayfabGroupID));
        // The row shows the creator's player name, not the team's name.
        Assert.Equal("Alice", rows[0].m_TeamNameText.text);
        rows[0].OnPressJoinTeam();
        EngineHost.Run(0.2f);

        Assert.Equal(ETagTeamMembership.PendingJoiner, PlayFabLogin.m_TagTeamMembership);
        Assert.True(Screen.m_PendingJoinerBtnGroup.activeSelf);
        // Members are listed creator first, then the applicant.
        Assert.Equal(new[] { alice, bob }, Group(alice).Members);
        // A fresh search shows the cancel button in place of join for the team Bob has applied to.
        Assert.True(FindTeams()[0].m_CancelBtn.gameObject.activeSelf);

        rows[0].OnPressCancelTeam();
        EngineHost.Run(0.2f);

        AssertNoTeam();
        Assert.Equal(new[] { alice }, Group(alice).Members);
        // Cancelling also removes every tag that applying gave Bob.
        Assert.Empty(Tags(bob));
        Assert.True(FindTeams()[0].m_JoinBtn.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheCreatorAcceptsTheApplicantIntoATeamOrDeclinesHim(bool accept)
    {
        CreatorJoinerInfo_UI applicant = Apply();
        string alice = m_IDs["A"], bob = m_IDs["B"];
        Assert.Equal("Bob", applicant.m_PlayerNameText.text);
        // The second applicant row is hidden, because only one player applied.
        Assert.False(Screen.m_CreatorJoinerInfoUIList[1].m_Group.activeSelf);

        if (accept) applicant.OnPressAccept();
        else applicant.OnPressDecline();
        EngineHost.Run(0.5f);

        GetSharedGroupDataResult group = Group(alice);
        Assert.Equal(accept ? new[] { alice, bob } : new[] { alice }, group.Members);
        // Accepting writes all four keys, with each player's machine index at "0" because both are
        // on their first machine; declining leaves none of them.
        Assert.Equal(accept ? new[] { alice, bob, "0", "0" } : new string[] { null, null, null, null },
            new[] { "CreatorID", "PartnerID", "CreatorMachineIndex", "JoinerMachineIndex" }.Select(key => Value(group, key)));
        Assert.Equal(accept ? ETagTeamMembership.Creator : ETagTeamMembership.PendingCreator, PlayFabLogin.m_TagTeamMembership);
        // After a decline, Alice stays on the creator status screen and Bob's row is hidden; after
        // an accept this expression must be false.
        Assert.Equal(!accept, Screen.m_CreatorStatusScreenGroup.activeSelf && !applicant.m_Group.activeSelf);

        Play("B");
        Assert.Equal(accept ? ETagTeamMembership.Joiner : ETagTeamMembership.None, PlayFabLogin.m_TagTeamMembership);
        // In both cases Bob's list of teams he has applied to is empty after his restart.
        Assert.Empty(CPlayerData.m_JoinedTeamIdList);
        if (accept)
        {
            // Each sees the other's name and robot (the one published for the machine in the group).
            foreach (string device in new[] { "B", "A" })
            {
                // Bob's process is the current one after the Play above, so B is checked first and
                // only A needs a restart.
                if (device == "A") Play("A");
                Screen.OnPressTeamStatButton();
                string partner = device == "A" ? "Bob" : "Alice";
                Assert.Equal(partner, Screen.m_Stat_TagPartnerPlayerNameText.text);
                Assert.Equal("Wolves", Screen.m_Stat_TeamNameText.text);
                Assert.Equal(partner, PlayFabLogin.m_TagTeamPartnerMachineData.m_OwnerName);
                // The partner's robot carries the core that NewPlayer equipped.
                Assert.Equal(ECore.Medium, PlayFabLogin.m_TagTeamPartnerMachineData.core);
                Assert.True(Screen.m_RobotDisplay2.activeSelf);
            }
        }
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// The one who leaves is back to no team at once; the other's team is found broken by the
    /// group poll of the next start, and reset.
    /// </summary>
    [Theory]
    [InlineData("B", "A")]
    [InlineData("A", "B")]
    public void LeavingEndsTheTeamForBothPlayersTheOtherOnItsNextGroupPoll(string leaver, string partner)
    {
        FormTeam();
        // FormTeam ends in Bob's process, so Alice has to be restarted when she is the one who
        // leaves.
        if (leaver == "A") Play("A");

        Screen.OnPressLeaveTeamButton();
        // Leaving needs the confirm press; the first press only asks.
        Screen.OnPressConfirmLeaveTeamButton();
        EngineHost.Run(0.2f);
        AssertNoTeam();
        Assert.Equal("", CPlayerData.TagTeamName);
        Assert.Empty(Tags(m_IDs[leaver]));

        // The partner learns of the leave only through the group poll that Play's half-second run
        // allows for.
        Play(partner);
        AssertNoTeam();
        Assert.Equal("", CPlayerData.TagTeamName);
        Assert.Empty(Tags(m_IDs[partner]));
        // Once the team is broken, the creator's group has no members left, not even the creator.
        Assert.Empty(Group(m_IDs["A"]).Members);
    }

    [Fact]
    public void RenamingTheTeamAndSwitchingMachineReachThePartner()
    {
        FormTeam();
        // FormTeam leaves Bob current, so here the joiner renames the team.
        Type(Screen.OnEditNameButtonPress, "Hawks");
        MachineSwitchUI machines = Find<MachineSwitchUI>();
        // Switches to machine 1, gives it a core, then goes to 0 and back to 1, so machine 1 is
        // the one selected last and the one the group must record.
        machines.OnPressSwitchMachine(1);
        InventoryBase.Equip_Core(InventoryBase.m_InventoryPartDataList.m_CorePartList[0], true);
        machines.OnPressSwitchMachine(0);
        machines.OnPressSwitchMachine(1);
        CPlayerData.RobotName = "Bolt";
        EngineHost.Run(0.2f);

        GetSharedGroupDataResult group = Group(m_IDs["A"]);
        Assert.Equal("Hawks", Value(group, "TagTeamName"));
        // "1" is the joiner's machine index after the switches above.
        Assert.Equal("1", Value(group, "JoinerMachineIndex"));

        Play("A");
        Assert.Equal("Hawks", CPlayerData.TagTeamName);
        Assert.Equal("Hawks", Screen.m_TeamNameGroupText.text);
        Assert.Equal(1, PlayFabLogin.m_TagPartnerMachineIndex);
        // Alice receives the robot of the machine the group names, including its new name.
        Assert.Equal("Bolt", PlayFabLogin.m_TagTeamPartnerMachineData.m_Name);
    }

    /// <summary>
    /// Half a round in, the nine rival teams have 11, 9, 7, 5, 4, 2, 1, 1 and 1 wins. At the round's
    /// end a team with wins collects the prize of its rank; one without starts the next round at once.
    /// </summary>
    [Theory]
    [InlineData(12, 1, ECrateType.Super, 16500, 20)]
    [InlineData(8, 3, ECrateType.Normal, 8000, 10)]
    [InlineData(6, 4, ECrateType.Normal, 4000, 5)]
    [InlineData(0, 10, ECrateType.None, 0, 0)]
    public void TheRankingShowsTheTeamByWinsAndTheRoundsEndGivesTheRanksPrize(int wins, int rank, ECrateType crate, int coins, int gems)
    {
        NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        // Set in memory and then saved by the quit inside Play, so the restart reads these wins
        // back. With 12 wins the team is above all nine rivals (rank 1); with 8 it is below 11 and
        // 9 (rank 3); with 6 it is below 11, 9 and 7 (rank 4); with 0 it is below all nine (rank
        // 10).
        CPlayerData.m_TagTeamData.winCount = wins;
        // 5400 is the half-round point of the summary, which puts the round's end at 10800.
        CPlayerData.TagTeamTimePassed = 5400;
        Play("A");

        Screen.OnPressRankingButton();
        TagTeamRanking_UI row = Screen.m_RankUIList[rank - 1];
        Assert.True(Screen.m_SliderGrp.activeSelf);
        Assert.Equal(new[] { "Wolves", wins.ToString(), "Rank " + rank }, new[] { row.m_TeamNameText.text, row.m_WinCountText.text, Screen.m_PlayerRankingText.text });
        // The player's own row is tinted with its row colour.
        Assert.Equal(row.m_PlayerRowColorTint, row.m_RowBGImage.color);

        CEventUI_OpenWeaponGainedUI prize = null;
        // Added before the round ends, so the prize event sent at collection is caught; it stays
        // null when nothing is given.
        CEventManager.AddListener<CEventUI_OpenWeaponGainedUI>(evt => prize = evt);
        // One past the round's end; the following step ends the round.
        CPlayerData.TagTeamTimePassed = 10801;
        EngineHost.Step();
        Assert.Equal(wins > 0, Screen.m_CollectPrizeScreen.activeSelf);
        if (wins > 0)
        {
            Assert.Equal("Rank " + rank, Screen.m_RewardRankText.text);
            Screen.CollectPrizes();
        }
        EngineHost.Run(0.1f);

        Assert.Equal((crate, coins, gems), prize == null ? (ECrateType.None, 0, 0) : (prize.m_CrateType, prize.m_CoinAmountGained, prize.m_GemAmountGained));
        Assert.False(Screen.m_CollectPrizeScreen.activeSelf);
        Assert.Equal(0, CPlayerData.m_TagTeamData.winCount);
        // The new round starts from zero, allowing for one frame of counting.
        Assert.InRange(CPlayerData.TagTeamTimePassed, 0, 1);
        // With zero wins after the reset, the team ranks below all nine rivals again.
        Assert.Equal("Rank 10", Screen.m_PlayerRankingText.text);
    }

    /// <summary>
    /// Bob takes the team to a fight, refused while his robot has no core. In the arena Alice's
    /// robot stands beside his against two generated ones; when both fall to the team's blows the
    /// win counts for the team and for Bob, and the menu's ranking shows it.
    /// </summary>
    [Fact]
    public void TheTeamFightPutsThePartnersRobotBesideThePlayersAndItsWinCountsForTheTeam()
    {
        FormTeam();
        // Past the tutorial's first fights, where the arena's other robots fight unarmed.
        CPlayerData.m_TutorialIndex = 11;
        bool noCore = false;
        CEventManager.AddListener<CEventPlayer_NoCoreEquipped>(evt => noCore = true);
        // The core is kept so it can be put back after the refused attempt.
        BasePartDataStruct core = CPlayerData.Core;
        InventoryBase.Equip_Core(null, true);
        Screen.OpenLevelName();
        EngineHost.Run(0.5f);
        // Refused: the no-core event is sent and the scene stays "Start".
        Assert.True(noCore && EngineHost.ActiveScene == "Start");

        InventoryBase.Equip_Core(core, true);
        Screen.OpenLevelName();
        // Four robots: the player, the partner and two foes.
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Robot" && CGameMode.m_ActiveRobots.Count == 4, 5f));
        RobotCharacter partner = ArenaScene.PlayerTag;
        // Alice's robot has her name, the Medium core she equipped, and team index 0.
        Assert.Equal(("Alice", ECore.Medium, 0), (partner.m_NameTextTop.text, partner.m_Machine.m_Core.m_CoreIndex, partner.m_TeamIndex));
        Assert.True(partner.m_Machine.m_IsRealPlayerData);
        Assert.All(new[] { ArenaScene.Enemy, ArenaScene.EnemyTag }, foe => Assert.NotEqual(ECore.None, foe.m_Machine.m_Core.m_CoreIndex));

        TapToFight();
        // Each foe in turn falls to a blow beyond its HP, as a hurt box hands it on.
        foreach (RobotCharacter foe in new[] { ArenaScene.Enemy, ArenaScene.EnemyTag })
        {
            EngineHost.Run(0.5f);
            // One point above the maximum HP is enough to bring a full-health foe down.
            foe.ReceiveDamage(foe.m_HPMax + 1f);
        }
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Start", 5f));
        EngineHost.Run(0.5f);

        // One win for the team and one for the player's own tag-team win count.
        Assert.Equal((1, 1), (CPlayerData.m_TagTeamData.winCount, CPlayerData.TagTeamWinAmount));
        TagTeamRanking_UI row = Screen.m_RankUIList.Single(rank => rank.m_TeamNameText.text == "Wolves");
        Assert.Equal("1", row.m_WinCountText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("", ETagTeamMembership.None)]
    [InlineData("TagTeamCreatorPending", ETagTeamMembership.PendingCreator)]
    [InlineData("TagTeamJoinerPending,HasJoinedTagTeam", ETagTeamMembership.PendingJoiner)]
    [InlineData("TagTeamCreator,TagTeamJoiner", ETagTeamMembership.Joiner)]
    public void MembershipComesFromThePlayersTagsTheLastTeamTagDeciding(string tags, ETagTeamMembership membership)
    {
        string alice = NewPlayer("A", "Alice");
        // The tags are added on the server to Alice's own account, and Start then reads them as a
        // new process would. HasJoinedTagTeam does not change the membership, and where a creator
        // tag and a joiner tag are both present, the later joiner tag decides.
        foreach (string tag in tags.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            PlayFabFriendGroup.AddPlayerTagServerCall(alice, tag);
        }

        // Start is used without Play, because only the membership is checked, not the screen.
        Start("A");

        Assert.Equal(membership, PlayFabLogin.m_TagTeamMembership);
    }

    [Theory]
    [InlineData(0, new int[] { 0 })]
    [InlineData(7, new[] { 5, 2 })]
    [InlineData(12, new[] { 5, 5, 2 })]
    public void TheFindListShowsTheOpenTeamsFiveToAPage(int openTeams, int[] rowsPerPage)
    {
        for (int i = 0; i < openTeams; i++)
        {
            // Each login creates and becomes a new account, so the statistic update that follows
            // marks that account's team as open.
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "Creator" + i, CreateAccount = true }, null, null);
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "TagTeamCreator", Value = 1 } } }, null, null);
        }
        NewPlayer("A", "Alice");
        int pages = rowsPerPage.Length;

        List<string> listed = FindTeams().Select(row => row.m_PlayfabGroupID).ToList();
        Assert.Equal("1 / " + pages, Screen.m_FindTeamPageText.text);
        Assert.Equal(rowsPerPage[0], listed.Count);
        // Goes one past the last page, to check that Next stays on the last page.
        for (int page = 2; page <= pages + 1; page++)
        {
            Screen.OnPressFindTeamNextButton();
            Assert.Equal(Math.Min(page, pages) + " / " + pages, Screen.m_FindTeamPageText.text);
            if (page <= pages)
            {
                List<FindTagTeamInfo_UI> rows = Shown(Screen.m_FindTagTeamInfoList);
                Assert.Equal(rowsPerPage[page - 1], rows.Count);
                listed.AddRange(rows.Select(row => row.m_PlayfabGroupID));
            }
        }
        // As many Previous presses as there are pages, one more than needed, to check that
        // Previous stays on page 1.
        for (int page = 0; page < pages; page++)
        {
            Screen.OnPressFindTeamPreviousButton();
        }

        Assert.Equal("1 / " + pages, Screen.m_FindTeamPageText.text);
        // Every open team appears exactly once across the pages; with 0 teams the list is a single
        // empty page.
        Assert.Equal(openTeams, listed.Distinct().Count());
    }

    /// <summary>Three apply (devices B, C, D); Alice declines D and accepts B; C is never answered.</summary>
    [Fact]
    public void OnlyTheAcceptedApplicantJoinsTheOthersAreDroppedAtTheirNextPoll()
    {
        string alice = NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        foreach (string device in new[] { "B", "C", "D" })
        {
            // Each new device quits the one before, which saves its application.
            NewPlayer(device, device);
            FindTeams()[0].OnPressJoinTeam();
        }
        Play("A");
        Screen.OnOpenPendingTeamStatusButton();
        // Applicant rows follow the order of application, so index 2 is D and index 0 is B.
        Screen.m_CreatorJoinerInfoUIList[2].OnPressDecline();
        Screen.m_CreatorJoinerInfoUIList[0].OnPressAccept();
        EngineHost.Run(0.5f);

        // D and C find at their next poll that they have no team, and B finds the team formed.
        foreach (string device in new[] { "D", "C", "B" })
        {
            Play(device);
            Assert.Equal(device == "B" ? (ETagTeamMembership.Joiner, "Wolves") : (ETagTeamMembership.None, ""), (PlayFabLogin.m_TagTeamMembership, CPlayerData.TagTeamName));
        }
        Assert.Equal(m_IDs["B"], Value(Group(alice), "PartnerID"));
    }

    [Fact]
    public void AnApplicantToTwoTeamsAcceptedByTheFirstStaysItsJoinerWithItsName()
    {
        NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        NewPlayer("C", "Carol");
        CreateTeam("Hawks");
        NewPlayer("B", "Bob");
        // Bob applies to every team shown, which here is both Wolves and Hawks.
        FindTeams().ForEach(row => row.OnPressJoinTeam());
        Play("A");
        Screen.OnOpenPendingTeamStatusButton();
        // Alice's first applicant is Bob, the only one.
        Screen.m_CreatorJoinerInfoUIList[0].OnPressAccept();
        EngineHost.Run(0.5f);

        Play("B");
        Assert.Equal((ETagTeamMembership.Joiner, "Wolves"), (PlayFabLogin.m_TagTeamMembership, CPlayerData.TagTeamName));
    }

    [Fact]
    public void APendingCreatorsRenameReachesTheGroupAndTheNextStart()
    {
        string alice = NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        Type(Screen.OnEditNameButtonPress, "Hawks");

        // A rename while the team is only pending still writes the new name to the group.
        Assert.Equal("Hawks", Value(Group(alice), "TagTeamName"));
        Play("A");
        Assert.Equal("Hawks", Screen.m_TeamNameGroupText.text);
    }

    /// <summary>
    /// Bob applies with his machine 1, Kite, and switches back to machine 0 before he quits; then
    /// Carol applies with her machine 0; Alice accepts Bob.
    /// </summary>
    [Fact]
    public void TheAcceptedJoinersChosenMachineIsTheCreatorsPartnerOnScreenAndInTheFight()
    {
        NewPlayer("A", "Alice");
        CreateTeam("Wolves");
        NewPlayer("B", "Bob");
        // Bob applies from machine 1, gives it a core and names it Kite before applying.
        Find<MachineSwitchUI>().OnPressSwitchMachine(1);
        InventoryBase.Equip_Core(InventoryBase.m_InventoryPartDataList.m_CorePartList[0], true);
        CPlayerData.RobotName = "Kite";
        FindTeams()[0].OnPressJoinTeam();
        // Switching back after applying shows that the machine chosen when he applied, not the
        // current one, is the one used.
        Find<MachineSwitchUI>().OnPressSwitchMachine(0);
        NewPlayer("C", "Carol");
        FindTeams()[0].OnPressJoinTeam();
        Play("A");
        Screen.OnOpenPendingTeamStatusButton();
        Screen.m_CreatorJoinerInfoUIList[0].OnPressAccept();
        EngineHost.Run(0.5f);

        // Carol's application does not displace Bob, and Alice's partner shows Bob's machine 1.
        Assert.Equal("Kite", Screen.m_TagPartnerNameText.text);
        Screen.OpenLevelName();
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Robot" && CGameMode.m_ActiveRobots.Count == 4, 5f));
        Assert.Equal("Kite", ArenaScene.PlayerTag.m_NameText.text);
    }
}
