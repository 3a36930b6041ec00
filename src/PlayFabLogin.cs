using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the backend (TEMPORARY SKELETON: the PlayFab work writes the bodies).
/// </summary>
public class PlayFabLogin : CSingleton<PlayFabLogin>
{
    public static string m_PlayerPlayFabID;
    public static bool m_HasLogin;
    public static bool m_FinishedAllDataLoading;
    public static bool m_FinishChampWinCountLoading;
    public static bool m_FinishedTagTeamDataLoading;
    public static bool m_FinishUpdateTagRobotData;

    public static ETagTeamMembership m_TagTeamMembership;
    public static string m_TagPartnerID = "";
    public static int m_TagPartnerMachineIndex;
    public static PlayerCustomPlayfabData m_TagPartnerRobotsData = new PlayerCustomPlayfabData();
    public static CustomMachineData m_TagTeamPartnerMachineData;
    public static List<PlayerCustomPlayfabData> m_TagTeamCreatorDataList = new List<PlayerCustomPlayfabData>();

    public static PlayerCustomPlayfabData m_QuickFightPlayerData = new PlayerCustomPlayfabData();
    public static CustomMachineData m_QuickFightMachineData;

    public static PlayerCustomPlayfabData m_ChampionshipOpponentPlayerData = new PlayerCustomPlayfabData();
    public static CustomMachineData m_ChampionshipMachineData;
    public static List<ChampionshipPlayerData> m_ChampionshipPlayerDataList = new List<ChampionshipPlayerData>();
    public static int m_ChampMaxPlayerCountPublic;
    public static int m_ChampPlayerRanking;
    public static int m_ChampionshipTier = 1;

    public static bool PlayerLoginIsValid() { return m_HasLogin; }
    public static void UpdateUserDisplayName(string displayName) { }
    public static void GetGameStartTimestamp() { }
    public static void SetGameStartTimestamp() { }
    public static void ResetAllPlayerData() { }
    public static void AddUserReadOnlyChampionshipTier() { }
    public static void AddUserReadOnlyMasteryLevel() { }
    public static void SetServerTimestamp() { }
    public static void RandomizeQuickFightOpponent() { }
    public static void PF_AddUserDefendQuickFightCount(string playfabID, int amount) { }
    public static void SetChampionshipFightOpponent(int index) { }
    public static void AddChampionshipWinCountCache(string playfabID, int amount) { }
    public static void UpdateChampionshipWinCountDisplayData() { }
    public static void ChampionshipInstantWin() { }
    public static void UpdateTagTeamPartnerRobotData(string playfabID) { }
    public static void PF_GetPlayerProfile(string playfabID) { }
    public static void PF_AddUserTeamCreatorStatistics(bool isCreator) { }
    public static void PF_GetTagTeamCreatorLeaderboard() { }
    public void GetChampionshipEloLeaderboardAroundPlayer() { }
}
