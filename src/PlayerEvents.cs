using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Playfab Data Loading Finished Event
/// </summary>
public class CFabEvent_FinishPlayfabDataLoading : CEvent
{
}

/// <summary>
/// Tag Robot Data Updated Event
/// </summary>
public class CFabEvent_FinishUpdateTagRobotData : CEvent
{
}

/// <summary>
/// Time Passed Evaluation Event
/// </summary>
public class CFabEvent_EvaluateTimePassed : CEvent
{
    /// <summary>
    /// Carries the elapsed time as a whole number; any fraction is lost by the time it reaches this
    /// event.
    /// </summary>
    public int m_TimePassed { get; private set; }
    public CFabEvent_EvaluateTimePassed(int TimePassed)
    {
        m_TimePassed = TimePassed;
    }
}

////////////////////////////////////////////////////////////////////////////////
// PlayFab Event Declarations
////////////////////////////////////////////////////////////////////////////////

/// <summary>
/// Login Success Event
/// </summary>
public class CFabEvent_LoginSuccess : CEvent
{
    /// <summary>
    /// Raw login result as the backend returned it; listeners read what they need from it.
    /// </summary>
    public LoginResult m_Result { get; private set; }
    public CFabEvent_LoginSuccess(LoginResult Result)
    {
        m_Result = Result;
    }
}

/// <summary>
/// Failed Login Event
/// </summary>
public class CFabEvent_LoginFailed : CEvent
{
    /// <summary>
    /// Keeps the backend error so listeners can show or log the failure cause.
    /// </summary>
    public PlayFabError m_Error { get; private set; }
    public CFabEvent_LoginFailed(PlayFabError Error)
    {
        m_Error = Error;
    }
}

/// <summary>
/// Logout Success Event
/// </summary>
public class CFabEvent_LogoutSuccess : CEvent
{
}

/// <summary>
/// Register Success Event
/// </summary>
public class CFabEvent_RegisterSuccess : CEvent
{
    public RegisterPlayFabUserResult m_Result { get; private set; }
    public CFabEvent_RegisterSuccess(RegisterPlayFabUserResult Result)
    {
        m_Result = Result;
    }
}

/// <summary>
/// Failed Register Event
/// </summary>
public class CFabEvent_RegisterFailed : CEvent
{
    public PlayFabError m_Error { get; private set; }
    public CFabEvent_RegisterFailed(PlayFabError Error)
    {
        m_Error = Error;
    }
}

/// <summary>
/// Password Recovery Event
/// </summary>
public class CFabEvent_EmailRecoverySent : CEvent
{
    /// <summary>
    /// The address the recovery mail was requested for, kept so the screen can echo it back.
    /// </summary>
    public string m_PlayerEmail { get; private set; }
    public CFabEvent_EmailRecoverySent(string PlayerEmail)
    {
        m_PlayerEmail = PlayerEmail;
    }
}

/// <summary>
/// Error Response Event
/// </summary>
public class CFabEvent_DisplayError : CEvent
{
    public PlayFabError m_Error { get; private set; }
    public CFabEvent_DisplayError(PlayFabError Error)
    {
        m_Error = Error;
    }
}

/// <summary>
/// Display Name Updated Result Event
/// </summary>
public class CFabEvent_UpdateDisplayNameStatus : CEvent
{
    /// <summary>
    /// On success the error stays null, since the constructor defaults it.
    /// </summary>
    public bool m_IsSuccess { get; private set; }
    public PlayFabError m_Error { get; private set; }
    /// <summary>
    /// Error is optional so a success can be raised with a single argument.
    /// </summary>
    public CFabEvent_UpdateDisplayNameStatus(bool isSuccess, PlayFabError Error = null)
    {
        m_IsSuccess = isSuccess;
        m_Error = Error;
    }
}

/// <summary>
/// Add Friend Result Event
/// </summary>
public class CFabEvent_AddFriendSuccess : CEvent
{
    /// <summary>
    /// Identifier of the player just added as a friend.
    /// </summary>
    public string m_PlayFabID { get; private set; }
    public CFabEvent_AddFriendSuccess(string PlayFabID)
    {
        m_PlayFabID = PlayFabID;
    }
}

/// <summary>
/// Remove Friend Result Event
/// </summary>
public class CFabEvent_RemoveFriendSuccess : CEvent
{
    /// <summary>
    /// Identifier of the player just removed from the friend list.
    /// </summary>
    public string m_PlayFabID { get; private set; }
    public CFabEvent_RemoveFriendSuccess(string PlayFabID)
    {
        m_PlayFabID = PlayFabID;
    }
}

/// <summary>
/// Activate Challenge Dance Screen Event
/// </summary>
public class CFabEvent_ActivateChallengeDanceScreen : CEvent
{
    public string m_PlayFabID { get; private set; }
    public CFabEvent_ActivateChallengeDanceScreen(string PlayFabID)
    {
        m_PlayFabID = PlayFabID;
    }
}

/// <summary>
/// Activate Friend Request Screen Result Event
/// </summary>
public class CFabEvent_ActivateFriendRequestScreen : CEvent
{
    public string m_PlayFabID { get; private set; }
    public CFabEvent_ActivateFriendRequestScreen(string PlayFabID)
    {
        m_PlayFabID = PlayFabID;
    }
}

/// <summary>
/// Get Shared Group Data Result Event
/// </summary>
public class CFabEvent_GetSharedGroupDataSuccess : CEvent
{
    /// <summary>
    /// Which shared group this data belongs to, since several groups can be requested and answered
    /// independently.
    /// </summary>
    public string m_GroupDataID { get; private set; }
    public GetSharedGroupDataResult m_Result { get; private set; }
    public CFabEvent_GetSharedGroupDataSuccess(string GroupDataID, GetSharedGroupDataResult Result)
    {
        m_GroupDataID = GroupDataID;
        m_Result = Result;
    }
}

