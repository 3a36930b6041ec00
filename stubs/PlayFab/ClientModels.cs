// Stand-in for the PlayFab client SDK's request and result models: the fields the game reads and sets.
using System.Collections.Generic;

namespace PlayFab
{
    /// <summary>
    /// This stub's error carries only ErrorMessage, while the SDK's PlayFabError also carries an
    /// error code, HTTP status and error details.
    /// </summary>
    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public interface ITransportPlugin { }
    public interface IPlayFabPlugin { }
}

namespace PlayFab.ClientModels
{
    public enum UserDataPermission { Private, Public }

    public class LogStatement
    {
        public string Level;
        public string Message;
    }

    public class ExecuteCloudScriptRequest
    {
        public string FunctionName;
        public object FunctionParameter;
        public bool? GeneratePlayStreamEvent;
    }
    public class ExecuteCloudScriptResult
    {
        public object FunctionResult;
        public List<LogStatement> Logs = new List<LogStatement>();
    }

    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
    }
    /// <summary>
    /// The SDK's LoginResult also returns a session ticket and other login data. This stub gives
    /// only the id and the NewlyCreated flag.
    /// </summary>
    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
    }
    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { public string DisplayName; }
    public class GetPlayerProfileRequest { public string PlayFabId; }
    public class GetPlayerProfileResult { public PlayerProfileModel PlayerProfile; }
    public class GetTimeRequest { }
    public class GetTimeResult { public System.DateTime Time; }
    public class RegisterPlayFabUserResult
    {
        public string PlayFabId;
    }
    public class UserAccountInfo
    {
        public string PlayFabId;
        public string DisplayName;
    }
    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }
    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
    }
    public class GetLeaderboardAroundPlayerRequest
    {
        public string StatisticName;
        public string PlayFabId;
        public int? MaxResultsCount;
    }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard = new List<PlayerLeaderboardEntry>(); }
    public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard = new List<PlayerLeaderboardEntry>(); }

    public class UserDataRecord
    {
        public string Value;
        public System.DateTime LastUpdated;
        public UserDataPermission? Permission;
    }
    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public UserDataPermission? Permission;
    }
    public class UpdateUserDataResult { }
    public class GetUserDataRequest
    {
        public string PlayFabId;
        public List<string> Keys;
    }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>(); }

    public class PlayerProfileModel
    {
        public string PlayerId;
        public string DisplayName;
    }
    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int StatValue;
        public int Position;
    }

    public class GetPlayerTagsRequest { public string PlayFabId; }
    public class GetPlayerTagsResult
    {
        public string PlayFabId;
        public List<string> Tags = new List<string>();
    }

    public class RemoveFriendRequest { public string FriendPlayFabId; }
    public class RemoveFriendResult { }
    public class GetFriendsListRequest
    {
        public bool? IncludeFacebookFriends;
        public bool? IncludeSteamFriends;
    }
    public class FriendInfo
    {
        public string FriendPlayFabId;
        public string TitleDisplayName;
        public List<string> Tags = new List<string>();
    }
    public class GetFriendsListResult
    {
        public List<FriendInfo> Friends = new List<FriendInfo>();
    }
    public class SetFriendTagsRequest
    {
        public string FriendPlayFabId;
        public List<string> Tags;
    }
    public class SetFriendTagsResult { }

    public class CreateSharedGroupRequest { public string SharedGroupId; }
    public class CreateSharedGroupResult { public string SharedGroupId; }
    public class AddSharedGroupMembersRequest
    {
        public string SharedGroupId;
        public List<string> PlayFabIds;
    }
    public class AddSharedGroupMembersResult { }
    public class RemoveSharedGroupMembersRequest
    {
        public string SharedGroupId;
        public List<string> PlayFabIds;
    }
    public class RemoveSharedGroupMembersResult { }
    public class UpdateSharedGroupDataRequest
    {
        public string SharedGroupId;
        public Dictionary<string, string> Data;
        public UserDataPermission? Permission;
    }
    public class UpdateSharedGroupDataResult { }
    public class GetSharedGroupDataRequest
    {
        public string SharedGroupId;
        public bool? GetMembers;
    }
    public class SharedGroupDataRecord
    {
        public string Value;
        public string LastUpdatedBy;
        public UserDataPermission? Permission;
    }
    public class GetSharedGroupDataResult
    {
        public Dictionary<string, SharedGroupDataRecord> Data = new Dictionary<string, SharedGroupDataRecord>();
        public List<string> Members = new List<string>();
    }
}
