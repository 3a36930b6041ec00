// Stand-in for the PlayFab client API: the calls the game makes, carried out against the in-memory
// backend (PlayFabBackend) as the player of the last login; results come on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// Every call here takes just the request and two callbacks. The SDK's client calls also accept
    /// optional customData, handed back with the result, and extra request headers; neither exists
    /// in this stub.
    /// </summary>
    public static class PlayFabClientAPI
    {
        static PlayFabBackend.Account Me { get { return PlayFabBackend.Current; } }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => PlayFabBackend.Login(request.CustomId, request.CreateAccount == true), resultCallback, errorCallback, false);
        }

        /// <summary>Display names are 3 to 25 characters.</summary>
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                if (request.DisplayName == null || request.DisplayName.Length < 3 || request.DisplayName.Length > 25)
                    throw new PlayFabBackend.Refusal("InvalidParams: the display name must be 3 to 25 characters");
                Me.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName };
            }, resultCallback, errorCallback);
        }

        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.Account player = PlayFabBackend.Player(request.PlayFabId ?? Me.PlayFabId);
                return new GetPlayerProfileResult { PlayerProfile = new PlayerProfileModel { PlayerId = player.PlayFabId, DisplayName = player.DisplayName } };
            }, resultCallback, errorCallback);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => new GetTimeResult { Time = DateTime.UtcNow }, resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                foreach (StatisticUpdate statistic in request.Statistics)
                    Me.Statistics[statistic.StatisticName] = statistic.Value;
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => new GetLeaderboardResult
            {
                Leaderboard = PlayFabBackend.Leaderboard(request.StatisticName).Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10).ToList()
            }, resultCallback, errorCallback);
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => new GetLeaderboardAroundPlayerResult
            {
                Leaderboard = PlayFabBackend.LeaderboardAround(request.StatisticName, request.PlayFabId ?? Me.PlayFabId, request.MaxResultsCount ?? 10)
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.WriteData(Me.UserData, request.Data, request.Permission);
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Another player's data: only its Public records.</summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.Account player = PlayFabBackend.Player(request.PlayFabId ?? Me.PlayFabId);
                return PlayFabBackend.ReadData(player.UserData, player == Me, request.Keys);
            }, resultCallback, errorCallback);
        }

        /// <summary>Data only the server (cloud functions) writes.</summary>
        public static void GetUserReadOnlyData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.Account player = PlayFabBackend.Player(request.PlayFabId ?? Me.PlayFabId);
                return PlayFabBackend.ReadData(player.ReadOnlyData, player == Me, request.Keys);
            }, resultCallback, errorCallback);
        }

        /// <summary>
        /// The function runs in-process through CloudScript.Execute against the local account, not
        /// on a PlayFab server.
        /// </summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => CloudScript.Execute(Me, request.FunctionName, request.FunctionParameter), resultCallback, errorCallback);
        }

        public static void GetPlayerTags(GetPlayerTagsRequest request, Action<GetPlayerTagsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.Account player = PlayFabBackend.Player(request.PlayFabId);
                return new GetPlayerTagsResult { PlayFabId = player.PlayFabId, Tags = PlayFabBackend.TitleTags(player) };
            }, resultCallback, errorCallback);
        }

        public static void RemoveFriend(RemoveFriendRequest request, Action<RemoveFriendResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                if (!Me.Friends.Remove(request.FriendPlayFabId ?? ""))
                    throw new PlayFabBackend.Refusal("AccountNotFound: not a friend");
                return new RemoveFriendResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Only PlayFab friends exist here; Facebook and Steam add none.</summary>
        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => new GetFriendsListResult
            {
                Friends = Me.Friends.Select(f => new FriendInfo { FriendPlayFabId = f.Key, TitleDisplayName = PlayFabBackend.Find(f.Key)?.DisplayName, Tags = new List<string>(f.Value) }).ToList()
            }, resultCallback, errorCallback);
        }

        public static void SetFriendTags(SetFriendTagsRequest request, Action<SetFriendTagsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                if (request.FriendPlayFabId == null || !Me.Friends.ContainsKey(request.FriendPlayFabId))
                    throw new PlayFabBackend.Refusal("AccountNotFound: not a friend");
                Me.Friends[request.FriendPlayFabId] = new List<string>(request.Tags ?? new List<string>());
                return new SetFriendTagsResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The creating player is the group's only member.</summary>
        public static void CreateSharedGroup(CreateSharedGroupRequest request, Action<CreateSharedGroupResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The stub returns the request's SharedGroupId unchanged. The PlayFab service makes up
            // an id when the request gives none.
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.CreateGroup(request.SharedGroupId).Members.Add(Me.PlayFabId);
                return new CreateSharedGroupResult { SharedGroupId = request.SharedGroupId };
            }, resultCallback, errorCallback);
        }

        public static void AddSharedGroupMembers(AddSharedGroupMembersRequest request, Action<AddSharedGroupMembersResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.AddMembers(PlayFabBackend.GroupOfMember(request.SharedGroupId, Me), request.PlayFabIds);
                return new AddSharedGroupMembersResult();
            }, resultCallback, errorCallback);
        }

        public static void RemoveSharedGroupMembers(RemoveSharedGroupMembersRequest request, Action<RemoveSharedGroupMembersResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.GroupOfMember(request.SharedGroupId, Me);
                PlayFabBackend.RemoveMembers(request.SharedGroupId, request.PlayFabIds ?? new List<string>());
                return new RemoveSharedGroupMembersResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdateSharedGroupData(UpdateSharedGroupDataRequest request, Action<UpdateSharedGroupDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() =>
            {
                PlayFabBackend.SetGroupData(PlayFabBackend.GroupOfMember(request.SharedGroupId, Me), Me, request.Data, request.Permission);
                return new UpdateSharedGroupDataResult();
            }, resultCallback, errorCallback);
        }

        public static void GetSharedGroupData(GetSharedGroupDataRequest request, Action<GetSharedGroupDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabBackend.Call(() => PlayFabBackend.ReadGroup(request.SharedGroupId, Me, request.GetMembers == true), resultCallback, errorCallback);
        }
    }
}
