// Stand-in for the PlayFab backend: one store (accounts, statistics and leaderboards, user data,
// player tags, friends, shared groups), kept in a file between starts as a server keeps its
// accounts, behind PlayFabClientAPI, with the session of the last login, and the delivery of
// results later, on the main loop, as the SDK does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// The backend's store. Requests are carried out in the order they are made; their callbacks
    /// come on a later frame. The store is read from its file at its first use and written to it
    /// when a request changes it; the file is the PLAYFAB_STORE_PATH environment variable, else
    /// PlayFabStore.json in the game's data folder. Reset drops what is in memory (a new process:
    /// the next use reads the file again).
    /// </summary>
    public static class PlayFabBackend
    {
        /// <summary>Player tags come back as "title.&lt;TitleId&gt;.&lt;tag&gt;".</summary>
        public const string TitleId = "5F2A";

        internal class Account
        {
            public string PlayFabId;
            public string CustomId;
            public string DisplayName;
            public readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public readonly Dictionary<string, UserDataRecord> UserData = new Dictionary<string, UserDataRecord>();
            public readonly Dictionary<string, UserDataRecord> ReadOnlyData = new Dictionary<string, UserDataRecord>();
            public readonly List<string> Tags = new List<string>();
            /// <summary>Friend's id to the tags set on that friend.</summary>
            public readonly Dictionary<string, List<string>> Friends = new Dictionary<string, List<string>>();
        }

        internal class SharedGroup
        {
            public readonly List<string> Members = new List<string>();
            public readonly Dictionary<string, SharedGroupDataRecord> Data = new Dictionary<string, SharedGroupDataRecord>();
        }

        /// <summary>A request the backend refuses: the caller's error callback gets the message.</summary>
        internal class Refusal : Exception
        {
            public Refusal(string message) : base(message) { }
        }

        class Pump : MonoBehaviour
        {
            void Update()
            {
                // Results of requests made while delivering wait for the next frame.
                int count = s_Pending.Count;
                for (int i = 0; i < count && s_Pending.Count > 0; i++)
                {
                    Action callback = s_Pending.Dequeue();
                    try { callback(); }
                    catch (Exception e) { EngineHost.Report(e); }
                }
            }
        }

        /// <summary>What the file holds.</summary>
        class Store
        {
            public List<Account> Accounts;
            public Dictionary<string, SharedGroup> Groups;
        }

        static readonly List<Account> s_Accounts = new List<Account>();
        static readonly Dictionary<string, SharedGroup> s_Groups = new Dictionary<string, SharedGroup>();
        static readonly Queue<Action> s_Pending = new Queue<Action>();
        static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true, PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate };
        static Pump s_Pump;
        /// <summary>The store's file, once read; and its text as last read or written.</summary>
        static string s_StorePath;
        static string s_StoreText;

        /// <summary>The player of the last login in this process.</summary>
        internal static Account Current { get; private set; }

        public static void Reset()
        {
            s_Accounts.Clear();
            s_Groups.Clear();
            s_Pending.Clear();
            Current = null;
            s_StorePath = null;
            s_StoreText = null;
        }

        static void ReadStore()
        {
            s_StorePath = Environment.GetEnvironmentVariable("PLAYFAB_STORE_PATH");
            if (string.IsNullOrEmpty(s_StorePath))
                s_StorePath = Path.Combine(Application.persistentDataPath, "PlayFabStore.json");
            if (!File.Exists(s_StorePath))
                return;
            s_StoreText = File.ReadAllText(s_StorePath);
            Store store = JsonSerializer.Deserialize<Store>(s_StoreText, s_Json);
            s_Accounts.AddRange(store.Accounts);
            foreach (KeyValuePair<string, SharedGroup> group in store.Groups)
                s_Groups[group.Key] = group.Value;
        }

        static void WriteStore()
        {
            string text = JsonSerializer.Serialize(new Store { Accounts = s_Accounts, Groups = s_Groups }, s_Json);
            if (text == s_StoreText)
                return;
            s_StoreText = text;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(s_StorePath)));
            File.WriteAllText(s_StorePath, text);
        }

        /// <summary>
        /// Carries out a request now and hands its result or refusal to the callbacks on a later
        /// frame. A pump the engine destroyed went with its process: that process's pending results
        /// and session are gone.
        /// </summary>
        internal static void Call<TResult>(Func<TResult> request, Action<TResult> resultCallback, Action<PlayFabError> errorCallback, bool needsLogin = true)
        {
            if (s_Pump == null)
            {
                if (!ReferenceEquals(s_Pump, null))
                {
                    s_Pending.Clear();
                    Current = null;
                }
                GameObject pumpObject = new GameObject("PlayFabBackend");
                UnityEngine.Object.DontDestroyOnLoad(pumpObject);
                s_Pump = pumpObject.AddComponent<Pump>();
            }

            if (s_StorePath == null)
                ReadStore();

            TResult result = default(TResult);
            PlayFabError error = null;
            try
            {
                if (needsLogin && Current == null)
                    throw new Refusal("Must be logged in to call this method");
                result = request();
            }
            catch (Refusal refusal)
            {
                error = new PlayFabError { ErrorMessage = refusal.Message };
            }
            WriteStore();

            s_Pending.Enqueue(() =>
            {
                if (error == null) resultCallback?.Invoke(result);
                else errorCallback?.Invoke(error);
            });
        }

        internal static LoginResult Login(string customId, bool createAccount)
        {
            if (string.IsNullOrEmpty(customId))
                throw new Refusal("CustomId is required");
            Account account = s_Accounts.FirstOrDefault(a => a.CustomId == customId);
            bool created = account == null;
            if (created)
            {
                if (!createAccount)
                    throw new Refusal("User not found");
                account = new Account { PlayFabId = (0x3A7C0000 + s_Accounts.Count + 1).ToString("X16"), CustomId = customId };
                s_Accounts.Add(account);
            }
            Current = account;
            return new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created };
        }

        internal static Account Find(string playFabId)
        {
            return s_Accounts.FirstOrDefault(a => a.PlayFabId == playFabId);
        }

        internal static Account Player(string playFabId)
        {
            return Find(playFabId) ?? throw new Refusal("AccountNotFound: " + playFabId);
        }

        /// <summary>Players holding the statistic, highest first; equal values keep the order the accounts were made.</summary>
        internal static List<PlayerLeaderboardEntry> Leaderboard(string statisticName)
        {
            return s_Accounts.Where(a => a.Statistics.ContainsKey(statisticName))
                .OrderByDescending(a => a.Statistics[statisticName])
                .Select((a, i) => new PlayerLeaderboardEntry { PlayFabId = a.PlayFabId, DisplayName = a.DisplayName, StatValue = a.Statistics[statisticName], Position = i })
                .ToList();
        }

        /// <summary>The window of up to max entries with the player in the middle (the top ones when the player has no value).</summary>
        internal static List<PlayerLeaderboardEntry> LeaderboardAround(string statisticName, string playFabId, int max)
        {
            List<PlayerLeaderboardEntry> board = Leaderboard(statisticName);
            int position = board.FindIndex(e => e.PlayFabId == playFabId);
            int start = Mathf.Clamp(position - max / 2, 0, Math.Max(0, board.Count - max));
            return board.Skip(start).Take(max).ToList();
        }

        /// <summary>Records another player may read: only the Public ones.</summary>
        internal static GetUserDataResult ReadData(Dictionary<string, UserDataRecord> data, bool isOwner, List<string> keys)
        {
            GetUserDataResult result = new GetUserDataResult();
            foreach (KeyValuePair<string, UserDataRecord> record in data)
                if ((isOwner || record.Value.Permission == UserDataPermission.Public) && (keys == null || keys.Contains(record.Key)))
                    result.Data[record.Key] = record.Value;
            return result;
        }

        /// <summary>Writes the values; a null value removes its key.</summary>
        internal static void WriteData(Dictionary<string, UserDataRecord> data, Dictionary<string, string> values, UserDataPermission? permission)
        {
            foreach (KeyValuePair<string, string> value in values ?? new Dictionary<string, string>())
            {
                if (value.Value == null)
                    data.Remove(value.Key);
                else
                    data[value.Key] = new UserDataRecord { Value = value.Value, LastUpdated = DateTime.UtcNow, Permission = permission ?? UserDataPermission.Private };
            }
        }

        internal static SharedGroup FindGroup(string groupId)
        {
            SharedGroup group;
            return groupId != null && s_Groups.TryGetValue(groupId, out group) ? group : null;
        }

        internal static SharedGroup Group(string groupId)
        {
            return FindGroup(groupId) ?? throw new Refusal("SharedGroupNotFound: " + groupId);
        }

        /// <summary>Only members may change a group or its members.</summary>
        internal static SharedGroup GroupOfMember(string groupId, Account player)
        {
            SharedGroup group = Group(groupId);
            if (!group.Members.Contains(player.PlayFabId))
                throw new Refusal("NotAuthorized: not a member of " + groupId);
            return group;
        }

        internal static SharedGroup CreateGroup(string groupId)
        {
            if (string.IsNullOrEmpty(groupId) || s_Groups.ContainsKey(groupId))
                throw new Refusal("InvalidSharedGroupId: " + groupId + " is empty or in use");
            SharedGroup group = new SharedGroup();
            s_Groups[groupId] = group;
            return group;
        }

        internal static void AddMembers(SharedGroup group, IEnumerable<string> playFabIds)
        {
            foreach (string id in playFabIds ?? new List<string>())
                if (!group.Members.Contains(Player(id).PlayFabId))
                    group.Members.Add(id);
        }

        /// <summary>A group left with no members is deleted with its data.</summary>
        internal static void RemoveMembers(string groupId, IEnumerable<string> playFabIds)
        {
            SharedGroup group = FindGroup(groupId);
            if (group == null)
                return;
            group.Members.RemoveAll(id => playFabIds.Contains(id));
            if (group.Members.Count == 0)
                s_Groups.Remove(groupId);
        }

        internal static void SetGroupData(SharedGroup group, Account writer, Dictionary<string, string> values, UserDataPermission? permission)
        {
            foreach (KeyValuePair<string, string> value in values ?? new Dictionary<string, string>())
            {
                if (value.Value == null)
                    group.Data.Remove(value.Key);
                else
                    group.Data[value.Key] = new SharedGroupDataRecord { Value = value.Value, LastUpdatedBy = writer.PlayFabId, Permission = permission ?? UserDataPermission.Private };
            }
        }

        /// <summary>Anyone may read a group; non-members see only its Public data. An unknown group reads as empty.</summary>
        internal static GetSharedGroupDataResult ReadGroup(string groupId, Account reader, bool getMembers)
        {
            GetSharedGroupDataResult result = new GetSharedGroupDataResult();
            SharedGroup group = FindGroup(groupId);
            if (group == null)
                return result;
            bool isMember = group.Members.Contains(reader.PlayFabId);
            foreach (KeyValuePair<string, SharedGroupDataRecord> record in group.Data)
                if (isMember || record.Value.Permission == UserDataPermission.Public)
                    result.Data[record.Key] = record.Value;
            if (getMembers)
                result.Members.AddRange(group.Members);
            return result;
        }

        internal static List<string> TitleTags(Account player)
        {
            return player.Tags.Select(tag => "title." + TitleId + "." + tag).ToList();
        }
    }
}
