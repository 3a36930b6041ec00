using System;
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The game's side of the backend. At start it logs in with the device's id and, once the save has
/// loaded, loads the online data: the time away, the tag-team membership (from the player's tags),
/// the championship tier, round and players, the open tag teams and the defended count; then it
/// queues CFabEvent_FinishPlayfabDataLoading. It is kept through scene loads, and each later menu
/// scene has it load the online data again.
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
    /// <summary>
    /// The number of players in the round, the player included.
    /// </summary>
    public static int m_ChampMaxPlayerCountPublic;
    /// <summary>
    /// The player's place in the round by wins, from 0.
    /// </summary>
    public static int m_ChampPlayerRanking;
    /// <summary>
    /// The tier the server holds, at least 1; it gates the crates' loot.
    /// </summary>
    public static int m_ChampionshipTier = 1;

    // A round has up to 15 players, as far as the prize bands go.
    private const int m_ChampMaxPlayerCount = 15;
    // The find-team list shows at most 10 pages of 5 teams.
    private const int m_TagTeamCreatorMaxCount = 50;

    private static double m_ServerTimeOffset;
    private static bool m_HasServerTime;
    private static bool m_HasTagTeamCreatorList;
    private static bool m_HasChampionshipInstantWin;
    private static PlayFabLogin m_KeptLogin;

    private bool m_HasGameDataLoaded;
    private bool m_HasPlayerTags;
    private bool m_HasReadOnlyData;
    private bool m_HasChampionshipRound;
    private int m_DefendCount;

    #region Login and loading
    private void Awake()
    {
        // One PlayFabLogin is kept through scene loads, as GameInstance is. The copy a later menu
        // scene brings has the kept one load the online data again, once that scene's save is in.
        if (m_KeptLogin != null && m_KeptLogin != this)
        {
            m_KeptLogin.StopAllCoroutines();
            m_KeptLogin.m_HasGameDataLoaded = false;
            m_KeptLogin.StartCoroutine(m_KeptLogin.LoadOnlineData());
            Destroy(gameObject);
            return;
        }
        m_KeptLogin = this;
        DontDestroyOnLoad(gameObject);

        m_HasLogin = false;
        m_HasServerTime = false;
        m_TagPartnerID = "";
        m_TagPartnerRobotsData = new PlayerCustomPlayfabData();
        m_TagTeamPartnerMachineData = new CustomMachineData();
    }

    private void Start()
    {
        if (m_KeptLogin != this)
        {
            return;
        }

        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest() { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true },
        result =>
        {
            m_PlayerPlayFabID = result.PlayFabId;
            m_HasLogin = true;
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
            CEventManager.QueueEvent(new CFabEvent_LoginFailed(error));
        });

        StartCoroutine(LoadOnlineData());
    }

    IEnumerator LoadOnlineData()
    {
        m_FinishedAllDataLoading = false;
        m_FinishedTagTeamDataLoading = false;
        m_HasPlayerTags = false;
        m_HasReadOnlyData = false;
        m_HasChampionshipRound = false;
        m_HasTagTeamCreatorList = false;
        // The membership comes again from the player's tags.
        m_TagTeamMembership = ETagTeamMembership.None;

        // The online data is weighed against the save (tier, robot, saved time), so both must be in.
        while (!m_HasLogin || !m_HasGameDataLoaded)
            yield return null;

        // The time away counts once, at the start; while the game runs, CGameManager counts it.
        if (!m_HasServerTime)
        {
            GetGameStartTimestamp();
        }
        UpdateUserDisplayName(CPlayerData.PlayerName);
        UpdateUserMachineData();
        PlayFabFriendGroup.GetPlayerTags(m_PlayerPlayFabID);
        GetUserReadOnlyData();
        PF_GetTagTeamCreatorLeaderboard();

        // The round is judged by the server's clock, and its players are drawn once it has started.
        while (!m_HasServerTime)
            yield return null;
        GetChampionshipRound();

        while (!m_HasChampionshipRound)
            yield return null;
        GetChampionshipEloLeaderboardAroundPlayer();

        while (!m_HasPlayerTags || !m_HasReadOnlyData || !m_HasTagTeamCreatorList || !m_FinishChampWinCountLoading)
            yield return null;

        m_FinishedAllDataLoading = true;
        CEventManager.QueueEvent(new CFabEvent_FinishPlayfabDataLoading());

        if (m_DefendCount > 0)
        {
            CEventManager.QueueEvent(new CEventUI_OpenDefendedCountScreen(m_DefendCount));
        }

        // An instant win happens in the arena; the menu's championship screen shows it.
        if (m_HasChampionshipInstantWin)
        {
            m_HasChampionshipInstantWin = false;
            CEventManager.QueueEvent(new CEventPlayer_ChampionshipInstantWin());
        }
    }

    public static bool PlayerLoginIsValid()
    {
        return m_HasLogin;
    }

    /// <summary>
    /// The server's tier (at least 1); a local tier above it goes back to it. The defended count is
    /// kept for the end of loading.
    /// </summary>
    void GetUserReadOnlyData()
    {
        PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest() { PlayFabId = m_PlayerPlayFabID },
        result =>
        {
            m_ChampionshipTier = Math.Max(1, ReadNumber(result.Data, "ChampionshipTier"));
            m_DefendCount = ReadNumber(result.Data, "DefendQuickFightCount");

            if (CPlayerData.PlayerRank > m_ChampionshipTier)
            {
                CPlayerData.PlayerRank = m_ChampionshipTier;
                CEventManager.QueueEvent(new CEventPlayer_TierMoreThanServer());
            }
            m_HasReadOnlyData = true;
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    static int ReadNumber(Dictionary<string, UserDataRecord> data, string key)
    {
        return data.ContainsKey(key) ? int.Parse(data[key].Value) : 0;
    }

    /// <summary>
    /// A round lasts until the UTC midnight after its start, so a round started on an earlier day
    /// has reached its end. A player without a round starts one.
    /// </summary>
    void GetChampionshipRound()
    {
        PlayFabClientAPI.GetUserData(new GetUserDataRequest() { PlayFabId = m_PlayerPlayFabID, Keys = new List<string>() { "ChampionshipTimestamp" } },
        result =>
        {
            if (!result.Data.ContainsKey("ChampionshipTimestamp"))
            {
                SetServerTimestamp();
            }
            else if (new DateTime(1970, 1, 1).AddSeconds(Convert.ToDouble(result.Data["ChampionshipTimestamp"].Value)).Date < GetServerTime().Date)
            {
                CEventManager.QueueEvent(new CEventPlayer_ChampionshipTimeReachedNextRound());
            }
            m_HasChampionshipRound = true;
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }
    #endregion

    #region Time
    static DateTime GetServerTime()
    {
        return DateTime.UtcNow.AddSeconds(m_ServerTimeOffset);
    }

    static double GetServerUnixTime()
    {
        return CSingleton<CGameManager>.Instance.DateTimeToUnixTimestamp(GetServerTime());
    }

    /// <summary>
    /// Queues CFabEvent_EvaluateTimePassed with the seconds since the game last saved ("SavedTime";
    /// 0 without one), by the server's clock.
    /// </summary>
    public static void GetGameStartTimestamp()
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.GetTime(new GetTimeRequest(),
        result =>
        {
            m_ServerTimeOffset = (result.Time - DateTime.UtcNow).TotalSeconds;
            m_HasServerTime = true;

            int timePassed = 0;
            if (PlayerPrefs.GetString("SavedTime") != "")
            {
                timePassed = (int)(GetServerUnixTime() - Convert.ToDouble(PlayerPrefs.GetString("SavedTime")));
            }
            CEventManager.QueueEvent(new CFabEvent_EvaluateTimePassed(timePassed));
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// Called as the game saves: the time the next start counts the time away from, and the
    /// player's robot for other players to fight.
    /// </summary>
    public static void SetGameStartTimestamp()
    {
        PlayerPrefs.SetString("SavedTime", GetServerUnixTime().ToString());
        UpdateUserMachineData();
    }

    /// <summary>
    /// Starts a new championship round at the server's time: its start goes to the player's data
    /// and the player's round wins (the ChampionshipElo statistic) start again from 0.
    /// </summary>
    public static void SetServerTimestamp()
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        UpdateUserData("ChampionshipTimestamp", GetServerUnixTime().ToString(), UserDataPermission.Private);
        UpdateStatistic("ChampionshipElo", 0);
    }
    #endregion

    #region Player
    public static void UpdateUserDisplayName(string displayName)
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest() { DisplayName = displayName },
        result =>
        {
            Debug.Log("Display name " + result.DisplayName);
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// Queues CFabEvent_GetPlayerProfileSuccess with the player's id and display name.
    /// </summary>
    public static void PF_GetPlayerProfile(string playfabID)
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.GetPlayerProfile(new GetPlayerProfileRequest() { PlayFabId = playfabID },
        result =>
        {
            CEventManager.QueueEvent(new CFabEvent_GetPlayerProfileSuccess(result.PlayerProfile));
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
            CEventManager.QueueEvent(new CFabEvent_DisplayError(error));
        });
    }

    /// <summary>
    /// A new player on the server: its statistics, data, tier and tags are wiped by the cloud.
    /// </summary>
    public static void ResetAllPlayerData()
    {
        m_ChampionshipTier = 1;
        ExecuteCloudScript("ResetAllPlayerData", new { }, functionResult => { });
    }

    static void UpdateUserData(string key, string value, UserDataPermission permission)
    {
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest() { Data = new Dictionary<string, string>() { { key, value } }, Permission = permission },
        result =>
        {
            Debug.Log("Updated user data " + key);
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    static void UpdateStatistic(string statisticName, int value)
    {
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest() { Statistics = new List<StatisticUpdate>() { new StatisticUpdate() { StatisticName = statisticName, Value = value } } },
        result =>
        {
            Debug.Log("Updated statistic " + statisticName + " " + value);
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// Runs a cloud function, prints its logs and hands on what it returned.
    /// </summary>
    static void ExecuteCloudScript(string functionName, object functionParameter, Action<object> onResult)
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = functionName,
            FunctionParameter = functionParameter,
            GeneratePlayStreamEvent = true,
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            onResult(result.FunctionResult);
        }, (error) =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }
    #endregion

    #region Robots
    /// <summary>
    /// Publishes the equipped robot as "MachineData" (what quick-fight and championship opponents
    /// meet) and as "MachineData" with its machine index (what a tag-team partner fights beside).
    /// </summary>
    public static void UpdateUserMachineData()
    {
        if (!PlayerLoginIsValid() || CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            return;
        }

        CustomMachineData machine = new CustomMachineData();
        machine.m_Name = CPlayerData.RobotName;
        machine.m_OwnerName = CPlayerData.PlayerName;
        machine.level = CPlayerData.Core.m_Level;
        // CPartGenerator reads the grade and the stars back out of this one number.
        machine.stars = CPlayerData.Core.m_PartGrade * 5 + CPlayerData.Core.m_StarsAmount;
        machine.core = CPlayerData.Core.m_CoreIndex;
        machine.head = CPlayerData.Head.m_HeadIndex;
        machine.arm = CPlayerData.Arm.m_ArmIndex;
        machine.leg = CPlayerData.Leg.m_LegIndex;
        machine.LWeapon = CPlayerData.LWeapon.m_WeaponIndex;
        machine.RWeapon = CPlayerData.RWeapon.m_WeaponIndex;
        machine.LShoulderWeapon = CPlayerData.LShoulderWeapon.m_WeaponIndex;
        machine.RShoulderWeapon = CPlayerData.RShoulderWeapon.m_WeaponIndex;
        machine.chip = CPlayerData.Chip.m_ChipIndex;
        machine.chip2 = CPlayerData.Chip2.m_ChipIndex;
        machine.chip3 = CPlayerData.Chip3.m_ChipIndex;
        machine.LWeaponAtk = CPlayerData.LWeapon.GetMinDamageTotal();
        machine.RWeaponAtk = CPlayerData.RWeapon.GetMinDamageTotal();
        machine.LShoulderWeaponAtk = CPlayerData.LShoulderWeapon.GetMinDamageTotal();
        machine.RShoulderWeaponAtk = CPlayerData.RShoulderWeapon.GetMinDamageTotal();
        machine.HP = CPlayerData.HP;
        machine.EN = CPlayerData.Energy;
        machine.ENMax = CPlayerData.EnergyMax;
        machine.AtkTotal = CPlayerData.AtkPower;
        machine.isRealPlayerData = true;

        string machineJson = JsonUtility.ToJson(machine);
        UpdateUserData("MachineData", machineJson, UserDataPermission.Public);
        UpdateUserData("MachineData" + CPlayerData.m_CurrentSelectedMachineIndex, machineJson, UserDataPermission.Public);
    }

    /// <summary>
    /// Hands on the robot a player published under the key; one who never did gives the empty
    /// machine, which is not real player data.
    /// </summary>
    static void GetUserMachineData(string playfabID, string key, Action<CustomMachineData> onLoaded)
    {
        PlayFabClientAPI.GetUserData(new GetUserDataRequest() { PlayFabId = playfabID, Keys = new List<string>() { key } },
        result =>
        {
            CustomMachineData machine = new CustomMachineData();
            if (result.Data.ContainsKey(key))
            {
                machine = JsonUtility.FromJson<CustomMachineData>(result.Data[key].Value);
            }
            onLoaded(machine);
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }
    #endregion

    #region Quick fight
    /// <summary>
    /// Picks the opponent among the other players of the player's championship round and loads
    /// their robot; without one, the arena builds a generated robot.
    /// </summary>
    public static void RandomizeQuickFightOpponent()
    {
        m_QuickFightPlayerData = new PlayerCustomPlayfabData();
        m_QuickFightMachineData = new CustomMachineData();

        List<PlayerCustomPlayfabData> opponents = GetChampionshipOpponents();
        if (!PlayerLoginIsValid() || opponents.Count == 0)
        {
            return;
        }

        m_QuickFightPlayerData = opponents[UnityEngine.Random.Range(0, opponents.Count)];
        GetUserMachineData(m_QuickFightPlayerData.playfabID, "MachineData", machine =>
        {
            m_QuickFightMachineData = machine;
        });
    }

    /// <summary>
    /// A player whose robot won a fight while they were away gets it counted on the server (the
    /// count goes back down by what the defended count screen has shown).
    /// </summary>
    public static void PF_AddUserDefendQuickFightCount(string playfabID, int amount)
    {
        ExecuteCloudScript("AddUserDefendQuickFightCount", new { playfabID = playfabID, amount = amount }, functionResult => { });
    }
    #endregion

    #region Championship
    public static void AddUserReadOnlyChampionshipTier()
    {
        ExecuteCloudScript("AddUserReadOnlyChampionshipTier", new { }, functionResult =>
        {
            m_ChampionshipTier = Convert.ToInt32(functionResult);
        });
    }

    /// <summary>
    /// Reincarnation: the server raises the mastery level and puts the tier back to 1.
    /// </summary>
    public static void AddUserReadOnlyMasteryLevel()
    {
        ExecuteCloudScript("AddUserReadOnlyMasteryLevel", new { }, functionResult =>
        {
            m_ChampionshipTier = 1;
        });
    }

    /// <summary>
    /// Loads the players of the player's round with their win counts. A round keeps its players
    /// (the local cache, emptied when a round ends); with an empty cache they are drawn from the
    /// ChampionshipElo leaderboard around the player.
    /// </summary>
    public void GetChampionshipEloLeaderboardAroundPlayer()
    {
        m_FinishChampWinCountLoading = false;

        if (CPlayerData.m_ChampionshipPlayersListLocalCache.Count > 0)
        {
            UpdateChampionshipPlayerDataList();
            m_FinishChampWinCountLoading = true;
            return;
        }

        PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest() { StatisticName = "ChampionshipElo", MaxResultsCount = m_ChampMaxPlayerCount },
        result =>
        {
            CPlayerData.m_ChampionshipPlayersListLocalCache.Clear();
            CPlayerData.m_ChampPlayfabDataListCache.Clear();

            for (int i = 0; i < result.Leaderboard.Count; i++)
            {
                PlayerLeaderboardEntry entry = result.Leaderboard[i];
                CPlayerData.m_ChampionshipPlayersListLocalCache.Add(new ChampionshipPlayerData() { name = entry.DisplayName, playfabID = entry.PlayFabId, winCount = entry.StatValue, isPlayer = entry.PlayFabId == m_PlayerPlayFabID });
                CPlayerData.m_ChampPlayfabDataListCache.Add(new PlayerCustomPlayfabData() { playfabID = entry.PlayFabId, playerName = entry.DisplayName });
            }

            UpdateChampionshipPlayerDataList();
            m_FinishChampWinCountLoading = true;
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// The round as shown: copies of the cache (CGameMode adds to the player's row itself), sorted
    /// by wins, with the player's place and the round's size; the championship screen redraws.
    /// </summary>
    static void UpdateChampionshipPlayerDataList()
    {
        m_ChampionshipPlayerDataList.Clear();
        for (int i = 0; i < CPlayerData.m_ChampionshipPlayersListLocalCache.Count; i++)
        {
            ChampionshipPlayerData cached = CPlayerData.m_ChampionshipPlayersListLocalCache[i];
            m_ChampionshipPlayerDataList.Add(new ChampionshipPlayerData() { name = cached.name, playfabID = cached.playfabID, winCount = cached.winCount, isPlayer = cached.playfabID == m_PlayerPlayFabID });
        }
        m_ChampionshipPlayerDataList.Sort();

        for (int i = 0; i < m_ChampionshipPlayerDataList.Count; i++)
        {
            m_ChampionshipPlayerDataList[i].ranking = i;
        }
        m_ChampPlayerRanking = m_ChampionshipPlayerDataList.FindIndex(player => player.isPlayer);
        m_ChampMaxPlayerCountPublic = m_ChampionshipPlayerDataList.Count;

        CEventManager.QueueEvent(new CEventPlayer_RefreshChampionshipUI());
    }

    static List<PlayerCustomPlayfabData> GetChampionshipOpponents()
    {
        return CPlayerData.m_ChampPlayfabDataListCache.FindAll(player => player.playfabID != m_PlayerPlayFabID);
    }

    /// <summary>
    /// The opponent of the round's fight at that index (the round's other players in turn) and the
    /// robot they published.
    /// </summary>
    public static void SetChampionshipFightOpponent(int index)
    {
        m_ChampionshipOpponentPlayerData = new PlayerCustomPlayfabData();
        m_ChampionshipMachineData = new CustomMachineData();

        List<PlayerCustomPlayfabData> opponents = GetChampionshipOpponents();
        if (!PlayerLoginIsValid() || index < 0 || index >= opponents.Count)
        {
            return;
        }

        m_ChampionshipOpponentPlayerData = opponents[index];
        GetUserMachineData(m_ChampionshipOpponentPlayerData.playfabID, "MachineData", machine =>
        {
            m_ChampionshipMachineData = machine;
        });
    }

    /// <summary>
    /// Adds wins to a player of the round in the local cache; the server holds only the player's
    /// own, sent by UpdateChampionshipWinCountDisplayData.
    /// </summary>
    public static void AddChampionshipWinCountCache(string playfabID, int amount)
    {
        ChampionshipPlayerData player = CPlayerData.m_ChampionshipPlayersListLocalCache.Find(cached => cached.playfabID == playfabID);
        if (player != null)
        {
            player.winCount += amount;
        }
    }

    /// <summary>
    /// After a round's fights: the player's win count goes to the server and the round as shown is
    /// rebuilt from the cache.
    /// </summary>
    public static void UpdateChampionshipWinCountDisplayData()
    {
        ChampionshipPlayerData player = CPlayerData.m_ChampionshipPlayersListLocalCache.Find(cached => cached.playfabID == m_PlayerPlayFabID);
        if (player != null && PlayerLoginIsValid())
        {
            UpdateStatistic("ChampionshipElo", player.winCount);
        }
        UpdateChampionshipPlayerDataList();
    }

    /// <summary>
    /// The player beat every other player of the round in the arena; the menu's championship
    /// screen ends the round as won once the menu has loaded.
    /// </summary>
    public static void ChampionshipInstantWin()
    {
        m_HasChampionshipInstantWin = true;
    }
    #endregion

    #region Tag team
    /// <summary>
    /// Loads the partner's name and the robot published for their machine index
    /// (m_TagPartnerMachineIndex), then queues CFabEvent_FinishUpdateTagRobotData.
    /// </summary>
    public static void UpdateTagTeamPartnerRobotData(string playfabID)
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        m_FinishUpdateTagRobotData = false;
        PlayFabClientAPI.GetPlayerProfile(new GetPlayerProfileRequest() { PlayFabId = playfabID },
        result =>
        {
            m_TagPartnerRobotsData = new PlayerCustomPlayfabData() { playfabID = playfabID, playerName = result.PlayerProfile.DisplayName };
            GetUserMachineData(playfabID, "MachineData" + m_TagPartnerMachineIndex, machine =>
            {
                m_TagTeamPartnerMachineData = machine;
                m_FinishUpdateTagRobotData = true;
                CEventManager.QueueEvent(new CFabEvent_FinishUpdateTagRobotData());
            });
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
            CEventManager.QueueEvent(new CFabEvent_DisplayError(error));
        });
    }

    /// <summary>
    /// A player with a team open to joiners has the TagTeamCreator statistic at 1.
    /// </summary>
    public static void PF_AddUserTeamCreatorStatistics(bool isCreator)
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        UpdateStatistic("TagTeamCreator", isCreator ? 1 : 0);
    }

    /// <summary>
    /// The open teams: the other players whose TagTeamCreator statistic is 1.
    /// </summary>
    public static void PF_GetTagTeamCreatorLeaderboard()
    {
        if (!PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest() { StatisticName = "TagTeamCreator", StartPosition = 0, MaxResultsCount = m_TagTeamCreatorMaxCount },
        result =>
        {
            m_TagTeamCreatorDataList.Clear();
            for (int i = 0; i < result.Leaderboard.Count; i++)
            {
                if (result.Leaderboard[i].StatValue > 0 && result.Leaderboard[i].PlayFabId != m_PlayerPlayFabID)
                {
                    m_TagTeamCreatorDataList.Add(new PlayerCustomPlayfabData() { playfabID = result.Leaderboard[i].PlayFabId, playerName = result.Leaderboard[i].DisplayName });
                }
            }
            m_HasTagTeamCreatorList = true;
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }
    #endregion

    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.AddListener<CFabEvent_GetPlayerTagsSuccess>(Playfab_OnGetPlayerTagsSuccess);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.RemoveListener<CFabEvent_GetPlayerTagsSuccess>(Playfab_OnGetPlayerTagsSuccess);
        }
    }

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        m_HasGameDataLoaded = true;
    }

    /// <summary>
    /// The tag-team screen sets the membership from these tags; loading only waits for them.
    /// </summary>
    private void Playfab_OnGetPlayerTagsSuccess(CFabEvent_GetPlayerTagsSuccess evt)
    {
        if (evt.m_PlayfabID == m_PlayerPlayFabID)
        {
            m_HasPlayerTags = true;
        }
    }
    #endregion
}
