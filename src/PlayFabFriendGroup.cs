/*
 * Wraps PlayFab client calls and named CloudScript functions for friends, player tags, shared
 * groups and tag-team membership behind static methods. Every public method first checks
 * PlayFabLogin.PlayerLoginIsValid() and returns silently when it fails, so in that case the caller
 * gets no callback, no event and no error. Requests are asynchronous. On success most calls queue
 * an event on CEventManager carrying the IDs or the PlayFab result, while several CloudScript
 * calls only print their log lines. On failure the error message is logged and a
 * CFabEvent_DisplayError is queued. The tag-team methods read shared state from CPlayerData and
 * PlayFabLogin (joined team list, team name, group and partner IDs) instead of taking it as
 * arguments.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Every member is static and none reads instance state, so methods are called on the type itself
/// rather than through the singleton instance.
/// </summary>
public class PlayFabFriendGroup : CSingleton<PlayFabFriendGroup>
{
    #region FRIENDLOGIC
    /// <summary>
    /// Queues the same CFabEvent_AddFriendSuccess event as AddFriendServerSuccess, so listeners
    /// cannot tell which of the two produced it.
    /// </summary>
    static void AddFriendSuccess(string friendPlayfabID)
    {
        CEventManager.QueueEvent(new CFabEvent_AddFriendSuccess(friendPlayfabID));
    }
    /// <summary>
    /// Failure path shared by AddFriendServerCall, SetFriendTagServerCall and the generic
    /// ExecuteCloudScript wrapper, so the displayed error does not identify which request failed.
    /// </summary>
    static void AddFriendFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);

        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));
    }
    /// <summary>
    /// Reached from both RemoveFriend (direct client API) and RemoveFriendServerCall (CloudScript),
    /// so listeners receive an identical event whichever path removed the friend.
    /// </summary>
    static void RemoveFriendSuccess(string playfabID)
    {
        CEventManager.QueueEvent(new CFabEvent_RemoveFriendSuccess(playfabID));
    }

    static void RemoveFriendFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));

    }


    /// <summary>
    /// Forwards the whole GetFriendsListResult unchanged; listeners do any filtering or lookup
    /// themselves.
    /// </summary>
    static void FindFriendSuccess(GetFriendsListResult result)
    {
        CEventManager.QueueEvent(new CFabEvent_GetFriendListSuccess(result));
    }

    /// <summary>
    /// Also used as the failure handler for SetFriendTags.
    /// </summary>
    static void FindFriendFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));

    }
    #endregion
    #region PlayerPlayerStats
    /// <summary>
    /// Leaves every tag-team group the player joined, except the one whose ID equals
    /// exceptionGroup, and clears the local list. The removal calls are asynchronous, but the list
    /// is cleared straight away without waiting for them. Example: list [A, B, C] with
    /// exceptionGroup "B" sends removals for A and C only, yet afterwards the list is empty, B
    /// included. With the default empty string, every entry is removed unless one of the IDs is
    /// itself empty.
    /// </summary>
    public static void RemoveAllJoinedTagTeamGroup(string exceptionGroup = "")
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        // With a null or empty list nothing is sent, so the pending-joiner tag is also left in
        // place.
        if (CPlayerData.m_JoinedTeamIdList != null && CPlayerData.m_JoinedTeamIdList.Count > 0)
        {
            //remove player tag
            RemovePlayerTagServerCall(PlayFabLogin.m_PlayerPlayFabID, "TagTeamJoinerPending");
            //remove shared group players
            for (int i = 0; i < CPlayerData.m_JoinedTeamIdList.Count; i++)
            {
                // Entries are compared by exact string equality, so an ID with different casing or
                // extra spacing is not treated as the exception.
                if (CPlayerData.m_JoinedTeamIdList[i] != exceptionGroup)
                {
                    RemoveSharedGroupMembersServer(CPlayerData.m_JoinedTeamIdList[i], PlayFabLogin.m_PlayerPlayFabID);
                }
            }
            //clear current player data
            CPlayerData.m_JoinedTeamIdList.Clear();
        }
    }
    /// <summary>
    /// Shared failure path for the tag CloudScript calls and all three tag-team calls.
    /// </summary>
    static void PlayerTagFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));
    }
    #endregion
    #region PlayFab Player Tags

    public static void AddPlayerTagServerCall(string playerPlayfabID, string tagName)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        // Success only prints the CloudScript log lines and queues no event, so callers are not
        // told when the tag has been applied.
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "AddPlayerTagServerCall", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { tagName = tagName }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            // Each entry in Logs is a log line written by the cloud function during this run.
            // Printing them is the only trace of what the server side did.
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
        }, (error) =>
        {
            PlayerTagFailed(error);
        });
    }

    /// <summary>
    /// Mirror of AddPlayerTagServerCall that runs the removal cloud function. As there, completion
    /// is only visible in the printed logs.
    /// </summary>
    public static void RemovePlayerTagServerCall(string playerPlayfabID, string tagName)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "RemovePlayerTagServerCall", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { tagName = tagName }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
        }, (error) =>
        {
            PlayerTagFailed(error);
        });
    }

    /// <summary>
    /// Can query any player's tags, not only the logged-in player's. The requested playfabID is
    /// captured by the lambda and sent with the result, so listeners know whose tags arrived.
    /// </summary>
    public static void GetPlayerTags(string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.GetPlayerTags(new GetPlayerTagsRequest() { PlayFabId = playfabID },
        result =>
        {
            GetPlayerTagsSuccess(playfabID, result);
        },
        error =>
        {
            GetPlayerTagsFailed(error);
        });
    }

    static void GetPlayerTagsSuccess(string playfabID, GetPlayerTagsResult result)
    {
        CEventManager.QueueEvent(new CFabEvent_GetPlayerTagsSuccess(playfabID, result));
    }

    static void GetPlayerTagsFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));
    }
    #endregion
    #region FRIENDSTAG
    /// <summary>
    /// Sends both the requester and the friend ID to the cloud function. After printing the logs, a
    /// successful run queues the add-friend event carrying only the friend ID.
    /// </summary>
    public static void AddFriendServerCall(string fmRequesterPlayfabID, string fmFriendPlayfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "AddFriendServerCall", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { requesterPlayfabID = fmRequesterPlayfabID, friendPlayfabID = fmFriendPlayfabID }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            AddFriendServerSuccess(fmFriendPlayfabID);
        }, (error) =>
        {
            AddFriendFailed(error);
        });
    }
    /// <summary>
    /// Runs the cloud function named SetFriendTagsServerCall (plural, unlike this method). Success
    /// is reported through the same add-friend event as AddFriendServerCall, so listeners see no
    /// difference between the two.
    /// </summary>
    public static void SetFriendTagServerCall(string fmRequesterPlayfabID, string fmFriendPlayfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "SetFriendTagsServerCall", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { requesterPlayfabID = fmRequesterPlayfabID, friendPlayfabID = fmFriendPlayfabID }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            AddFriendServerSuccess(fmFriendPlayfabID);

        }, (error) =>
        {
            AddFriendFailed(error);
        });
    }
    /// <summary>
    /// CloudScript counterpart of RemoveFriend. It sends both IDs, and success queues the remove
    /// event keyed by the friend ID.
    /// </summary>
    public static void RemoveFriendServerCall(string fmRequesterPlayfabID, string fmFriendPlayfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "RemoveFriendServerCall", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { requesterPlayfabID = fmRequesterPlayfabID, friendPlayfabID = fmFriendPlayfabID }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            RemoveFriendSuccess(fmFriendPlayfabID);

        }, (error) =>
        {
            RemoveFriendFailed(error);
        });
    }
    static void AddFriendServerSuccess(string friendPlayfabID)
    {
        CEventManager.QueueEvent(new CFabEvent_AddFriendSuccess(friendPlayfabID));
    }
    /// <summary>
    /// Runs any named cloud function with a fixed inputValue parameter, then prints its logs and
    /// FunctionResult. No event is queued on success, and failures are routed through
    /// AddFriendFailed, so they appear as ordinary error displays.
    /// </summary>
    public static void ExecuteCloudScript(string CloudFunctionName)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = CloudFunctionName, // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { inputValue = "YOUR NAME" }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            // FunctionResult is whatever the cloud function returned. Printing it is the only way
            // this wrapper exposes the return value.
            print(result.FunctionResult);
        }, (error) =>
        {
            AddFriendFailed(error);
        });
    }
    /// <summary>
    /// Uses the client API to remove the friend from the logged-in player's list. The ID passed in
    /// is echoed in the success event, not read back from the result.
    /// </summary>
    public static void RemoveFriend(string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.RemoveFriend(new RemoveFriendRequest() { FriendPlayFabId = playfabID },
      result =>
      {
          RemoveFriendSuccess(playfabID);
      },
      error =>
      {
          RemoveFriendFailed(error);
      });
    }

    public static void GetFriendsList()
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        // Asks PlayFab to also include friends linked through Facebook and Steam, so the result
        // can hold more entries than friends added in-game.
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest() { IncludeFacebookFriends = true, IncludeSteamFriends = true },
        result =>
        {
            FindFriendSuccess(result);
        },
        error =>
        {
            FindFriendFailed(error);

        });
    }

    /// <summary>
    /// Sends a one-element tag list built from Tag for the given friend. Passing several tags needs
    /// several tags in that list, not repeated calls.
    /// </summary>
    public static void SetFriendTags(string FriendPlayfabID, string Tag)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        List<string> tags = new List<string>();
        tags.Add(Tag);
        PlayFabClientAPI.SetFriendTags(new SetFriendTagsRequest() { FriendPlayFabId = FriendPlayfabID, Tags = tags },
          result =>
          {
              // Success only prints the result object; no event is queued.
              print(result);
          },
          error =>
          {
              // Failures reuse the friend-list failure handler, which logs the message and queues
              // the error display.
              FindFriendFailed(error);

          });
    }


    #endregion
    #region SHAREDGROUPTAG
    /// <summary>
    /// Pairs the group ID used in the request with PlayFab's result, so listeners know which group
    /// was created.
    /// </summary>
    static void CreateSharedGroupSuccess(string playfabID, PlayFab.ClientModels.CreateSharedGroupResult result)
    {
        CEventManager.QueueEvent(new CFabEvent_CreateSharedGroupSuccess(playfabID, result));
    }
    /// <summary>
    /// Also the failure handler for AddSharedGroupMembers and UpdateSharedGroupData.
    /// </summary>
    static void CreateSharedGroupFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));

    }
    /// <summary>
    /// Creates the shared group through the client API using the caller-chosen groupID.
    /// </summary>
    public static void CreateSharedGroup(string groupID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFabClientAPI.CreateSharedGroup(new CreateSharedGroupRequest() { SharedGroupId = groupID },
          result =>
          {
              CreateSharedGroupSuccess(groupID, result);
          },
          error =>
          {
              CreateSharedGroupFailed(error);
          });

    }


    /// <summary>
    /// Adds exactly one member per call by wrapping playfabID in a single-item list. Success is
    /// only logged; no event is queued.
    /// </summary>
    public static void AddSharedGroupMembers(string groupID, string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        List<string> idList = new List<string>();
        idList.Add(playfabID);
        PlayFabClientAPI.AddSharedGroupMembers(new AddSharedGroupMembersRequest() { SharedGroupId = groupID, PlayFabIds = idList },
          result =>
          {
              // idList[0] is the only element, so the log shows the member just added.
              Debug.Log("Added" + idList[0]);
          },
          error =>
          {
              CreateSharedGroupFailed(error);
          });
    }

    /// <summary>
    /// CloudScript variant that passes the group ID and the joiner's ID to the server. Success only
    /// prints the logs, and errors go through the shared-group failure handler.
    /// </summary>
    public static void CreateSharedGroupServer(string groupID, string joinerID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "CreateSharedGroupServer", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { groupID = groupID, joinerID = joinerID }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
        }, (error) =>
        {
            AddSharedGroupMembersServerFailed(error);
        });
    }
    /// <summary>
    /// Same single-ID wrapping as AddSharedGroupMembers, but the list is sent as the ids parameter
    /// of a cloud function rather than through the client API.
    /// </summary>
    public static void AddSharedGroupMembersServer(string groupID, string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        List<string> ids = new List<string>();
        ids.Add(playfabID);
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "AddSharedGroupMembersServer", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { groupID = groupID, ids = ids }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
        }, (error) =>
        {
            AddSharedGroupMembersServerFailed(error);
        });
    }
    /// <summary>
    /// Used by RemoveAllJoinedTagTeamGroup to drop the logged-in player from each joined team
    /// group. The player ID is sent as a one-item ids list.
    /// </summary>
    public static void RemoveSharedGroupMembersServer(string groupID, string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        List<string> ids = new List<string>();
        ids.Add(playfabID);
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {

            FunctionName = "RemoveSharedGroupMembersServer", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { groupID = groupID, ids = ids }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
        }, (error) =>
        {
            AddSharedGroupMembersServerFailed(error);
        });
    }
    /// <summary>
    /// Shared failure path for the CloudScript shared-group calls and for RemoveSharedGroupMembers.
    /// </summary>
    static void AddSharedGroupMembersServerFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));

    }
    /// <summary>
    /// Writes exactly one key/value pair per call, with Public permission set on the request.
    /// </summary>
    public static void UpdateSharedGroupData(string SharedGroupId, string DataKey, string DataValue)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        // The dictionary initializer builds { DataKey: DataValue }. Updating two keys needs two
        // calls or a changed request.
        PlayFabClientAPI.UpdateSharedGroupData(new UpdateSharedGroupDataRequest() { SharedGroupId = SharedGroupId, Data = new Dictionary<string, string>() { { DataKey, DataValue } }, Permission = PlayFab.ClientModels.UserDataPermission.Public },
          result =>
          {
              Debug.Log("Updated group data" + DataKey + DataValue);
          },
          error =>
          {
              CreateSharedGroupFailed(error);
          });
    }

    /// <summary>
    /// The single argument is used both as the SharedGroupId and as the one member ID to remove.
    /// </summary>
    public static void RemoveSharedGroupMembers(string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        List<string> idList = new List<string>();
        idList.Add(playfabID);

        PlayFabClientAPI.RemoveSharedGroupMembers(new RemoveSharedGroupMembersRequest() { SharedGroupId = playfabID, PlayFabIds = idList },
          result =>
          {
              print("remove");
          },
          error =>
          {
              AddSharedGroupMembersServerFailed(error);
          });
    }
    /// <summary>
    /// The argument is used as the SharedGroupId. GetMembers = true asks PlayFab to return the
    /// member list along with the group data.
    /// </summary>
    public static void GetSharedGroupData(string playfabID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }

        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() { GetMembers = true, SharedGroupId = playfabID },
          result =>
          {
              // The requested group ID travels with the result so listeners can match the data to
              // the group they asked for.
              GetSharedGroupDataSuccess(playfabID, result);
          },
          error =>
          {
              GetSharedGroupDataFailed(error);
          });
    }

    static void GetSharedGroupDataSuccess(string playfabID, GetSharedGroupDataResult result)
    {
        CEventManager.QueueEvent(new CFabEvent_GetSharedGroupDataSuccess(playfabID, result));
    }

    static void GetSharedGroupDataFailed(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
        CEventManager.QueueEvent(new CFabEvent_DisplayError(error));

    }

    #endregion
    #region TAG TEAM
    /// <summary>
    /// Called on the team creator's side to accept a joiner. It sends the group, the joiner, a
    /// fixed "HasJoinedTagTeam" tag list and the current CPlayerData.TagTeamName to the cloud
    /// function, then queues a CFabEvent_CreatorAcceptJoinerResult for that joiner.
    /// </summary>
    public static void TagTeamCreatorAcceptJoiner(string groupID, string joinerID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        print(joinerID);
        List<string> tagNames = new List<string>();
        tagNames.Add("HasJoinedTagTeam");
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "TagTeamCreatorAcceptJoiner", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { groupID = groupID, joinerID = joinerID, tagNames = tagNames, tagName = CPlayerData.TagTeamName }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            // The cloud function is expected to return a boolean. An explicit false means the
            // joiner already has a team and produces the declined event (joinerID, false). True,
            // or a null FunctionResult, falls through to the accepted event (joinerID, true).
            if (result != null && result.FunctionResult != null && ((bool)result.FunctionResult) == false)
            {
                print("Already has team, send event to decline");
                CEventManager.QueueEvent(new CFabEvent_CreatorAcceptJoinerResult(joinerID, false));
                return;
            }
            print("Join team success");
            CEventManager.QueueEvent(new CFabEvent_CreatorAcceptJoinerResult(joinerID, true));
        }, (error) =>
        {
            PlayerTagFailed(error);
        });
    }

    //called by joiner upon successful joining
    public static void TagTeamJoinerJoinTeam(string groupID, string joinerID)
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        // Sends the same fields as the creator-side call but to TagTeamJoinerJoinTeam. Either
        // outcome only prints a message and queues no event, so callers are not notified.
        print(joinerID);
        List<string> tagNames = new List<string>();
        tagNames.Add("HasJoinedTagTeam");
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "TagTeamJoinerJoinTeam", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { groupID = groupID, joinerID = joinerID, tagNames = tagNames, tagName = CPlayerData.TagTeamName }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
            // Same boolean check as TagTeamCreatorAcceptJoiner. Here a false result only logs and
            // returns; nothing is declined or reverted locally.
            if (result != null && result.FunctionResult != null && ((bool)result.FunctionResult) == false)
            {
                print("Already has team, send event to decline");
                return;

            }
            print("Join team success");

        }, (error) =>
        {
            PlayerTagFailed(error);
        });
    }
    //called when leaving team
    public static void TagTeamLeaveTeam()
    {
        if (!PlayFabLogin.PlayerLoginIsValid())
        {
            return;
        }
        // Sends the player's current tag group ID as myID and the stored partner ID as otherID,
        // both read from shared state. Those values must be set before calling, and neither is
        // reset here after the call.
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "TagTeamLeaveTeam", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { myID = CPlayerData.m_TagGroupID, otherID = PlayFabLogin.m_TagPartnerID }, // The parameter provided to the function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        }, (result) =>
        {
            for (int i = 0; i < result.Logs.Count; i++)
            {
                print(result.Logs[i].Message);
            }
        }, (error) =>
        {
            PlayerTagFailed(error);
        });
    }

    #endregion
}
