/*
 * Drives the tag team screen. It mirrors the player's team membership, which is held in
 * PlayFabLogin, and reads and writes team state through PlayFab shared groups and player tags. It
 * also shows how the player's team ranks among fixed rival entries, with a countdown to a prize.
 * Server replies arrive as CEventManager events registered in OnEnable; after changing membership,
 * the button handlers and shared group replies call EvaluateMainScreenOpen, which rebuilds the
 * visible button groups. Shared group reads go through EvaluateGetSharedGroupData, throttled by
 * Update to one request every ten seconds, and Update does nothing until Init, run on the
 * game-data-loaded event, has set m_FinishLoading.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using RootMotion.Dynamics;

/// <summary>
/// Membership lives in PlayFabLogin.m_TagTeamMembership and team identity in CPlayerData, so this
/// component keeps only display state and what the last group read returned: partner, creator and
/// the other members.
/// </summary>
public class TagTeamScreen_UI: MonoBehaviour {
    /// <summary>
    /// Set by OpenScreen and CloseScreen; while false, EvaluateMainScreenOpen only hides its groups
    /// and a finished partner robot load is not shown.
    /// </summary>
    private bool m_IsScreenOpen;
    public CrateBox m_CrateManager;

    public GameObject m_MainScreenGroup;
    public GameObject m_NoTeamBtnGroup, m_HaveTeamBtnGroup, m_PendingCreatorBtnGroup, m_PendingJoinerBtnGroup;
    /// <summary>
    /// The player's robot and the partner's; EvaluateMainScreenOpen places them side by side and
    /// EvaluateMainScreenClose moves the first back.
    /// </summary>
    public GameObject m_RobotDisplay, m_RobotDisplay2;
    public GameObject m_TeamNameGroup;
    public PuppetMaster m_RobotPuppetMaster,m_RobotPuppetMaster2;
    /// <summary>
    /// Rig and weapon builders of the partner robot, fed by UpdateTagTeamRobotDisplay.
    /// </summary>
    public RobotRigSetup m_RobotRigSetupTag;
    public BuildRobotDisplayMesh m_RobotWeaponSetupTag;
    public TextMeshProUGUI m_PlayerNameText,m_TagPartnerNameText;
    public TextMeshProUGUI m_Stat_PlayerNameText, m_Stat_TagPartnerPlayerNameText,m_Stat_TeamNameText;
    public TextMeshProUGUI m_TeamNameGroupText;
    public TextMeshProUGUI m_FindTeamPageText;
    /// <summary>
    /// 1-based page of the find-team list; the maximum is recomputed in OnPressFindTeamButton and
    /// kept between 1 and 10.
    /// </summary>
    private int m_CurrentFindTeamPageNumber = 1, m_MaxFindTeamPageNumber = 10;

    /// <summary>
    /// Members of the last accepted group read other than the player; names are filled in later as
    /// profile replies arrive.
    /// </summary>
    public List<PlayFabNameID> m_PendingJoinersIDList = new List<PlayFabNameID>();
    public List<CreatorJoinerInfo_UI> m_CreatorJoinerInfoUIList;
    public List<FindTagTeamInfo_UI> m_FindTagTeamInfoList;
    /// <summary>
    /// Taken from the group's PartnerID and CreatorID keys on each reply, set to empty when a key
    /// is missing.
    /// </summary>
    private string m_PartnerID, m_CreatorID;
    private bool m_HasTeam;

    /// <summary>
    /// Gate for shared group reads: EvaluateGetSharedGroupData clears it when it passes, and Update
    /// sets it again once the timer exceeds m_CanGetSharedGrpDataTime. A read at 3 s is sent, one
    /// at 8 s is dropped, one at 14 s is sent.
    /// </summary>
    private bool m_CanGetSharedGrpData = true;
    private float m_CanGetSharedGrpDataTime = 10f;
    private float m_CanGetSharedGrpDataTimer;
    /// <summary>
    /// Slots per page, used for the creator's pending list and for the find-team rows.
    /// </summary>
    private int m_MaxPlayerUIDisplayPerPage = 5;

    public GameObject m_TagTeamStatScreenGroup;
    public GameObject m_LeaveTeamScreenGroup;
    public GameObject m_CreatorStatusScreenGroup;
    public GameObject m_FindTeamScreenGroup;
    public GameObject m_JoinerStatusScreenGroup;
    public GameObject m_CreateTeamNameScreen;


    public GameObject m_ScreenGroup;
    public GameObject m_SliderGrp;
    public GameObject m_CollectPrizeScreen;
    public List<TagTeamRanking_UI> m_RankUIList;
    /// <summary>
    /// Both names end up referring to the same list, because DisplayTagTeamDataUI assigns one to
    /// the other before sorting.
    /// </summary>
    public List<TagTeamData> m_TagTeamDataList, m_TagTeamDataSortedList;
    // we need to keep track of our tag team data, after sort the list
    // so we can display updates correctly
    private int m_PlayerIndexInArray;

    public ELevelName m_LevelName;
    public int m_CurrentScreenIndex;

    public TextMeshProUGUI m_TimerText, m_RewardRankText, m_PlayerRankingText;
    /// <summary>
    /// Length of a ranking round in seconds; EvaluateTimeLeft subtracts
    /// CPlayerData.TagTeamTimePassed from it.
    /// </summary>
    private double m_TagTeamWaitTime = 10800f; // about 3 hours 
    /// <summary>
    /// 1-based rank of the player's entry after the last sort; stays 0 until DisplayTagTeamDataUI
    /// first finds the player.
    /// </summary>
    private int m_PlayerRanking = 0;
    /// <summary>
    /// Set by EvaluateTimeLeft once the round has run out; cleared when the round restarts or the
    /// prize is collected.
    /// </summary>
    private bool m_HasReachedTime = false;
    private bool m_FinishLoading = false;

    public TextMeshProUGUI m_PrizeCoin1_Text, m_PrizeCoin2_Text, m_PrizeCoin3_Text;
    public TextMeshProUGUI m_PrizeGem1_Text, m_PrizeGem2_Text, m_PrizeGem3_Text, m_PrizeHonor_Text;
    /// <summary>
    /// Amounts by rank tier as chosen in CollectPrizes: tier 1 is rank 1, tier 2 ranks 2 and 3,
    /// tier 3 every lower rank.
    /// </summary>
    private int m_PrizeCoin1 = 16500, m_PrizeCoin2 = 8000, m_PrizeCoin3 = 4000;
    private int m_PrizeGem1 = 20, m_PrizeGem2 = 10, m_PrizeGem3 = 5, m_PrizeHonor = 2500;

    // for slider
    private bool m_IsSliderPressed;

    /// <summary>
    /// x stays 0 after EvaluateSliderStartPos; only y follows drags.
    /// </summary>
    private float m_LastPosX, m_PosX;
    private float m_LastPosY, m_PosY, m_LerpPosY;
    public float m_MinPosX = -2850, m_MaxPosX = -785f;
    /// <summary>
    /// Range for the slider's y target, applied in OnDrag.
    /// </summary>
    public float m_MinPosY = -2850f, m_MaxPosY = 0f;

    /// <summary>
    /// Numbers the rank rows 1 to N in list order; DisplayTagTeamDataUI later fills each row with
    /// the team sorted into that slot.
    /// </summary>
    private void Awake()
    {
        m_RobotDisplay2.SetActive(true);

        for(int i = 0; i<m_RankUIList.Count; i++)
        {
            m_RankUIList[i].SetRankNumber(i+1);
        }

        m_CollectPrizeScreen.SetActive(false);
    }

    /// <summary>
    /// Per frame after loading: eases the slider, refreshes the countdown, and runs the ten second
    /// throttle of shared group reads.
    /// </summary>
    private void Update()
    {
        if (!m_FinishLoading) return;

        // Eases the shown y toward the target: at 60 fps deltaTime is about 0.0167, giving t =
        // 0.083, so about 8% of the remaining distance is covered each frame.
        m_LerpPosY = Mathf.Lerp(m_LerpPosY, m_PosY, Time.deltaTime * 5f);

        // Runs every frame after loading, so it overrides the direct placement done by
        // UpdateSliderGroupPosition.
        m_SliderGrp.transform.localPosition = new Vector3(m_PosX, m_LerpPosY, 0);

        EvaluateTimeLeft();

        if (!m_CanGetSharedGrpData)
        {
            m_CanGetSharedGrpDataTimer += Time.deltaTime;

            if(m_CanGetSharedGrpDataTimer > m_CanGetSharedGrpDataTime)
            {
                m_CanGetSharedGrpDataTimer = 0;
                m_CanGetSharedGrpData = true;
            }
        }

    }

    /// <summary>
    /// Runs once game data has loaded: hides every panel, builds the ranking list from the nine
    /// rival entries plus the player's own entry, and fills the prize labels.
    /// </summary>
    private void Init()
    {
        m_FinishLoading = true;
        m_ScreenGroup.SetActive(false);
        m_MainScreenGroup.SetActive(false);
        m_RobotDisplay2.SetActive(false);
        m_CreatorStatusScreenGroup.SetActive(false);
        m_JoinerStatusScreenGroup.SetActive(false);
        m_FindTeamScreenGroup.SetActive(false);
        m_CreateTeamNameScreen.SetActive(false);

        AddFakeTeamNameData();

        CPlayerData.m_TagTeamData.isPlayer = true;

        m_TagTeamDataList.Add(CPlayerData.m_TagTeamData);

        // The player's entry is appended last, so before the first sort its index is Count - 1,
        // which is 9 when the list starts empty; DisplayTagTeamDataUI then moves this index to the
        // sorted position.
        m_PlayerIndexInArray = m_TagTeamDataList.Count - 1;

        m_TeamNameGroupText.text = CPlayerData.TagTeamName;

        if(m_TeamNameGroupText.text == "")
        {
            m_TeamNameGroupText.text = "Insert Team Name";
        }

        // Needs m_RankUIList to hold at least as many rows as m_TagTeamDataList, since each sorted
        // entry is written to the row of the same index.
        DisplayTagTeamDataUI();
        RefreshPrizeText();
    }

    /// <summary>
    /// Shows the main panel for the current membership and resets the slider to the top; if the
    /// round has already run out, it offers the prize or restarts the round at once.
    /// </summary>
    public void OpenScreen()
    {
        m_IsScreenOpen = true;
        SoundManager.PlayAudio("SFX_UIChime2", 1, 1f);
        m_MainScreenGroup.SetActive(true);
        EvaluateMainScreenOpen();

        EvaluateSliderStartPos();

        if(m_HasReachedTime)
        {
            TimerReached();
            return;
        }
    }

    /// <summary>
    /// Closing also requests a fresh shared group read through EvaluateMainScreenClose, within the
    /// throttle.
    /// </summary>
    public void CloseScreen()
    {
        m_IsScreenOpen = false;
        EvaluateMainScreenClose();
        m_ScreenGroup.SetActive(false);
    }

    /// <summary>
    /// Once PlayFab data has loaded, the first group read is sent, so its reply can update partner,
    /// name and membership.
    /// </summary>
    private void Playfab_OnFinishPlayfabDataLoading(CFabEvent_FinishPlayfabDataLoading evt)
    {
        EvaluateGetSharedGroupData();
    }

    /// <summary>
    /// Chooses the groups to read from membership: a pending creator reads the group named from his
    /// own PlayFab ID, a pending joiner reads every group he asked to join, and a creator or joiner
    /// reads m_TagGroupID. With no membership nothing is sent, but the throttle still starts. Each
    /// reply arrives as CFabEvent_GetSharedGroupDataSuccess.
    /// </summary>
    private void EvaluateGetSharedGroupData()
    {
        if (!m_CanGetSharedGrpData) return;

        m_CanGetSharedGrpData = false;

        if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingCreator ) {
            PlayFabFriendGroup.GetSharedGroupData("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID);
        } else if(PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingJoiner ) {
            for (int i = 0; i < CPlayerData.m_JoinedTeamIdList.Count; i++)
            {
                PlayFabFriendGroup.GetSharedGroupData(CPlayerData.m_JoinedTeamIdList[i]);
            }
        } else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator || PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner){
            PlayFabFriendGroup.GetSharedGroupData(CPlayerData.m_TagGroupID);
        }
    }

    /// <summary>
    /// Handles each group read. After the filter it takes partner and creator, sets the team name,
    /// and then handles either an incomplete group (left, removed, declined or still waiting) or a
    /// full one, where it promotes pending states and loads the partner's robot. It finally
    /// rebuilds the member list from the group's members.
    /// </summary>
    private void CPlayer_OnGetSharedGroupDataSuccess(CFabEvent_GetSharedGroupDataSuccess evt)
    {
        // A reply counts only for the group it concerns: the player's own group, or while he waits
        // to be accepted, one of the teams he asked to join.
        ETagTeamMembership membership = PlayFabLogin.m_TagTeamMembership;
        if (membership == ETagTeamMembership.None
            || (membership == ETagTeamMembership.PendingCreator && evt.m_GroupDataID != "TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID)
            || (membership == ETagTeamMembership.PendingJoiner && !CPlayerData.m_JoinedTeamIdList.Contains(evt.m_GroupDataID))
            || ((membership == ETagTeamMembership.Creator || membership == ETagTeamMembership.Joiner) && evt.m_GroupDataID != CPlayerData.m_TagGroupID))
        {
            return;
        }

        // A missing key counts as empty, which the checks below treat as a seat not yet filled.
        m_PartnerID = evt.m_Result.Data.ContainsKey("PartnerID") ? evt.m_Result.Data["PartnerID"].Value : "";
        m_CreatorID = evt.m_Result.Data.ContainsKey("CreatorID") ? evt.m_Result.Data["CreatorID"].Value : "";

        // A pending joiner's team is only the group that accepted him (his ID as its PartnerID), so
        // only its name becomes his team name.
        bool isPlayersTeam = membership != ETagTeamMembership.PendingJoiner || m_PartnerID == PlayFabLogin.m_PlayerPlayFabID;
        // For every membership except pending joiner, isPlayersTeam is true, so the group's name
        // is taken whenever the key exists; otherwise the entry's name is cleared.
        if (isPlayersTeam && evt.m_Result.Data.ContainsKey("TagTeamName"))
        {
            CPlayerData.TagTeamName = evt.m_Result.Data["TagTeamName"].Value;
            CPlayerData.m_TagTeamData.name = evt.m_Result.Data["TagTeamName"].Value;
        }
        else
        {
            CPlayerData.m_TagTeamData.name = "";
        }

        // means team not full yet, or, to a pending joiner, a team formed with another applicant
        if (m_CreatorID == null || m_PartnerID == null || m_CreatorID == "" || m_PartnerID == "" || !isPlayersTeam)
        {
            print(evt.m_GroupDataID);
            if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingCreator)
            {
                print("Team not fully formed yet, need accept member");
            }
            else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingJoiner)
            {
                print("Team not fully formed yet, need wait to be accepted");

                // A pending joiner who is no longer in the group's member list has been removed by
                // the creator, and one whose team was formed with another was not accepted. Only
                // that team is dropped from the request list.
                if (m_PartnerID == "" && evt.m_Result.Members.Contains(PlayFabLogin.m_PlayerPlayFabID))
                {
                    print("Still in the pending list");
                }
                else
                {
                    print("Not in the pending list anymore, declined by creator");

                    CPlayerData.m_JoinedTeamIdList.Remove(evt.m_GroupDataID);

                    // Only when the last request is gone does the player drop to no membership and
                    // lose the pending joiner tag; with requests left he stays pending.
                    if (CPlayerData.m_JoinedTeamIdList.Count <= 0)
                    {
                        SetTagTeamMembership(ETagTeamMembership.None);

                        PlayFabFriendGroup.RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamJoinerPending");

                        EvaluateMainScreenOpen();
                    }
                }
            }
            else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator)
            {
                print("Team not fully formed yet, joiner left");

                // For a creator or joiner the read always concerns his own team, so an empty seat
                // means the team has broken up and the player returns to no team.
                ResetToNoTeam();
            }
            else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner)
            {
                print("Team not fully formed yet, creator removed team");
                ResetToNoTeam();
            }
        }else if (m_CreatorID != null && m_PartnerID != null && m_CreatorID != "" && m_PartnerID != "")
        {
            // A pending joiner found as a full group's partner has been accepted. The other requests
            // are withdrawn, and this group becomes the player's team.
            if(PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingJoiner)
            {
                // Promotion happens before the branch below, so the same reply also reads the
                // creator's machine index and loads his robot.
                SetTagTeamMembership(ETagTeamMembership.Joiner);
                PlayFabFriendGroup.RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamJoinerPending");
                PlayFabFriendGroup.AddPlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamJoiner");

                // The accepting group's ID is passed here, and the local request list is cleared
                // just after.
                PlayFabFriendGroup.RemoveAllJoinedTagTeamGroup(evt.m_GroupDataID);
                
                CPlayerData.m_TagGroupID = evt.m_GroupDataID;

                CPlayerData.m_JoinedTeamIdList.Clear();

                EvaluateMainScreenOpen();
            }
            else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingCreator)
            {
                // A pending creator whose group is found full is promoted the same way
                // Playfab_OnCreatorAcceptJoinerResult promotes him.
                SetTagTeamMembership(ETagTeamMembership.Creator);
                PlayFabFriendGroup.RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamCreatorPending");
                PlayFabFriendGroup.AddPlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamCreator");
                CPlayerData.m_TagGroupID = evt.m_GroupDataID;

                EvaluateMainScreenOpen();
            }

            if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator)
            {
                print("Team creator fully formed");
                // get joiner robot machine index

                if (evt.m_Result.Data.ContainsKey("JoinerMachineIndex"))
                {
                    int index = 0;
                    // A value that does not parse leaves index at 0, so the partner machine index
                    // becomes 0.
                    int.TryParse(evt.m_Result.Data["JoinerMachineIndex"].Value, out index);

                    PlayFabLogin.m_TagPartnerMachineIndex = index;
                }
                PlayFabLogin.UpdateTagTeamPartnerRobotData(m_PartnerID);
            }
            else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner)
            {
                print("Team joiner fully formed");
                // get creator robot machine index

                if (evt.m_Result.Data.ContainsKey("CreatorMachineIndex"))
                {
                    int index = 0;
                    int.TryParse(evt.m_Result.Data["CreatorMachineIndex"].Value, out index);

                    PlayFabLogin.m_TagPartnerMachineIndex = index;
                }

                PlayFabLogin.UpdateTagTeamPartnerRobotData(m_CreatorID);
            }
        }

        // Rebuilt from every reply that passes the filter, whatever the membership, so it mirrors
        // the last group read; for a creator with a full team it holds the partner.
        m_PendingJoinersIDList.Clear();

        for (int a = 0; a < evt.m_Result.Members.Count; a++)
        {
            if(evt.m_Result.Members[a] != PlayFabLogin.m_PlayerPlayFabID)
            {
                PlayFabNameID joiner = new PlayFabNameID();
                joiner.playfabID = evt.m_Result.Members[a];
                m_PendingJoinersIDList.Add(joiner);
                // Each other member's profile is requested so Playfab_OnGetPlayerProfileSuccess
                // can fill in his name.
                PlayFabLogin.PF_GetPlayerProfile(evt.m_Result.Members[a]);
            }
        }
    }

    /// <summary>
    /// Fills the name of the first entry with the profile's ID. A profile whose ID is no longer
    /// listed, for example after a newer group read rebuilt the list, is ignored.
    /// </summary>
    private void Playfab_OnGetPlayerProfileSuccess(CFabEvent_GetPlayerProfileSuccess evt)
    {
        for (int i = 0; i < m_PendingJoinersIDList.Count; i++)
        {
            if (m_PendingJoinersIDList[i].playfabID == evt.m_PlayerProfile.PlayerId)
            {
                print(evt.m_PlayerProfile.DisplayName);
                m_PendingJoinersIDList[i].playerName = evt.m_PlayerProfile.DisplayName;
                break;
            }
        }
    }

    /// <summary>
    /// Derives membership from the player's tags by the segment after the last dot, so a tag ending
    /// in .TagTeamJoiner gives Joiner. Tags are applied in order and the last matching one wins,
    /// tags matching no case leave membership unchanged, and with no tags it is untouched. The
    /// loading flag is set in every case.
    /// </summary>
    private void CPlayer_OnGetPlayerTagsSuccess(CFabEvent_GetPlayerTagsSuccess evt)
    {
        for (int i = 0; i < evt.m_Result.Tags.Count; i++)
        {
            // A tag with no dot yields one part, so the whole tag is compared.
            string[] tagParts = evt.m_Result.Tags[i].Split(char.Parse("."));

            string lastTag = tagParts[tagParts.Length - 1];

            if (lastTag == "")
            {
                print("No team");
                SetTagTeamMembership(ETagTeamMembership.None);
            }
            else if (lastTag == "TagTeamCreatorPending")
            {
                print("TagTeamCreatorPending");
                SetTagTeamMembership(ETagTeamMembership.PendingCreator);
            }
            else if (lastTag == "TagTeamJoinerPending")
            {
                print("TagTeamJoinerPending");
                SetTagTeamMembership(ETagTeamMembership.PendingJoiner);
            }
            else if (lastTag == "TagTeamCreator")
            {
                print("TagTeamCreator");
                SetTagTeamMembership(ETagTeamMembership.Creator);
            }
            else if (lastTag == "TagTeamJoiner")
            {
                print("TagTeamJoiner");
                SetTagTeamMembership(ETagTeamMembership.Joiner);
            }
        }

        PlayFabLogin.m_FinishedTagTeamDataLoading = true;
    }

    #region Pending Team Creator&Joiner
    // Pending creator
    public void OnOpenPendingTeamStatusButton()
    {
        print("OnOpenPendingTeamStatusButton");

        if(PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingCreator)
        {
            m_CreatorStatusScreenGroup.SetActive(true);
            // enable the accept player screen
            for(int i = 0; i < m_MaxPlayerUIDisplayPerPage; i++)
            {
                // Needs m_CreatorJoinerInfoUIList to hold at least m_MaxPlayerUIDisplayPerPage
                // rows. Slots past the list's end are disabled, joiners after the fifth are not
                // shown, and a name whose profile reply has not arrived is passed as it stands.
                if(i >= m_PendingJoinersIDList.Count)
                {
                    m_CreatorJoinerInfoUIList[i].Disable();
                    continue;
                }

                m_CreatorJoinerInfoUIList[i].Init(m_PendingJoinersIDList[i].playfabID, m_PendingJoinersIDList[i].playerName, this);
            }
        }else if(PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingJoiner)
        {
            m_JoinerStatusScreenGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Closing asks for a new read of the group, so newly arrived joiners show next time, subject
    /// to the ten second throttle.
    /// </summary>
    public void OnCloseCreatorStatusScreenButton()
    {
        EvaluateGetSharedGroupData();
        print("OnCloseCreatorStatusScreenButton");
        m_CreatorStatusScreenGroup.SetActive(false);
    }

    /// <summary>
    /// Dissolves a team still waiting for members: every pending joiner and then the player himself
    /// are removed from his group, and the pending creator tag, group ID and team name are cleared.
    /// </summary>
    public void OnCreatorCancelTeamButton()
    {
        print("OnCreatorCancelTeamButton");
        m_CreatorStatusScreenGroup.SetActive(false);

        // remove all server call
        for (int i = 0; i < m_PendingJoinersIDList.Count; i++)
        {
            PlayFabFriendGroup.RemoveSharedGroupMembersServer("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, m_PendingJoinersIDList[i].playfabID);
        }

        PlayFabFriendGroup.RemoveSharedGroupMembersServer("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, PlayFabLogin.m_PlayerPlayFabID);

        // remove tags
        PlayFabFriendGroup.RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamCreatorPending");

        SetTagTeamMembership(ETagTeamMembership.None);
        CPlayerData.m_TagGroupID = "";
        CPlayerData.TagTeamName = "";

        // clear pending joiners info
        m_PendingJoinersIDList.Clear();

        PlayFabLogin.PF_AddUserTeamCreatorStatistics(false);

        EvaluateMainScreenOpen();
    }

    public void OnPressCreateTeamButton()
    {
        print("OnPressCreateTeamButton");
        m_CreateTeamNameScreen.SetActive(true);
    }

    public void OnCloseCreateTeamNameScreen()
    {
        m_CreateTeamNameScreen.SetActive(false);
    }

    public void OnPressConfirmCreateTeamButton()
    {
        // the name must have at least 3 chars
        if (CPlayerData.TagTeamName.Length < 3)
            return;

        m_CreateTeamNameScreen.SetActive(false);

        // Join requests are withdrawn first, then the group named after the player's ID is created
        // and the player is tagged pending creator; the team name is written in
        // CPlayer_OnCreateSharedGroupSuccess once the group exists.
        PlayFabFriendGroup.RemoveAllJoinedTagTeamGroup("");
        PlayFabFriendGroup.CreateSharedGroup("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID);
        PlayFabFriendGroup.AddPlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamCreatorPending");

        SetTagTeamMembership(ETagTeamMembership.PendingCreator);
        
        PlayFabLogin.PF_AddUserTeamCreatorStatistics(true);
        EvaluateMainScreenOpen();
    }

    private void CPlayer_OnCreateSharedGroupSuccess(CFabEvent_CreateSharedGroupSuccess evt)
    {
        print("CPlayer_OnCreateSharedGroupSuccess, update tag team name on server");
        // The name is written to the group only after creation succeeds, because the group must
        // exist before data can be written to it. A pending creator's rename goes to it too.
        CPlayerData.m_TagGroupID = evt.m_GroupDataID;
        PlayFabFriendGroup.UpdateSharedGroupData(evt.m_GroupDataID, "TagTeamName", CPlayerData.TagTeamName);
    }

    /// <summary>
    /// Removes the joiner from the group on the server and from the local list, then reopens the
    /// status panel so the slots are redrawn without him.
    /// </summary>
    public void OnPressCreatorDeclineMember(string declinedID)
    {
        PlayFabFriendGroup.RemoveSharedGroupMembersServer("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, declinedID);

        for(int i = 0; i < m_PendingJoinersIDList.Count; i++)
        {
            if(m_PendingJoinersIDList[i].playfabID == declinedID)
            {
                m_PendingJoinersIDList.RemoveAt(i);
                break;
            }
        }

        OnOpenPendingTeamStatusButton();
    }

    /// <summary>
    /// Only sends the request; the outcome arrives in Playfab_OnCreatorAcceptJoinerResult.
    /// </summary>
    public void OnPressCreatorAcceptMember(string acceptedID)
    {
        PlayFabFriendGroup.TagTeamCreatorAcceptJoiner("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, acceptedID);
    }

    /// <summary>
    /// When the joiner can no longer join, only he is dropped. When he can, every other pending
    /// joiner is removed from the group, the player becomes Creator with his own group as
    /// m_TagGroupID and the accepted joiner as partner, and his machine index is written to the
    /// group.
    /// </summary>
    private void Playfab_OnCreatorAcceptJoinerResult(CFabEvent_CreatorAcceptJoinerResult evt)
    {
        //if can join success
        // send all server call remove other pending joiners from pending ones
        if(evt.m_CanJoin == false)
        {
            print("Remove from list" + evt.m_JoinerID);
            // remove this pending one since can not join anymore
            for(int i = 0; i < m_PendingJoinersIDList.Count; i++)
            {
                if(m_PendingJoinersIDList[i].playfabID == evt.m_JoinerID)
                {
                    PlayFabFriendGroup.RemoveSharedGroupMembersServer("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, m_PendingJoinersIDList[i].playfabID);
                    m_PendingJoinersIDList.RemoveAt(i);
                    break;
                }
            }
        }
        else
        {
            // send server call
            for (int i = 0; i < m_PendingJoinersIDList.Count; i++)
            {
                if(m_PendingJoinersIDList[i].playfabID != evt.m_JoinerID)
                {
                    PlayFabFriendGroup.RemoveSharedGroupMembersServer("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, m_PendingJoinersIDList[i].playfabID);
                }
            }
            // do the rest of work

            print("Join success");
            
            CPlayerData.m_TagGroupID = "TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID;
            SetTagTeamMembership(ETagTeamMembership.Creator);
            PlayFabFriendGroup.RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamCreatorPending");
            PlayFabFriendGroup.AddPlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamCreator");
            PlayFabLogin.m_TagPartnerID = evt.m_JoinerID;

            m_CreatorStatusScreenGroup.SetActive(false);
            CPlayerData.m_JoinedTeamIdList.Clear();

            m_PendingJoinersIDList.Clear();

            EvaluateMainScreenOpen();
            
            // update robot machine data here
            PlayFabFriendGroup.UpdateSharedGroupData(CPlayerData.m_TagGroupID, "CreatorMachineIndex", CPlayerData.m_CurrentSelectedMachineIndex.ToString());

            // The group's reply gives the joiner's machine index, then loads the partner's robot.
            PlayFabFriendGroup.GetSharedGroupData(CPlayerData.m_TagGroupID);
            PlayFabLogin.PF_AddUserTeamCreatorStatistics(false);
        }
    }
    #endregion
    #region FindTeamButton
    /// <summary>
    /// Opens the team browser on page 1. The page count is the creator list size divided by five,
    /// rounded up and kept between 1 and 10: 12 creators give 3 pages, none gives 1, 60 give 10.
    /// Both the count and the rows use the list as it stands before the leaderboard request below
    /// is sent.
    /// </summary>
    public void OnPressFindTeamButton()
    {
        print("OnPressFindTeamButton");
        m_FindTeamScreenGroup.SetActive(true);

        m_CurrentFindTeamPageNumber = 1;

        m_MaxFindTeamPageNumber = Mathf.CeilToInt(PlayFabLogin.m_TagTeamCreatorDataList.Count / 5f);
        m_MaxFindTeamPageNumber = Mathf.Clamp(m_MaxFindTeamPageNumber, 1, 10);

        m_FindTeamPageText.text = m_CurrentFindTeamPageNumber.ToString() + " / " + m_MaxFindTeamPageNumber.ToString();

        EvaluatePendingJoinersListDisplay();
        PlayFabLogin.PF_GetTagTeamCreatorLeaderboard();
        
    }

    /// <summary>
    /// Fills the find-team rows from PlayFabLogin.m_TagTeamCreatorDataList: row i of page p shows
    /// entry i + 5 × (p − 1), so page 2 row 0 is entry 5. Rows past the list's end are disabled,
    /// and each row gets the group ID built from that creator's ID.
    /// </summary>
    private void EvaluatePendingJoinersListDisplay()
    {
        for (int i = 0; i < m_FindTagTeamInfoList.Count; i++)
        {
            int index = i + m_MaxPlayerUIDisplayPerPage * (m_CurrentFindTeamPageNumber - 1);

            if (index >= PlayFabLogin.m_TagTeamCreatorDataList.Count)
            {
                m_FindTagTeamInfoList[i].Disable();
                continue;
            }

            m_FindTagTeamInfoList[i].Init("TagTeamID_" + PlayFabLogin.m_TagTeamCreatorDataList[index].playfabID, PlayFabLogin.m_TagTeamCreatorDataList[index].playerName, this);
        }
    }

    /// <summary>
    /// Sends a join request and makes the player a pending joiner. The creator ID is the second
    /// underscore-separated part of the group ID, so TagTeamID_X gives X; a group ID without an
    /// underscore makes the index out of range.
    /// </summary>
    public void OnPressJoinTeam(string groupId)
    {
        if (CPlayerData.m_JoinedTeamIdList == null)
        {
            CPlayerData.m_JoinedTeamIdList = new List<string>();
        }

        m_FindTeamScreenGroup.SetActive(false);

        string creatorID = groupId.Split(new char[] { '_'})[1];

        PlayFabFriendGroup.TagTeamJoinerJoinTeam(groupId, creatorID);

        // The request waits for the creator: a pending joiner polls its requests until accepted.
        SetTagTeamMembership(ETagTeamMembership.PendingJoiner);
        PlayFabFriendGroup.AddPlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamJoinerPending");

        // m_TagGroupID follows the latest request, while m_JoinedTeamIdList keeps every group
        // asked, which is what a pending joiner polls. The same group pressed twice is added
        // twice.
        CPlayerData.m_TagGroupID = groupId;

        CPlayerData.m_JoinedTeamIdList.Add(groupId);

        EvaluateMainScreenOpen();

        // The applicant's machine index is stored in the shared group under his own key; the
        // accept makes the accepted one's the team's JoinerMachineIndex, so the creator shows it;
        // the machine itself is published now, as he may switch away before the next save.
        PlayFabFriendGroup.UpdateSharedGroupData(CPlayerData.m_TagGroupID, "JoinerMachineIndex_" + PlayFabLogin.m_PlayerPlayFabID, CPlayerData.m_CurrentSelectedMachineIndex.ToString());
        PlayFabLogin.UpdateUserMachineData();
    }

    /// <summary>
    /// Removes one local request for the group; when none remain, the player returns to no
    /// membership and loses the pending joiner tag. A group not in the list changes nothing.
    /// </summary>
    public void OnPressCancelTeam(string groupId)
    {
        print("OnPressCancelTeam");
        if (CPlayerData.m_JoinedTeamIdList.Contains(groupId))
        {
            CPlayerData.m_JoinedTeamIdList.Remove(groupId);
            print("OnPressCancelTeam2");

            if (CPlayerData.m_JoinedTeamIdList.Count <= 0)
            {
                SetTagTeamMembership(ETagTeamMembership.None);

                PlayFabFriendGroup.RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamJoinerPending");

                EvaluateMainScreenOpen();
            }
        }
    }

    public void OnCloseFindTeamScreen()
    {
        print("OnCloseFindTeamScreen");
        m_FindTeamScreenGroup.SetActive(false);
    }

    /// <summary>
    /// Paging stays between 1 and m_MaxFindTeamPageNumber; each step redraws the rows and the page
    /// label.
    /// </summary>
    public void OnPressFindTeamNextButton()
    {
        print("OnPressFindTeamNextButton");
        if (m_CurrentFindTeamPageNumber < m_MaxFindTeamPageNumber)
        {
            m_CurrentFindTeamPageNumber++;
            m_FindTeamPageText.text = m_CurrentFindTeamPageNumber.ToString() + " / " + m_MaxFindTeamPageNumber.ToString();

            EvaluatePendingJoinersListDisplay();
        }
    }

    /// <summary>
    /// Mirror of the next button, stopping at page 1.
    /// </summary>
    public void OnPressFindTeamPreviousButton()
    {
        print("OnPressFindTeamPreviousButton");
        if (m_CurrentFindTeamPageNumber > 1)
        {
            m_CurrentFindTeamPageNumber--;
            m_FindTeamPageText.text = m_CurrentFindTeamPageNumber.ToString() + " / " + m_MaxFindTeamPageNumber.ToString();

            EvaluatePendingJoinersListDisplay();
        }
    }
    #endregion
    #region TeamStatAndLeaveTeam
    /// <summary>
    /// Fills the stat panel; the partner name is written only while logged in, otherwise the label
    /// keeps whatever it showed before.
    /// </summary>
    public void OnPressTeamStatButton()
    {
        print("OnPressTeamStatButton"); 
        m_TagTeamStatScreenGroup.SetActive(true);

        m_Stat_PlayerNameText.text = CPlayerData.PlayerName;
        if (PlayFabLogin.m_HasLogin)
        {
            m_Stat_TagPartnerPlayerNameText.text = PlayFabLogin.m_TagPartnerRobotsData.playerName;
        }
        m_Stat_TeamNameText.text = CPlayerData.TagTeamName;
    }

    public void OnPressCloseTagTeamStatButton()
    {
        print("OnPressCloseTagTeamStatButton");
        m_TagTeamStatScreenGroup.SetActive(false);
    }

    public void OnPressLeaveTeamButton()
    {
        print("OnPressLeaveTeamButton");
        m_LeaveTeamScreenGroup.SetActive(true);
    }

    /// <summary>
    /// For a creator, every pending joiner is removed from his group before the team is reset,
    /// while a joiner just resets. For any other membership the panels stay open and only the main
    /// screen is redrawn.
    /// </summary>
    public void OnPressConfirmLeaveTeamButton()
    {
        // creator protocol
        if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator)
        {
            print("Creator OnPressConfirmLeaveTeamButton");
            m_LeaveTeamScreenGroup.SetActive(false);
            m_TagTeamStatScreenGroup.SetActive(false);
            // remove join request
            // remove all server call
            for (int i = 0; i < m_PendingJoinersIDList.Count; i++)
            {
                PlayFabFriendGroup.RemoveSharedGroupMembersServer("TagTeamID_" + PlayFabLogin.m_PlayerPlayFabID, m_PendingJoinersIDList[i].playfabID);
            }

            m_PendingJoinersIDList.Clear();

            ResetToNoTeam();
        }
        else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner)
        {
            print("Joiner OnPressConfirmLeaveTeamButton");
            m_LeaveTeamScreenGroup.SetActive(false);
            m_TagTeamStatScreenGroup.SetActive(false);
            // remove self from the group

            ResetToNoTeam();
        }

        EvaluateMainScreenOpen();
    }

    /// <summary>
    /// Used when the player leaves and when a group read shows the team has broken up. It leaves
    /// the team on the server, clears membership, group, name and partner, replaces the partner's
    /// robot and machine data with new objects, and ends by redrawing the main screen.
    /// </summary>
    private void ResetToNoTeam()
    {
        PlayFabFriendGroup.TagTeamLeaveTeam();

        SetTagTeamMembership(ETagTeamMembership.None);
        CPlayerData.TagTeamName = "";
        CPlayerData.m_TagGroupID = "";
        PlayFabLogin.m_TagPartnerID = "";
        PlayFabLogin.m_TagPartnerRobotsData = new PlayerCustomPlayfabData();
        PlayFabLogin.m_TagTeamPartnerMachineData = new CustomMachineData();

        PlayFabLogin.PF_AddUserTeamCreatorStatistics(false);
        EvaluateMainScreenOpen();
    }

    public void OnPressCloseLeaveTeamButton()
    {
        print("OnPressConfirmLeaveTeamButton");
        m_LeaveTeamScreenGroup.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Rebuilds the main panel from membership. Every group is hidden first, so with the screen
    /// closed the call only hides them. With it open, the player's robot moves to x = -1.2 and the
    /// partner robot copies its rotation. The partner robot appears only once its data has loaded;
    /// otherwise Playfab_OnFinishUpdateTagRobotData shows it later.
    /// </summary>
    private void EvaluateMainScreenOpen()
    {
        m_PendingCreatorBtnGroup.SetActive(false);
        m_PendingJoinerBtnGroup.SetActive(false);
        m_RobotDisplay2.SetActive(false);

        m_NoTeamBtnGroup.SetActive(false);
        m_HaveTeamBtnGroup.SetActive(false);
        m_TagPartnerNameText.gameObject.SetActive(false);
        m_TeamNameGroup.SetActive(false);

        if (!m_IsScreenOpen)
            return;

        m_PlayerNameText.text = CPlayerData.RobotName;
        // reset puppetmaster mapping weight to 0
        m_RobotPuppetMaster.mappingWeight = 0f;
        m_RobotPuppetMaster2.mappingWeight = 0f;

        m_RobotDisplay.transform.position = new Vector3(-1.2f, m_RobotDisplay.transform.position.y, m_RobotDisplay.transform.position.z);
        m_RobotDisplay2.transform.rotation = m_RobotDisplay.transform.rotation;

        m_TeamNameGroupText.text = CPlayerData.TagTeamName;

        // Keeps the ranking entry's name in step with the saved team name before the ranking is
        // redrawn.
        CPlayerData.m_TagTeamData.name = CPlayerData.TagTeamName;

        UpdatePlayerTagTeamDataName();

        if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingCreator)
        {
            m_PendingCreatorBtnGroup.SetActive(true);
            m_TeamNameGroup.SetActive(true);
        }
        else if(PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingJoiner)
        {
            m_PendingJoinerBtnGroup.SetActive(true);
        }
        else if( PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator || PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner)
        {
            if (PlayFabLogin.m_FinishUpdateTagRobotData)
            {
                m_RobotDisplay2.SetActive(true);
                // display partner robot on right one
                UpdateTagTeamRobotDisplay();
            }

            
            m_TagPartnerNameText.gameObject.SetActive(true);
            m_HaveTeamBtnGroup.SetActive(true);
            m_TeamNameGroup.SetActive(true);
        }
        else
        {
            m_NoTeamBtnGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Only writer of membership in this class; the value is shared through PlayFabLogin and read
    /// by every handler.
    /// </summary>
    private void SetTagTeamMembership(ETagTeamMembership membership)
    {
        print(membership);
        PlayFabLogin.m_TagTeamMembership = membership;
    }

    /// <summary>
    /// Sends a shared group read within the throttle, puts the player's robot back at x = 0, and
    /// hides the partner and slider; the coroutine restores the mapping weights afterwards.
    /// </summary>
    private void EvaluateMainScreenClose()
    {
        EvaluateGetSharedGroupData();

        m_MainScreenGroup.SetActive(false);

        m_RobotDisplay.transform.position = new Vector3(0f, m_RobotDisplay.transform.position.y, m_RobotDisplay.transform.position.z);
        m_RobotDisplay2.SetActive(false);

        // close the slider
        m_SliderGrp.gameObject.SetActive(false);
        StartCoroutine(ResetPuppetMasterMappingWeight());
    }

    /// <summary>
    /// Shows the partner's parts and weapons from PlayFabLogin.m_TagTeamPartnerMachineData. A zero
    /// ENMax is taken as data not yet loaded, and the display and name label are then left as they
    /// were.
    /// </summary>
    private void UpdateTagTeamRobotDisplay()
    {
        CustomMachineData machineData = new CustomMachineData();
        
        // get data from partner playfab ( and data inform complete process )
        if(PlayFabLogin.m_TagTeamPartnerMachineData.ENMax != 0)
        {
            machineData = PlayFabLogin.m_TagTeamPartnerMachineData;
        }
        else
        {
            return;
        }

        m_TagPartnerNameText.text = machineData.m_Name;

        m_RobotRigSetupTag.SwapCore(machineData.core);
        m_RobotRigSetupTag.SwapHead(machineData.head);
        m_RobotRigSetupTag.SwapArm(machineData.arm);
        m_RobotRigSetupTag.SwapLeg(machineData.leg);

        m_RobotWeaponSetupTag.DisplayLWeapon(machineData.LWeapon);
        m_RobotWeaponSetupTag.DisplayRWeapon(machineData.RWeapon);
        m_RobotWeaponSetupTag.DisplayLShoulderWeapon(machineData.LShoulderWeapon);
        m_RobotWeaponSetupTag.DisplayRShoulderWeapon(machineData.RShoulderWeapon);
    }

    /// <summary>
    /// Waits 1.5 s, then restores mapping weight 1 on the player's puppet and 0 on the partner's,
    /// but only if the main panel is still closed, so reopening within that time keeps the weights
    /// set by EvaluateMainScreenOpen.
    /// </summary>
    IEnumerator ResetPuppetMasterMappingWeight()
    {
        yield return new WaitForSeconds(1.5f);

        if (!m_MainScreenGroup.gameObject.activeSelf)
        {
            m_RobotPuppetMaster.mappingWeight = 1;
            m_RobotPuppetMaster2.mappingWeight = 0;
        }
    }

    public void OnPressRankingButton()
    {
        m_SliderGrp.gameObject.SetActive(!m_SliderGrp.gameObject.activeSelf);
    }

    /// <summary>
    /// Runs when the round's time is up: with at least one win the prize screen opens, otherwise
    /// the round restarts at zero elapsed time and the ranking is redrawn. Since EvaluateTimeLeft
    /// calls it each frame while time is up, the prize screen is activated again each frame until
    /// CollectPrizes restarts the round.
    /// </summary>
    private void TimerReached()
    {
        if (m_HasReachedTime)
        {
            // if player won any match, then can collect
            // otherwise, reset the timer
            if (CPlayerData.m_TagTeamData.winCount >= 1)
            {
                OpenCollectPrizeScreen();
            }
            else
            {
                CPlayerData.TagTeamTimePassed = 0f;
                m_HasReachedTime = false;
                UpdatePlayerTagTeamDataName();
            }
        }
    }

    private void OpenCollectPrizeScreen()
    {
        m_RewardRankText.text = "Rank " + m_PlayerRanking;
        m_CollectPrizeScreen.SetActive(true);
    }

    /// <summary>
    /// Restarts the round and grants the crate for the rank tier: rank 1 gives a super crate with
    /// the first coin and gem amounts, ranks 2 and 3 the second, every lower rank the third. The
    /// rank is queued as an event before the crate is given.
    /// </summary>
    public void CollectPrizes()
    {
        m_CollectPrizeScreen.SetActive(false);
        print("Get tag team reward based on rank : " + m_PlayerRanking);

        // reset all
        CPlayerData.m_TagTeamData.winCount = 0;
        CPlayerData.TagTeamWinAmount = 0;
        CPlayerData.TagTeamTimePassed = 0f;
        m_HasReachedTime = false;

        CEventManager.QueueEvent(new CEventUI_TagTeamMatchesOver(m_PlayerRanking));

        // A rank of 0, left when the player was never found in the sort, also falls into this
        // first tier.
        if (m_PlayerRanking <= 1)
        {
            m_CrateManager.GetCrateContent(ECrateType.Super, m_PrizeCoin1, m_PrizeGem1, 1);
        }else if(m_PlayerRanking == 2 || m_PlayerRanking == 3)
        {
            m_CrateManager.GetCrateContent(ECrateType.Normal, m_PrizeCoin2, m_PrizeGem2, 1);
        }
        else
        {
            m_CrateManager.GetCrateContent(ECrateType.Normal, m_PrizeCoin3, m_PrizeGem3, 1);
        }
        // The ranking shows the new round once the prize of the rank reached is given.
        UpdatePlayerTagTeamDataName();
    }

    /// <summary>
    /// Counts down from the round length. For example, 3725 s passed leaves 7075 s, shown as 0d 1h
    /// 57m 55s; minutes and seconds are zero-padded to two digits, days and hours are not. Once
    /// elapsed time passes the round length, the label is left as it is and TimerReached runs.
    /// </summary>
    private void EvaluateTimeLeft()
    {
        float secondsLeft = (float)(m_TagTeamWaitTime - CPlayerData.TagTeamTimePassed);

        if (secondsLeft < 0)
        {
            secondsLeft = 0;

            m_HasReachedTime = true;
            TimerReached();
            return;
        }

        int days = (int)(secondsLeft / 86400f);

        int hours = (int)(secondsLeft / 3600f % 24); //%24 because 1 day only is 24 hours.

        int minutes = (int)(secondsLeft / 60f % 60); //%60 because 1 hour only is 60 minutes

        float seconds = (int)(secondsLeft % 60f); //%60 because 1 minute only is 60 seconds

        string dayString = days.ToString();

        string hourString = hours.ToString();

        string minuteString;

        if (minutes > 9)
        {
            minuteString = minutes.ToString();
        }
        else
        {
            minuteString = "0" + minutes.ToString();
        }

        string secondsString;

        if (seconds > 9)
        {
            secondsString = seconds.ToString();
        }
        else
        {
            secondsString = "0" + seconds.ToString();
        }

        m_TimerText.text = dayString + "d " + hourString + "h " + minuteString + "m " + secondsString + "s";
    }

    /// <summary>
    /// Starts a match level. A shared group read is requested first either way. Without an equipped
    /// core, a no-core event is queued instead; otherwise the screen index is saved to CPlayerData
    /// and the scene change is queued.
    /// </summary>
    public void OpenLevelName()
    {
        EvaluateGetSharedGroupData();

        if(CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None)
        {
            CEventManager.QueueEvent(new CEventPlayer_NoCoreEquipped());
            print("Open no core screen");
        }
        else
        {
            SoundManager.PlayAudio("SFX_UIChime", 1, 1f);

            CPlayerData.CurrentScreenIndex = m_CurrentScreenIndex;
            CEventManager.QueueEvent(new CEventPlayer_ChangeScene(m_LevelName));
        }
        
    }

    #region Scrolling System

    /// <summary>
    /// Both the target and the eased y are zeroed, so the list opens at the top without gliding.
    /// </summary>
    private void EvaluateSliderStartPos()
    {
        m_LerpPosY = 0;
        m_PosX = 0;
        m_PosY = 0;

        UpdateSliderGroupPosition();
    }

    /// <summary>
    /// After half a second, moves the scroll target to m_MaxPosY when the player's rank is greater
    /// than 3.
    /// </summary>
    IEnumerator DelayScrollToPlayerRank()
    {
        yield return new WaitForSeconds(0.5f);

        if (m_PlayerRanking > 3)
        {
            m_LastPosY = m_MaxPosY;

            m_PosY = m_MaxPosY;
        }
    }

    /// <summary>
    /// Records the pointer start; only y is used by OnDrag.
    /// </summary>
    public void OnBeginDrag()
    {
        m_LastPosX = Input.mousePosition.x;
        m_LastPosY = Input.mousePosition.y;
    }

    /// <summary>
    /// Scrolls by 2.5 times the pointer's vertical movement since the last drag event, so 40 pixels
    /// up adds 100 to the target, kept within m_MinPosY and m_MaxPosY. Update then eases the list
    /// toward it.
    /// </summary>
    public void OnDrag()
    {
        m_PosY += (Input.mousePosition.y - m_LastPosY) * 2.5f;

        m_PosY = Mathf.Clamp(m_PosY, m_MinPosY, m_MaxPosY);

        UpdateSliderGroupPosition();

        m_LastPosY = Input.mousePosition.y;
    }

    private void UpdateSliderGroupPosition()
    {
        m_SliderGrp.transform.localPosition = new Vector3(m_PosX, m_PosY, 0);
    }
    #endregion

    // touch keyboard input
    public void OnEditNameButtonPress()
    {
        // Only a pending creator, creator or joiner can rename. The listener is added on each
        // press and removed by the first keyboard event it receives.
        if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.PendingCreator || 
            PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator ||
            PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner)
        {
            TouchKeyboardManager.StartInput(20, false);
            CEventManager.AddListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        }
    }

    private void CPlayer_OnWaitForKeyboardInput(CEventPlayer_WaitForKeyboardInput evt)
    {
        CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);

        // Empty input keeps the current name. Otherwise the name is broadcast, shown, saved to
        // CPlayerData and the ranking entry, and written to the group's TagTeamName key.
        if (evt.m_Text == "")
            return;

        if (m_TeamNameGroupText)
        {
            CEventManager.QueueEvent(new CEventUI_RenameTagTeamName(evt.m_Text));
            m_TeamNameGroupText.text = evt.m_Text;
            CPlayerData.TagTeamName = evt.m_Text;

            CPlayerData.m_TagTeamData.name = evt.m_Text;
            UpdatePlayerTagTeamDataName();
            PlayFabFriendGroup.UpdateSharedGroupData(CPlayerData.m_TagGroupID, "TagTeamName", CPlayerData.TagTeamName);
        }
    }

    // update Tag Team Data to the one I have saved
    private void UpdatePlayerTagTeamDataName()
    {
        // Replaces the entry at the player's sorted index with the current CPlayerData entry, then
        // re-sorts; this relies on DisplayTagTeamDataUI having stored that index on the same list.
        m_TagTeamDataList.RemoveAt(m_PlayerIndexInArray);
        CPlayerData.m_TagTeamData.isPlayer = true;
        m_TagTeamDataList.Insert(m_PlayerIndexInArray, CPlayerData.m_TagTeamData);
        DisplayTagTeamDataUI();
    }

    /// <summary>
    /// Sorts the ranking by TagTeamData's own ordering and writes each entry into the rank row of
    /// the same index. Because the sorted name is assigned the same list, the index stored for the
    /// player is also valid for m_TagTeamDataList. The player's rank is index + 1, so the entry
    /// sorted to slot 3 is Rank 4.
    /// </summary>
    private void DisplayTagTeamDataUI()
    {
        m_TagTeamDataSortedList = m_TagTeamDataList;
        m_TagTeamDataSortedList.Sort();

        for (int i = 0; i < m_TagTeamDataSortedList.Count; i++)
        {
            m_RankUIList[i].UpdateTagTeamDataUI(m_TagTeamDataSortedList[i]);

            if (m_TagTeamDataSortedList[i].isPlayer)
            {
                m_PlayerRanking = i + 1;
                m_PlayerRankingText.text = "Rank " + m_PlayerRanking;

                m_PlayerIndexInArray = i;
            }
        }
    }

    private void RefreshPrizeText()
    {
        m_PrizeCoin1_Text.text = m_PrizeCoin1.ToString();
        m_PrizeCoin2_Text.text = m_PrizeCoin2.ToString();
        m_PrizeCoin3_Text.text = m_PrizeCoin3.ToString();

        m_PrizeGem1_Text.text = m_PrizeGem1.ToString();
        m_PrizeGem2_Text.text = m_PrizeGem2.ToString();
        m_PrizeGem3_Text.text = m_PrizeGem3.ToString();

        m_PrizeHonor_Text.text = m_PrizeHonor.ToString();
    }

    /// <summary>
    /// Adds nine rival entries whose wins grow with the round's elapsed time in 30-minute steps,
    /// capped at 5. At 4000 s passed the step is 2, giving 9, 7, 6, 4, 3, 1, 1, 1 and 1 wins; at
    /// zero elapsed time the last four have 0.
    /// </summary>
    private void AddFakeTeamNameData()
    {
        // Whole 1800 s steps of elapsed time: 3599 s gives 1.
        int divider = (int)CPlayerData.TagTeamTimePassed / 1800;

        divider = Mathf.Clamp(divider, 0, 5);

        TagTeamData data = new TagTeamData();

        data.name = "Silver Raven";
        data.winCount = 5 + divider * 2;
        m_TagTeamDataList.Add(data);

        data.name = "Night Stalkers";
        data.winCount = 4 + Mathf.CeilToInt(divider * 1.5f);
        m_TagTeamDataList.Add(data);

        data.name = "The Vipers";
        data.winCount = 3 + Mathf.CeilToInt(divider * 1.2f);
        m_TagTeamDataList.Add(data);

        data.name = "Black Warthog";
        data.winCount = 2 + Mathf.CeilToInt(divider * 1.0f);
        m_TagTeamDataList.Add(data);

        data.name = "Rude Eagles";
        data.winCount = 1 + Mathf.CeilToInt(divider * 0.8f);
        m_TagTeamDataList.Add(data);

        data.name = "Fire Mamba Squad";
        data.winCount = Mathf.CeilToInt(divider * 0.45f);
        m_TagTeamDataList.Add(data);

        data.name = "Brass Coyotes";
        data.winCount = Mathf.CeilToInt(divider * 0.3f);
        m_TagTeamDataList.Add(data);

        data.name = "The Void";
        data.winCount = Mathf.CeilToInt(divider * 0.2f);
        m_TagTeamDataList.Add(data);

        data.name = "Wild Ones";
        data.winCount = Mathf.CeilToInt(divider * 0.15f);
        m_TagTeamDataList.Add(data);
    }

    // Event register
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Registers the handlers for the server and game events this screen reacts to;
            // OnDisable removes the same set, so a disabled screen handles no replies.
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.AddListener<CFabEvent_CreateSharedGroupSuccess>(CPlayer_OnCreateSharedGroupSuccess);
            
            CEventManager.AddListener<CFabEvent_GetSharedGroupDataSuccess>(CPlayer_OnGetSharedGroupDataSuccess);
            CEventManager.AddListener<CFabEvent_GetPlayerTagsSuccess>(CPlayer_OnGetPlayerTagsSuccess);

            CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(Playfab_OnFinishPlayfabDataLoading);
            CEventManager.AddListener<CFabEvent_FinishUpdateTagRobotData>(Playfab_OnFinishUpdateTagRobotData);
            CEventManager.AddListener<CFabEvent_GetPlayerProfileSuccess>(Playfab_OnGetPlayerProfileSuccess);
            CEventManager.AddListener<CFabEvent_CreatorAcceptJoinerResult>(Playfab_OnCreatorAcceptJoinerResult);
        }   
    } 

    // unregister
    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
            CEventManager.RemoveListener<CFabEvent_CreateSharedGroupSuccess>(CPlayer_OnCreateSharedGroupSuccess);

            CEventManager.RemoveListener<CFabEvent_GetSharedGroupDataSuccess>(CPlayer_OnGetSharedGroupDataSuccess);
            CEventManager.RemoveListener<CFabEvent_GetPlayerTagsSuccess>(CPlayer_OnGetPlayerTagsSuccess);

            CEventManager.RemoveListener<CFabEvent_FinishPlayfabDataLoading>(Playfab_OnFinishPlayfabDataLoading);
            CEventManager.RemoveListener<CFabEvent_FinishUpdateTagRobotData>(Playfab_OnFinishUpdateTagRobotData);
            CEventManager.RemoveListener<CFabEvent_GetPlayerProfileSuccess>(Playfab_OnGetPlayerProfileSuccess);
            CEventManager.RemoveListener<CFabEvent_CreatorAcceptJoinerResult>(Playfab_OnCreatorAcceptJoinerResult);
        }   
    } 

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        // Init runs each time this event is received while the component is enabled.
        Init();
    }

    /// <summary>
    /// A partner robot that finishes loading while the screen is open is shown at once, whatever
    /// the membership; otherwise it waits for EvaluateMainScreenOpen.
    /// </summary>
    private void Playfab_OnFinishUpdateTagRobotData(CFabEvent_FinishUpdateTagRobotData evt)
    {
        if (m_IsScreenOpen)
        {
            m_RobotDisplay2.SetActive(true);
            UpdateTagTeamRobotDisplay();
        }

    }
}
