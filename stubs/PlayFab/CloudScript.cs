// Stand-in for the title's cloud functions (what the uploaded cloud script does): each handler runs
// against the in-memory backend as the calling player, with the call's FunctionParameter as args.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlayFab.ClientModels;

namespace PlayFab
{
    internal static class CloudScript
    {
        /// <summary>The tags that make a player part of a tag team, in any state.</summary>
        static readonly string[] m_TeamTags = { "TagTeamCreator", "TagTeamJoiner", "TagTeamCreatorPending", "TagTeamJoinerPending", "HasJoinedTagTeam" };

        /// <summary>One call: the player who made it, its arguments and the log lines it returns.</summary>
        class Call
        {
            public PlayFabBackend.Account Caller;
            public object Args;
            public readonly List<LogStatement> Logs = new List<LogStatement>();

            public object Arg(string name)
            {
                return Args?.GetType().GetProperty(name)?.GetValue(Args);
            }
            public string Text(string name) { return Arg(name) as string; }
            public int Number(string name) { return Convert.ToInt32(Arg(name)); }
            public List<string> List(string name) { return (Arg(name) as IEnumerable<string>)?.ToList() ?? new List<string>(); }
            public PlayFabBackend.Account Player(string name) { return PlayFabBackend.Player(Text(name)); }
            public void Log(string message) { Logs.Add(new LogStatement { Level = "Info", Message = message }); }
        }

        /// <summary>Runs the handler of that name; a name the script lacks is refused.</summary>
        public static ExecuteCloudScriptResult Execute(PlayFabBackend.Account caller, string functionName, object args)
        {
            MethodInfo handler = typeof(CloudScript).GetMethod(functionName ?? "", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(Call) });
            if (handler == null)
                throw new PlayFabBackend.Refusal("CloudScriptNotFound: no function named " + functionName);

            Call call = new Call { Caller = caller, Args = args };
            try
            {
                object result = handler.Invoke(null, new object[] { call });
                return new ExecuteCloudScriptResult { FunctionResult = result, Logs = call.Logs };
            }
            catch (TargetInvocationException e) when (e.InnerException is PlayFabBackend.Refusal)
            {
                throw e.InnerException;
            }
        }

        static void AddTags(PlayFabBackend.Account player, IEnumerable<string> tags)
        {
            foreach (string tag in tags)
                if (!player.Tags.Contains(tag))
                    player.Tags.Add(tag);
        }

        static int ReadOnlyNumber(PlayFabBackend.Account player, string key, int missing)
        {
            UserDataRecord record;
            return player.ReadOnlyData.TryGetValue(key, out record) ? int.Parse(record.Value) : missing;
        }

        static void SetReadOnlyNumber(PlayFabBackend.Account player, string key, int value)
        {
            PlayFabBackend.WriteData(player.ReadOnlyData, new Dictionary<string, string> { { key, value.ToString() } }, UserDataPermission.Private);
        }

        #region Player tags
        static object AddPlayerTagServerCall(Call call)
        {
            AddTags(call.Caller, new[] { call.Text("tagName") });
            return null;
        }

        static object RemovePlayerTagServerCall(Call call)
        {
            call.Caller.Tags.Remove(call.Text("tagName"));
            return null;
        }
        #endregion

        #region Friends
        /// <summary>A friend request: each becomes the other's friend, tagged requester and requestee.</summary>
        static object AddFriendServerCall(Call call)
        {
            return SetFriendship(call, "requester", "requestee", false);
        }

        /// <summary>Accepting a request: both sides are tagged confirmed.</summary>
        static object SetFriendTagsServerCall(Call call)
        {
            return SetFriendship(call, "confirmed", "confirmed", true);
        }

        /// <summary>Declining a request or ending a friendship: both sides forget the other.</summary>
        static object RemoveFriendServerCall(Call call)
        {
            return SetFriendship(call, null, null, false);
        }

        /// <summary>Both sides of the friendship get their tag, or forget the other for a null tag.</summary>
        static object SetFriendship(Call call, string requesterTag, string friendTag, bool mustBeRequested)
        {
            PlayFabBackend.Account requester = call.Player("requesterPlayfabID");
            PlayFabBackend.Account friend = call.Player("friendPlayfabID");
            if (mustBeRequested && (!requester.Friends.ContainsKey(friend.PlayFabId) || !friend.Friends.ContainsKey(requester.PlayFabId)))
                throw new PlayFabBackend.Refusal("AccountNotFound: no friend request between these players");
            SetFriend(requester, friend.PlayFabId, requesterTag);
            SetFriend(friend, requester.PlayFabId, friendTag);
            return null;
        }

        static void SetFriend(PlayFabBackend.Account player, string friendID, string tag)
        {
            if (tag == null)
                player.Friends.Remove(friendID);
            else
                player.Friends[friendID] = new List<string> { tag };
        }
        #endregion

        #region Shared groups
        /// <summary>Creates the group with the joiner as its member.</summary>
        static object CreateSharedGroupServer(Call call)
        {
            PlayFabBackend.Account joiner = call.Player("joinerID");
            PlayFabBackend.CreateGroup(call.Text("groupID")).Members.Add(joiner.PlayFabId);
            return null;
        }

        static object AddSharedGroupMembersServer(Call call)
        {
            PlayFabBackend.AddMembers(PlayFabBackend.Group(call.Text("groupID")), call.List("ids"));
            return null;
        }

