/*
 * Forwards game and UI events to Unity Analytics as custom events. OnEnable registers one handler
 * per event type with CEventManager, and OnDisable removes those handlers under the same
 * condition. Each handler turns its event, and sometimes CPlayerData state, into an event name
 * with an optional parameter dictionary. A few handlers also log through FacebookManager, and
 * OnApplicationQuit reports tutorial progress and session time on exit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalytic : MonoBehaviour
{
    // Enable events
    void OnEnable()
    {
        // Each listener here has a matching RemoveListener in OnDisable under the same guard; keep
        // the two lists in step when adding or dropping an event.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_PlayerLose>(CPlayer_OnPlayerLose);
            CEventManager.AddListener<CEventPlayer_PlayerWin>(CPlayer_OnPlayerWin);
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnMatchStarted);

            // The crate, tutorial, ad, fuse, rename, swap, shop and boost events below each go to
            // one handler of matching name.
            CEventManager.AddListener<CEventPlayer_AddCrateBox>(CPlayer_OnAddCrateBox);
            CEventManager.AddListener<CEventPlayer_OpenCrateBox>(CPlayer_OnOpenCrateBox);

            CEventManager.AddListener<CEventPlayer_TutorialFinished>(CPlayer_OnTutorialFinished);

            CEventManager.AddListener<CEventPlayer_FinishedWatchAd>(CPlayer_OnFinishedWatchAd);

            CEventManager.AddListener<CEventPlayer_OnFuseParts>(CPlayer_OnOnFuseParts);

            CEventManager.AddListener<CEventUI_TagTeamMatchesOver>(CPlayer_OnTagTeamMatchesOver);

            CEventManager.AddListener<CEventUI_RenameRobot>(CPlayer_OnRenameRobot);

            CEventManager.AddListener<CEventUI_RenameTagTeamName>(CPlayer_OnRenameTagTeamName);

            // The spacing inside the angle brackets does not change the call; it registers like
            // the others.
            CEventManager.AddListener < CEventUI_SwapMachine >(CPlayer_OnSwapMachine);

            CEventManager.AddListener<CEventPlayer_OnBuyCrateBoxWithCoins>(CPlayer_OnBuyCrateBoxWithCoins);
            CEventManager.AddListener<CEventPlayer_OnOpenCrateBoxCoinShopScreen>(CPlayer_OnOpenCrateBoxCoinShopScreen);

            CEventManager.AddListener<CEventPlayer_BoostBackward>(CPlayer_OnBoostBackward);
            CEventManager.AddListener<CEventPlayer_BoostForward>(CPlayer_OnBoostForward);
            CEventManager.AddListener<CEventPlayer_BoostUpward>(CPlayer_OnBoostUpward);

            CEventManager.AddListener<CEventPlayer_OpenShopScreen>(CPlayer_OnOpenShopScreen);
            CEventManager.AddListener<CEventPlayer_OpenShopButtonUI>(CPlayer_OnOpenShopButtonUI);
        }
    }

    // Disable events
    void OnDisable()
    {
        // The guard and list mirror OnEnable; removing a type here without adding it there, or the
        // reverse, leaves the two out of step.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_PlayerLose>(CPlayer_OnPlayerLose);
            CEventManager.RemoveListener<CEventPlayer_PlayerWin>(CPlayer_OnPlayerWin);
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnMatchStarted);

            CEventManager.RemoveListener<CEventPlayer_AddCrateBox>(CPlayer_OnAddCrateBox);
            CEventManager.RemoveListener<CEventPlayer_OpenCrateBox>(CPlayer_OnOpenCrateBox);

            CEventManager.RemoveListener<CEventPlayer_TutorialFinished>(CPlayer_OnTutorialFinished);

            CEventManager.RemoveListener<CEventPlayer_FinishedWatchAd>(CPlayer_OnFinishedWatchAd);

            CEventManager.RemoveListener<CEventPlayer_OnFuseParts>(CPlayer_OnOnFuseParts);

            CEventManager.RemoveListener<CEventUI_TagTeamMatchesOver>(CPlayer_OnTagTeamMatchesOver);

            CEventManager.RemoveListener<CEventUI_RenameRobot>(CPlayer_OnRenameRobot);

            CEventManager.RemoveListener<CEventUI_RenameTagTeamName>(CPlayer_OnRenameTagTeamName);

            CEventManager.RemoveListener<CEventUI_SwapMachine>(CPlayer_OnSwapMachine);

            CEventManager.RemoveListener<CEventPlayer_OnBuyCrateBoxWithCoins>(CPlayer_OnBuyCrateBoxWithCoins);
            CEventManager.RemoveListener<CEventPlayer_OnOpenCrateBoxCoinShopScreen>(CPlayer_OnOpenCrateBoxCoinShopScreen);

            CEventManager.RemoveListener<CEventPlayer_BoostBackward>(CPlayer_OnBoostBackward);
            CEventManager.RemoveListener<CEventPlayer_BoostForward>(CPlayer_OnBoostForward);
            CEventManager.RemoveListener<CEventPlayer_BoostUpward>(CPlayer_OnBoostUpward);

            CEventManager.RemoveListener<CEventPlayer_OpenShopScreen>(CPlayer_OnOpenShopScreen);
            CEventManager.RemoveListener<CEventPlayer_OpenShopButtonUI>(CPlayer_OnOpenShopButtonUI);
        }
    }

    void CPlayer_OnPlayerLose(CEventPlayer_PlayerLose evt) 
    {

        // CurrentScreenIndex picks the report: 1 sends a tournament event, 2 a full match event
        // with the robot's stats and part indices, 3 a bare tag team event, and any other value
        // sends nothing.
        if (CPlayerData.CurrentScreenIndex == 1)
        {
            // Tournament losses report only the robot's HP.
            Analytics.CustomEvent
            (
                "Tournament Lose",
                new Dictionary<string, object>
                {
                    { "Robot HP", CPlayerData.HP},
                }
            );
        }

        else if (CPlayerData.CurrentScreenIndex == 2)
        {
            // Uses the same keys as "Match Win", so losses and wins can be compared field by
            // field.
            Analytics.CustomEvent
           (
               "Match Lose",
               new Dictionary<string, object>
               {
                    {"Streak" , CPlayerData.WinStreak},
                    {"Robot Atk", CPlayerData.AtkPower},
                    {"Robot HP", CPlayerData.HP},
                    {"Robot EN", CPlayerData.Energy},
                    {"Robot Head", CPlayerData.Head.m_HeadIndex},
                    {"Robot Arm", CPlayerData.Arm.m_ArmIndex},
                    {"Robot Core", CPlayerData.Core.m_CoreIndex},
                    {"Robot Leg", CPlayerData.Leg.m_LegIndex},
                    {"Robot L Weapon", CPlayerData.LWeapon.m_WeaponIndex},
                    {"Robot R Weapon", CPlayerData.RWeapon.m_WeaponIndex},
                    {"Robot L Shoulder Weapon", CPlayerData.LShoulderWeapon.m_WeaponIndex},
                    {"Robot R Shoulder Weapon", CPlayerData.RShoulderWeapon.m_WeaponIndex},
                    {"Robot Chip", CPlayerData.Chip.m_ChipIndex}
               }
           );
        }
        else if (CPlayerData.CurrentScreenIndex == 3)
        {
            // Tag team losses send the name alone.
            Analytics.CustomEvent("Lose tag team match");
        }
    }

    void CPlayer_OnPlayerWin(CEventPlayer_PlayerWin evt)
    {

        // Same screen split as CPlayer_OnPlayerLose, but a tournament win reports the two hand
        // weapon indices instead of HP.
        if (CPlayerData.CurrentScreenIndex == 1)
        {
            Analytics.CustomEvent
            (
                "Tournament Win",
                new Dictionary<string, object>
                {
                    { "Robot L Weapon", CPlayerData.LWeapon.m_WeaponIndex},
                    { "Robot R Weapon", CPlayerData.RWeapon.m_WeaponIndex},
                }
            );
        }

        else if (CPlayerData.CurrentScreenIndex == 2)
        {
            Analytics.CustomEvent
           (
               "Match Win",
               new Dictionary<string, object>
               {
                    {"Streak" , CPlayerData.WinStreak},
                    {"Robot Atk", CPlayerData.AtkPower},
                    {"Robot HP", CPlayerData.HP},
                    {"Robot EN", CPlayerData.Energy},
                    {"Robot Head", CPlayerData.Head.m_HeadIndex},
                    {"Robot Arm", CPlayerData.Arm.m_ArmIndex},
                    {"Robot Core", CPlayerData.Core.m_CoreIndex},
                    {"Robot Leg", CPlayerData.Leg.m_LegIndex},
                    {"Robot L Weapon", CPlayerData.LWeapon.m_WeaponIndex},
                    {"Robot R Weapon", CPlayerData.RWeapon.m_WeaponIndex},
                    {"Robot L Shoulder Weapon", CPlayerData.LShoulderWeapon.m_WeaponIndex},
                    {"Robot R Shoulder Weapon", CPlayerData.RShoulderWeapon.m_WeaponIndex},
                    {"Robot Chip", CPlayerData.Chip.m_ChipIndex}
               }
           );
        }
        else if (CPlayerData.CurrentScreenIndex == 3)
        {
            // Tag team wins likewise carry no parameters.
            Analytics.CustomEvent("Win tag team match");
        }
    }

    void CPlayer_OnMatchStarted(CEventPlayer_PlayerGameStarted evt)
    {
        // Sent for every game start, with no screen check and no parameters.
        Analytics.CustomEvent("Match Started");
    }

    void CPlayer_OnAddCrateBox(CEventPlayer_AddCrateBox evt)
    {
        // Counts crates gained; nothing about the crate itself is sent.
        Analytics.CustomEvent("Add CrateBox");
    }
    void CPlayer_OnOpenCrateBox(CEventPlayer_OpenCrateBox evt)
    {
        // Logged to FacebookManager for every opened crate, before the gem check picks the
        // analytics event name.
        FacebookManager.LogOpenCrate();

        // Both branches send the same crate type; only the event name tells gem unlocks apart.
        if (evt.m_UnlockWithGem == false)
        {
            Analytics.CustomEvent
                (
                    "Open CrateBox", 
                    new Dictionary<string, object>
                    {
                        { "Crate index", evt.m_CrateType},
                    }
                );
        }
        else
        {
            Analytics.CustomEvent
               (
                   "Open CrateBox With Gem",
                   new Dictionary<string, object>
                   {
                        { "Crate index", evt.m_CrateType},
                   }
               );
        }
    }

    /// <summary>
    /// Runs when Unity reports the application quitting, so the session summary goes out on exit.
    /// </summary>
    void OnApplicationQuit()
    {
        // When m_TutorialIndex is under 11 an extra QuitGame event carries that index, so such a
        // quit sends two QuitGame events.
        if (CPlayerData.m_TutorialIndex < 11)
        {
            Analytics.CustomEvent("QuitGame", 
                                  new Dictionary<string, object>
                                  {
                                      { "Tutorial Not Finished", CPlayerData.m_TutorialIndex}
                                  });
        }

        // Sent on every quit, carrying CGameManager.TotalGameSceneTime.
        Analytics.CustomEvent("QuitGame", 
                                  new Dictionary<string, object>
                                  {
                                      { "Session Time", CGameManager.TotalGameSceneTime}
                                  });
    }

    void CPlayer_OnTutorialFinished(CEventPlayer_TutorialFinished evt)
    {
        // Logged to both FacebookManager and Unity Analytics.
        FacebookManager.LogTutorialFinished();

        Analytics.CustomEvent("Tutorial Finished");
    }

    void CPlayer_OnFinishedWatchAd(CEventPlayer_FinishedWatchAd evt)
    {
        // Ad indices 0 and 1 have event names; any other index sends nothing.
        if (evt.m_AdIndex == 0)
            Analytics.CustomEvent("Skip Time Ad");
        else if (evt.m_AdIndex == 1)
            Analytics.CustomEvent("Get Gem Ad");
    }

    void CPlayer_OnOnFuseParts(CEventPlayer_OnFuseParts evt)
    {
        // The event name alone tells first-time from recurring fusing; no parameters are attached.
        if (evt.m_IsRecurringUser == true)
            Analytics.CustomEvent("Fuse part recurring");
        else
            Analytics.CustomEvent("Fuse part first time");
    }
    void CPlayer_OnTagTeamMatchesOver(CEventUI_TagTeamMatchesOver evt)
    {
        // Reports the rank carried in the event, not one read from CPlayerData.
        Analytics.CustomEvent
            (
                "TagTeamMatchesOver", 
                new Dictionary<string, object>
                {
                    { "Player Rank", evt.m_PlayerRank},
                }
            );
    }
    void CPlayer_OnRenameRobot(CEventUI_RenameRobot evt)
    {
        // The new robot name is sent as entered, under the key "Name".
        Analytics.CustomEvent
            (
                "RenameRobot",
                new Dictionary<string, object>
                {
                    { "Name", evt.m_Name},
                }
            );
    }
    void CPlayer_OnRenameTagTeamName(CEventUI_RenameTagTeamName evt)
    {
        // Uses the same "Name" key as RenameRobot; only the event name separates the two.
        Analytics.CustomEvent
            (
                "RenameTagTeamName",
                new Dictionary<string, object>
                {
                    { "Name", evt.m_Name},
                }
            );
    }
    void CPlayer_OnSwapMachine(CEventUI_SwapMachine evt)
    {
        // This and the handlers below, except the last, send just a name, with nothing taken from
        // the event object.
        Analytics.CustomEvent
            (
                "SwapMachine"
            );
    }

    void CPlayer_OnBuyCrateBoxWithCoins(CEventPlayer_OnBuyCrateBoxWithCoins evt)
    {
        // Recorded apart from "Open CrateBox", which is sent when a crate is opened.
        Analytics.CustomEvent
            (
                "BuyCrateBoxWithCoins"
            );
    }

    void CPlayer_OnOpenCrateBoxCoinShopScreen(CEventPlayer_OnOpenCrateBoxCoinShopScreen evt)
    {
        Analytics.CustomEvent
            (
                "OpenCrateBoxCoinShopScreen"
            );
    }

    void CPlayer_OnBoostBackward(CEventPlayer_BoostBackward evt)
    {
        // Each of the three boost handlers sends its own event name per boost, with no direction
        // parameter.
        Analytics.CustomEvent
            (
                "BoostBackward"
            );
    }

    void CPlayer_OnBoostForward(CEventPlayer_BoostForward evt)
    {
        Analytics.CustomEvent
            (
                "BoostForward"
            );
    }

    void CPlayer_OnBoostUpward(CEventPlayer_BoostUpward evt)
    {
        Analytics.CustomEvent
            (
                "BoostUpward"
            );
    }

    void CPlayer_OnOpenShopScreen(CEventPlayer_OpenShopScreen evt)
    {
        Analytics.CustomEvent
            (
                "OpenShopScreen"
            );
    }

    void CPlayer_OnOpenShopButtonUI(CEventPlayer_OpenShopButtonUI evt)
    {
        // Reports which shop button was used through the event's m_Index.
        Analytics.CustomEvent
            (
                "OpenShopButtonUI",
                new Dictionary<string, object>
                {
                    { "Index", evt.m_Index},
                }
            );
    }
}
