/*
 * Drives the game's login and shared-group code through whole start and quit cycles against the
 * backend, then checks game state, raised events and the data the server keeps. Each test starts
 * the game, sometimes on a named device so that each device gets its own account. Listeners are
 * registered on CEventManager and EngineHost is stepped until the expected events arrive. Sessions
 * are quit in between, so saved prefs and server data carry across starts.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's side of the backend (PlayFabLogin, PlayFabFriendGroup) against the backend stand-in.
/// </summary>
public class BackendTests : GameTest
{
    /// <summary>
    /// Selects the device before starting, so each device name logs in as its own account. Returns
    /// the ID read right after StartGame.
    /// </summary>
    string StartAs(string device)
    {
        UseDevice(device);
        StartGame();
        return PlayFabLogin.m_PlayerPlayFabID;
    }

    /// <summary>
    /// Keeps the latest T delivered and steps the engine for up to 2 seconds until one arrives,
    /// failing the assert otherwise. The listener is added after the triggering call, so the result
    /// is caught only if it is delivered during the steps that follow.
    /// </summary>
    T NextEvent<T>() where T : CEvent
    {
        T received = null;
        CEventManager.AddListener<T>(evt => received = evt);
        Assert.True(EngineHost.StepUntil(() => received != null, 2f));
        return received;
    }

    [Fact]
    public void FirstStartLogsInAndFinishesTheOnlineLoading()
    {
        int finished = 0;
        CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(evt => finished++);

        StartGame();
        // One step dispatches the events queued during the start, so the finish event has been
        // counted by the asserts below.
        EngineHost.Step();

        Assert.True(PlayFabLogin.PlayerLoginIsValid());
        Assert.False(string.IsNullOrEmpty(PlayFabLogin.m_PlayerPlayFabID));
        Assert.Equal(1, finished);
        // A new account starts at tier 1.
        Assert.Equal(1, PlayFabLogin.m_ChampionshipTier);
        Assert.True(PlayFabLogin.m_FinishChampWinCountLoading);
        Assert.Contains(PlayFabLogin.m_ChampionshipPlayerDataList, player => player.isPlayer && player.playfabID == PlayFabLogin.m_PlayerPlayFabID);
    }

    [Fact]
    public void MenuLoadedAgainLoadsTheOnlineDataAgainWithTheSameLogin()
    {
        int finished = 0;
        int timePassedEvaluated = 0;
        CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(evt => finished++);
        CEventManager.AddListener<CFabEvent_EvaluateTimePassed>(evt => timePassedEvaluated++);
        StartGame();
        string playerID = PlayFabLogin.m_PlayerPlayFabID;
        // A second of running lets the menu settle before the scene is changed back to it.
        EngineHost.Run(1f);

        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(ELevelName.Start));
        // Waiting first for the flag to drop matters: a single wait for true would pass at once on
        // the flag left over from the first load.
        Assert.True(EngineHost.StepUntil(() => !PlayFabLogin.m_FinishedAllDataLoading, 2f));
        Assert.True(EngineHost.StepUntil(() => PlayFabLogin.m_FinishedAllDataLoading, 2f));
        EngineHost.Step();

        Assert.Equal(2, finished);
        // Time away is evaluated on the first load only, not when the menu reloads.
        Assert.Equal(1, timePassedEvaluated);
        Assert.Equal(playerID, PlayFabLogin.m_PlayerPlayFabID);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheStartRunAgainOnItsDataFolderMeetsTheTierTheLastRunReached()
    {
        // As the start runs: the backend's store beside the save.
        Environment.SetEnvironmentVariable("PLAYFAB_STORE_PATH", null);
        // Two rank-ups from tier 1 reach tier 3; Main must then see 3 both on the server and in
        // the local rank.
        StartGame();
        CPlayerData.AddPlayerRank();
        CPlayerData.AddPlayerRank();
        QuitGame();

        // Main runs a whole start on the same data folder and returns 0 on success.
        Assert.Equal(0, Program.Main());

        Assert.Equal(new[] { 3, 3 }, new[] { PlayFabLogin.m_ChampionshipTier, CPlayerData.PlayerRank });
    }

    [Fact]
    public void SecondStartAdvancesTheTimersByTheTimeAway()
    {
        StartGame();
        QuitGame();
        // The crate timer runs only while a crate unlocks: CrateTests covers it.
        double[] before = { CPlayerData.TagTeamTimePassed, CPlayerData.ChampionshipTimePassed, CPlayerData.FreeCrateTimePassed };
        // An hour away.
        PlayerPrefs.SetString("SavedTime", (Convert.ToDouble(PlayerPrefs.GetString("SavedTime")) - 3600).ToString());

        // -1 is outside the asserted range, so a missing event fails the check.
        int timePassed = -1;
        CEventManager.AddListener<CFabEvent_EvaluateTimePassed>(evt => timePassed = evt.m_TimePassed);
        StartGame();
        EngineHost.Step();

        Assert.Contains("Load save data", EngineHost.Log);
        // 3600 seconds away plus up to 10 seconds spent by the test itself.
        Assert.InRange(timePassed, 3600, 3610);
        double[] after = { CPlayerData.TagTeamTimePassed, CPlayerData.ChampionshipTimePassed, CPlayerData.FreeCrateTimePassed };
        for (int i = 0; i < after.Length; i++)
        {
            // Every timer moves on by the hour, with up to 20 seconds of margin.
            Assert.InRange(after[i] - before[i], 3600, 3620);
        }
    }

    /// <summary>
    /// Rows: an applicant without a team who is still a member is accepted; the HasJoinedTagTeam
    /// tag refuses; having left the group refuses.
    /// </summary>
    [Theory]
    [InlineData(false, false, true)]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    public void CreatorAcceptsOnlyAnApplicantWithoutTeamStillInTheGroup(bool joinerHasTeam, bool joinerWithdrew, bool accepted)
    {
        string creatorID = StartAs("creator");
        // The group ID is the prefix followed by the creator's ID, read back the same way by the
        // creator below.
        string groupID = "TagTeamID_" + creatorID;
        PlayFabFriendGroup.CreateSharedGroup(groupID);
        QuitGame();

        string joinerID = StartAs("joiner");
        if (joinerHasTeam)
        {
            PlayFabFriendGroup.AddPlayerTagServerCall(joinerID, "HasJoinedTagTeam");
        }
        PlayFabFriendGroup.AddSharedGroupMembersServer(groupID, joinerID);
        if (joinerWithdrew)
        {
            PlayFabFriendGroup.RemoveSharedGroupMembersServer(groupID, joinerID);
        }
        QuitGame();

        StartAs("creator");
        PlayFabFriendGroup.TagTeamCreatorAcceptJoiner(groupID, joinerID);
        CFabEvent_CreatorAcceptJoinerResult result = NextEvent<CFabEvent_CreatorAcceptJoinerResult>();
        // The group is read again so the assert checks the server's state, not the result event
        // alone.
        PlayFabFriendGroup.GetSharedGroupData(groupID);
        GetSharedGroupDataResult group = NextEvent<CFabEvent_GetSharedGroupDataSuccess>().m_Result;

        Assert.Equal(joinerID, result.m_JoinerID);
        Assert.Equal(accepted, result.m_CanJoin);
        // PartnerID holds the joiner only when the joiner was accepted.
        Assert.Equal(accepted, group.Data.ContainsKey("PartnerID") && group.Data["PartnerID"].Value == joinerID);
        // Acceptance does not change membership; only the withdrawal removes the joiner.
        Assert.Equal(!joinerWithdrew, group.Members.Contains(joinerID));
    }

    [Fact]
    public void AFriendRemovedOnTheServerIsReportedAsRemovedNotAdded()
    {
        string friendID = StartAs("friend");
        QuitGame();
        string playerID = StartAs("player");
        bool added = false;
        // The add listener must stay silent: the removal may raise only the remove event.
        CEventManager.AddListener<CFabEvent_AddFriendSuccess>(evt => added = true);

        PlayFabFriendGroup.RemoveFriendServerCall(playerID, friendID);

        Assert.Equal(friendID, NextEvent<CFabEvent_RemoveFriendSuccess>().m_PlayFabID);
        Assert.False(added);
    }

    [Fact]
    public void LeavingEndsTheTeamForBothPlayers()
    {
        string creatorID = StartAs("creator");
        string groupID = "TagTeamID_" + creatorID;
        PlayFabFriendGroup.CreateSharedGroup(groupID);
        QuitGame();
        string joinerID = StartAs("joiner");
        PlayFabFriendGroup.AddSharedGroupMembersServer(groupID, joinerID);
        PlayFabFriendGroup.AddPlayerTagServerCall(joinerID, "TagTeamJoiner");
        QuitGame();
        StartAs("creator");
        PlayFabFriendGroup.TagTeamCreatorAcceptJoiner(groupID, joinerID);
        NextEvent<CFabEvent_CreatorAcceptJoinerResult>();
        PlayFabFriendGroup.AddPlayerTagServerCall(creatorID, "TagTeamCreator");

        // The creator leaves the team it formed, as TagTeamScreen_UI knows it.
        CPlayerData.m_TagGroupID = groupID;
        // TagTeamLeaveTeam reads the group and the partner from these fields, not from arguments.
        PlayFabLogin.m_TagPartnerID = joinerID;
        PlayFabFriendGroup.TagTeamLeaveTeam();
        QuitGame();

        // The listener goes in before StartGame because the joiner's tags are fetched during the
        // start.
        UseDevice("joiner");
        List<string> joinerTags = null;
        CEventManager.AddListener<CFabEvent_GetPlayerTagsSuccess>(evt => joinerTags = evt.m_Result.Tags);
        StartGame();
        PlayFabFriendGroup.GetSharedGroupData(groupID);
        GetSharedGroupDataResult group = NextEvent<CFabEvent_GetSharedGroupDataSuccess>().m_Result;

        // Leaving clears the joiner's tags, the group's members and both of its role keys.
        Assert.Empty(joinerTags);
        Assert.Empty(group.Members);
        Assert.False(group.Data.ContainsKey("CreatorID") || group.Data.ContainsKey("PartnerID"));
    }

    /// <summary>
    /// Rows: AddPlayerRank also raises the server's tier, so rank 2 holds with no event; setting
    /// PlayerRank alone leaves the server at 1, so the next start falls back to 1 and raises
    /// TierMoreThanServer.
    /// </summary>
    [Theory]
    [InlineData(true, 2, false)]
    [InlineData(false, 1, true)]
    public void LocalTierAboveTheServersGoesBackToIt(bool rankedUpByTheGame, int expectedRank, bool tierMoreThanServer)
    {
        StartGame();
        if (rankedUpByTheGame)
        {
            CPlayerData.AddPlayerRank();
        }
        else
        {
            CPlayerData.PlayerRank = 2;
        }
        QuitGame();

        bool received = false;
        CEventManager.AddListener<CEventPlayer_TierMoreThanServer>(evt => received = true);
        StartGame();
        EngineHost.Step();

        Assert.Equal(expectedRank, CPlayerData.PlayerRank);
        Assert.Equal(expectedRank, PlayFabLogin.m_ChampionshipTier);
        Assert.Equal(tierMoreThanServer, received);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void RoundStartedOnAnEarlierDayHasReachedItsEndAtTheNextStart(int daysAgo, bool reached)
    {
        StartGame();
        // The round's start, as the server keeps it, moved back.
        double start = CSingleton<CGameManager>.Instance.DateTimeToUnixTimestamp(DateTime.UtcNow.AddDays(-daysAgo));
        // The round start is stored as a Unix timestamp string in the player's user data; the null
        // callbacks ignore the reply.
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest() { Data = new Dictionary<string, string>() { { "ChampionshipTimestamp", start.ToString() } } }, null, null);
        QuitGame();

        bool received = false;
        CEventManager.AddListener<CEventPlayer_ChampionshipTimeReachedNextRound>(evt => received = true);
        StartGame();
        // A start 0 days back is still today's round; 1 day back reaches the next round.
        EngineHost.Step();

        Assert.Equal(reached, received);
    }
}