        static object RemoveSharedGroupMembersServer(Call call)
        {
            PlayFabBackend.RemoveMembers(call.Text("groupID"), call.List("ids"));
            return null;
        }
        #endregion

        #region Tag team
        /// <summary>
        /// The creator (caller) accepts an applicant: refused (false) when the joiner already has a
        /// team (holds one of tagNames) or is no longer in the group. Otherwise both players get
        /// tagNames and the group records CreatorID, PartnerID, the team name (tagName) and, as
        /// JoinerMachineIndex, the machine the joiner applied with (JoinerMachineIndex_&lt;joinerID&gt;).
        /// </summary>
        static object TagTeamCreatorAcceptJoiner(Call call)
        {
            PlayFabBackend.SharedGroup group = PlayFabBackend.Group(call.Text("groupID"));
            PlayFabBackend.Account joiner = call.Player("joinerID");
            List<string> tagNames = call.List("tagNames");

            if (tagNames.Any(joiner.Tags.Contains) || !group.Members.Contains(joiner.PlayFabId))
            {
                call.Log(joiner.PlayFabId + " already has a team or left the group");
                return false;
            }

            AddTags(joiner, tagNames);
            AddTags(call.Caller, tagNames);
            SharedGroupDataRecord machine;
            group.Data.TryGetValue("JoinerMachineIndex_" + joiner.PlayFabId, out machine);
            PlayFabBackend.SetGroupData(group, call.Caller, new Dictionary<string, string>
            {
                { "CreatorID", call.Caller.PlayFabId },
                { "PartnerID", joiner.PlayFabId },
                { "TagTeamName", call.Text("tagName") },
                { "JoinerMachineIndex", machine?.Value }
            }, UserDataPermission.Public);
            return true;
        }

        /// <summary>
        /// The joiner (caller) applies to the group: refused (false) when the caller already has a
        /// team (holds one of tagNames) or the group's team is already formed. Otherwise the caller
        /// is among the group's members, for its creator to accept.
        /// </summary>
        static object TagTeamJoinerJoinTeam(Call call)
        {
            PlayFabBackend.SharedGroup group = PlayFabBackend.Group(call.Text("groupID"));

            if (call.List("tagNames").Any(call.Caller.Tags.Contains) || group.Data.ContainsKey("PartnerID"))
            {
                call.Log(call.Caller.PlayFabId + " already has a team or the team is full");
                return false;
            }

            PlayFabBackend.AddMembers(group, new[] { call.Caller.PlayFabId });
            return true;
        }

        /// <summary>
        /// Ends the team for both: the caller and the other player lose their team tags and leave
        /// the group (myID), whose CreatorID and PartnerID go, so the other's next poll finds no team.
        /// </summary>
        static object TagTeamLeaveTeam(Call call)
        {
            PlayFabBackend.Account other = PlayFabBackend.Find(call.Text("otherID"));
            List<string> leaving = new List<string> { call.Caller.PlayFabId };
            call.Caller.Tags.RemoveAll(m_TeamTags.Contains);
            if (other != null)
            {
                other.Tags.RemoveAll(m_TeamTags.Contains);
                leaving.Add(other.PlayFabId);
            }

            PlayFabBackend.SharedGroup group = PlayFabBackend.FindGroup(call.Text("myID"));
            if (group != null)
            {
                group.Data.Remove("CreatorID");
                group.Data.Remove("PartnerID");
                PlayFabBackend.RemoveMembers(call.Text("myID"), leaving);
            }
            return null;
        }
        #endregion

        #region Championship and quick fight
        /// <summary>The server's championship tier goes up one (from 1); returns the new tier.</summary>
        static object AddUserReadOnlyChampionshipTier(Call call)
        {
            int tier = ReadOnlyNumber(call.Caller, "ChampionshipTier", 1) + 1;
            SetReadOnlyNumber(call.Caller, "ChampionshipTier", tier);
            return tier;
        }

        /// <summary>Reincarnation: the mastery level goes up one and the tier starts again at 1; returns the new level.</summary>
        static object AddUserReadOnlyMasteryLevel(Call call)
        {
            int masteryLevel = ReadOnlyNumber(call.Caller, "MasteryLevel", 0) + 1;
            SetReadOnlyNumber(call.Caller, "MasteryLevel", masteryLevel);
            SetReadOnlyNumber(call.Caller, "ChampionshipTier", 1);
            return masteryLevel;
        }

        /// <summary>Adds to a player's count of quick fights their robot won in their absence (never below 0); returns it.</summary>
        static object AddUserDefendQuickFightCount(Call call)
        {
            PlayFabBackend.Account player = call.Player("playfabID");
            int count = Math.Max(0, ReadOnlyNumber(player, "DefendQuickFightCount", 0) + call.Number("amount"));
            SetReadOnlyNumber(player, "DefendQuickFightCount", count);
            return count;
        }

        /// <summary>A new-player state: the caller's statistics, data, read-only data and tags go; the account and name stay.</summary>
        static object ResetAllPlayerData(Call call)
        {
            call.Caller.Statistics.Clear();
            call.Caller.UserData.Clear();
            call.Caller.ReadOnlyData.Clear();
            call.Caller.Tags.Clear();
            return null;
        }
        #endregion
    }
}