/// <summary>
/// Get Player Tags Result Event
/// </summary>
public class CFabEvent_GetPlayerTagsSuccess : CEvent
{
    /// <summary>
    /// Names whose tags these are, because tag requests may be made for players other than the
    /// local one.
    /// </summary>
    public string m_PlayfabID { get; private set; }
    public GetPlayerTagsResult m_Result { get; private set; }
    public CFabEvent_GetPlayerTagsSuccess(string PlayfabID, GetPlayerTagsResult Result)
    {
        m_PlayfabID = PlayfabID;
        m_Result = Result;
    }
}

/// <summary>
/// Create Shared Group Result Event
/// </summary>
public class CFabEvent_CreateSharedGroupSuccess : CEvent
{
    /// <summary>
    /// Identifier the group was created under, kept beside the result so listeners can match it to
    /// their request.
    /// </summary>
    public string m_GroupDataID { get; private set; }
    public CreateSharedGroupResult m_Result { get; private set; }
    public CFabEvent_CreateSharedGroupSuccess(string GroupDataID, CreateSharedGroupResult Result)
    {
        m_GroupDataID = GroupDataID;
        m_Result = Result;
    }
}

/// <summary>
/// Friend List Request Result Event
/// </summary>
public class CFabEvent_GetFriendListSuccess : CEvent
{
    public GetFriendsListResult m_FriendListResult { get; private set; }
    public CFabEvent_GetFriendListSuccess(GetFriendsListResult FriendListResult)
    {
        m_FriendListResult = FriendListResult;
    }
}

/// <summary>
/// User Info Result Event
/// </summary>
public class CFabEvent_GetUserInfoSuccess : CEvent
{
    public UserAccountInfo m_UserInfo { get; private set; }
    public CFabEvent_GetUserInfoSuccess(UserAccountInfo userInfo)
    {
        m_UserInfo = userInfo;
    }
}

/// <summary>
/// Grab Player ID Request Result Event
/// </summary>
public class CFabEvent_GetIDByDisplayNameSuccess : CEvent
{
    /// <summary>
    /// Account found by a display name lookup; listeners take the player ID from here.
    /// </summary>
    public UserAccountInfo m_UserInfo { get; private set; }
    public CFabEvent_GetIDByDisplayNameSuccess(UserAccountInfo userInfo)
    {
        m_UserInfo = userInfo;
    }
}

/// <summary>
/// Get User Data Event
/// </summary>
public class CFabEvent_GetCurrentUserDataSuccess : CEvent
{
    /// <summary>
    /// One key and value of user data per event; listeners filter on the name they asked for.
    /// </summary>
    public string m_DataName { get; private set; }
    public string m_DataValue { get; private set; }
    /// <summary>
    /// Owner of the data, so data fetched for another player is not taken as the local player's.
    /// </summary>
    public string m_PlayfabID { get; private set; }
    public CFabEvent_GetCurrentUserDataSuccess(string dataName, string dataValue, string playfabID)
    {
        m_DataName = dataName;
        m_DataValue = dataValue;
        m_PlayfabID = playfabID;
    }
}

/// <summary>
/// Set User Data Event
/// </summary>
public class CFabEvent_SetUserDataSuccess : CEvent
{
    /// <summary>
    /// Echoes the key and value that were written, so listeners can update local state without
    /// refetching.
    /// </summary>
    public string m_DataName { get; private set; }
    public string m_DataValue { get; private set; }
    public CFabEvent_SetUserDataSuccess(string dataName, string dataValue)
    {
        m_DataName = dataName;
        m_DataValue = dataValue;
    }
}

/// <summary>
/// Get Player Statistics Event
/// </summary>
public class CFabEvent_GetPlayerStatisticsSuccess : CEvent
{
    /// <summary>
    /// The list is passed by reference; listeners that change it change what every other listener
    /// sees.
    /// </summary>
    public List<StatisticValue> m_StatisticList { get; private set; }
    public CFabEvent_GetPlayerStatisticsSuccess(List<StatisticValue> statisticList)
    {
        m_StatisticList = statisticList;
    }
}

/// <summary>
/// Get User Profile Event
/// </summary>
public class CFabEvent_GetPlayerProfileSuccess : CEvent
{
    public PlayerProfileModel m_PlayerProfile { get; private set; }
    public CFabEvent_GetPlayerProfileSuccess(PlayerProfileModel PlayerProfile)
    {
        m_PlayerProfile = PlayerProfile;
    }
}

/// <summary>
/// Leaderboard Download Success Result Event
/// </summary>
public class CFabEvent_GetLeaderboardSuccess : CEvent
{
    /// <summary>
    /// Entries as delivered for one leaderboard request; the event does not say which leaderboard
    /// they came from.
    /// </summary>
    public List<PlayerLeaderboardEntry> m_LeaderboardDataList { get; private set; }
    public CFabEvent_GetLeaderboardSuccess(List<PlayerLeaderboardEntry> leaderboardDataList)
    {
        m_LeaderboardDataList = leaderboardDataList;
    }
}

/// <summary>
/// Creator Accepting a user event to join lobby
/// </summary>
public class CFabEvent_CreatorAcceptJoinerResult: CEvent
{
    /// <summary>
    /// The parameter shares the property's name, so this. is needed to assign the property and not
    /// the parameter.
    /// </summary>
    public string m_JoinerID { get; private set; }
    public bool m_CanJoin { get; private set; }
    public CFabEvent_CreatorAcceptJoinerResult(string m_JoinerID, bool canJoin)
    {
        this.m_JoinerID = m_JoinerID;
        this.m_CanJoin = canJoin;
    }
}
