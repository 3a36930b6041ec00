/*
 * Runs one match scene: robots register in a shared static roster, a screen tap starts the match,
 * and each destroyed robot moves to a destroyed list until one robot, or in mode 3 two teammates,
 * remain. The result then branches on CPlayerData.CurrentScreenIndex to record wins or losses and
 * return to scene 0, reload scene 1 for the next championship fight, or open the championship end
 * screen. Static flags for match started, loading finished and match over are shared with other
 * components, so Start and ResetLevel reset them. Match setup waits for the game-data-loaded
 * event, which calls Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class CGameMode : CSingleton<CGameMode>
{
    /// <summary>
    /// Compared with 3 in AddToRobotDestroyedList to turn on the check for two surviving teammates.
    /// </summary>
    public static int m_GameModeIndex = 3;

    /// <summary>
    /// When nonzero, overrides CPlayerData.CurrentScreenIndex once game data finishes loading.
    /// </summary>
    public int m_DebugGameMode = 0;
    /// <summary>
    /// Makes Init return right after setting m_FinishLoading, so no match UI is set up.
    /// </summary>
    public bool m_IsMainMenuScreen = false;

    /// <summary>
    /// Static and created in Awake, so registrations must come after this object's Awake.
    /// </summary>
    public static List<RobotCharacter> m_ActiveRobots;
    public static Transform m_PlayerTransform;
    public static List<RobotCharacter> m_DestroyedRobots;

    /// <summary>
    /// CharacterMovement.FixedUpdate and the boost methods do nothing until this is true.
    /// </summary>
    public static bool m_MatchStarted = false;
    public static bool m_FinishLoading = false;
    public static bool m_IsMatchOver = false;
    /// <summary>
    /// Written by ChampionshipMatchEnd; when true and the round earned no bonus wins, the end
    /// screen is skipped and the menu loads at once.
    /// </summary>
    private static bool m_IsSkipChampionship = false;
    /// <summary>
    /// When true, any loss also reports a defended quick fight for m_RealPlayerPlayfabID.
    /// </summary>
    public static bool m_IsChallengingRealPlayer = false;
    public static string m_RealPlayerPlayfabID;

    public CameraMovement m_Camera;

    public ChampionshipWinStreakScreenUI m_ChampionshipEndWinStreakScreen;
    public WinScreenUI m_WinScreen;

    public RobotCharacter m_TagTeamRobotPlayer;
    public RobotCharacter m_TagTeamRobotEnemy;

    public TimeUpSawBlade m_SawBladeLeft;
    public TimeUpSawBlade m_SawBladeRight;

    public GameObject m_NormalStatUI;
    public GameObject m_TagTeamStatUI;

    public GameObject m_ChampionshipUI;
    public TextMeshProUGUI m_ChampionshipMatchText;
    public GameObject m_ChampionshipEndMatchBtn;
    public GameObject m_ChampionshipSkipMatchBtn;

    public GameObject m_TapRaycastWholeScreen;
    public GameObject m_TapToStartScreen;






    /// <summary>
    /// Unity runs Awake before any Start, so robots that register from Start find the lists ready.
    /// </summary>
    private void Awake()
    {
        m_ActiveRobots = new List<RobotCharacter>();
        m_DestroyedRobots = new List<RobotCharacter>();

        if (m_TagTeamStatUI)
        {
            m_TagTeamStatUI.SetActive(true);
        }

        if (m_ChampionshipUI)
        {
            m_ChampionshipUI.SetActive(false);
        }

        if (m_ChampionshipEndMatchBtn)
        {
            m_ChampionshipEndMatchBtn.SetActive(false);
            // The skip button is hidden under the end button's null check, so it must be assigned
            // whenever the end button is.
            m_ChampionshipSkipMatchBtn.SetActive(false);
        }
    }

    void Start()
    {
        // Statics outlive scene loads, so flags and lists left over from the previous scene are
        // cleared here.
        ResetGameMode();
    }

    void Update()
    {

    }

    void FixedUpdate()
    {

    }

    /// <summary>
    /// Screen index 3 activates both tag-team robots and switches camera, saw blades and stats
    /// panel to tag mode; index 4 shows the championship panel and end button.
    /// </summary>
    void Init()
    {

        m_FinishLoading = true;

        if (m_IsMainMenuScreen)
        {
            return;
        }

        m_TagTeamStatUI.SetActive(false);
        m_NormalStatUI.SetActive(true);

        if (m_ChampionshipUI)
        {
            m_ChampionshipUI.SetActive(false);
        }

        if (CPlayerData.CurrentScreenIndex == 3)
        {
            m_TagTeamRobotPlayer.gameObject.SetActive(true);
            m_TagTeamRobotEnemy.gameObject.SetActive(true);

            m_TagTeamRobotPlayer.InitLoadLevelFinished();
            m_TagTeamRobotEnemy.InitLoadLevelFinished();

            m_Camera.SetTagTeamMode();

            m_SawBladeLeft.SetTagTeamMode();
            m_SawBladeRight.SetTagTeamMode();

            m_TagTeamStatUI.SetActive(true);
            m_NormalStatUI.SetActive(false);
        }
        else if (CPlayerData.CurrentScreenIndex == 4)
        {
            // In either tutorial state the end button is shown, and it can be pressed only once
            // the match count is at least 1; at count 0 it is shown disabled.
            if (CPlayerData.m_HasFinishedTutorial == false)
            {
                if (GameInstance.m_ChampionshipMatchCount < 1)
                {
                    m_ChampionshipEndMatchBtn.SetActive(true);
                    m_ChampionshipEndMatchBtn.GetComponent<Button>().interactable = false;
                }
                else
                {
                    m_ChampionshipEndMatchBtn.SetActive(true);
                    m_ChampionshipEndMatchBtn.GetComponent<Button>().interactable = true;
                }
            }
            else
            {
                if (GameInstance.m_ChampionshipMatchCount < 1)
                {
                    m_ChampionshipEndMatchBtn.SetActive(true);
                    m_ChampionshipEndMatchBtn.GetComponent<Button>().interactable = false;
                }
                else
                {
                    m_ChampionshipEndMatchBtn.SetActive(true);
                    m_ChampionshipEndMatchBtn.GetComponent<Button>().interactable = true;
                }
            }
            m_ChampionshipUI.SetActive(true);
            // The match count is zero-based, so the first match displays 1.
            m_ChampionshipMatchText.text = (GameInstance.m_ChampionshipMatchCount + 1).ToString();
        }

    }




    public static void AddToRobotList(RobotCharacter robot)
    {
        m_ActiveRobots.Add(robot);
    }

    /// <summary>
    /// Only a robot flagged as player sets the transform; other robots leave any earlier value in
    /// place.
    /// </summary>
    public static void SetPlayerRobot(RobotCharacter playerRobot)
    {
        if (playerRobot.m_IsPlayer)
        {
            m_PlayerTransform = playerRobot.m_Movement.transform;
        }
    }

    /// <summary>
    /// Hides the tap catcher and championship buttons, raises the game-started event, and sets
    /// m_MatchStarted before telling each robot and both saw blades to start.
    /// </summary>
    public void TapScreenStartGame()
    {
        SoundManager.PlayVoiceRecording(1f, 1f);
        m_TapRaycastWholeScreen.SetActive(false);

        if (CPlayerData.CurrentScreenIndex == 4)
        {
            CSingleton<CGameMode>.Instance.m_ChampionshipEndMatchBtn.SetActive(false);
            CSingleton<CGameMode>.Instance.m_ChampionshipSkipMatchBtn.SetActive(false);
        }

        CEventManager.QueueEvent(new CEventPlayer_PlayerGameStarted());
        m_MatchStarted = true;
        for (int i = 0; i < m_ActiveRobots.Count; i ++)
        {
            m_ActiveRobots[i].StartMatch();
        }

        CSingleton<CGameMode>.Instance.m_SawBladeLeft.SetStartMatch();
        CSingleton<CGameMode>.Instance.m_SawBladeRight.SetStartMatch();
    }

    /// <summary>
    /// Ignored once m_IsMatchOver is set, so later destructions cannot change the result. Example:
    /// four robots on two teams; after both team 1 robots fall, the two team 0 robots remain in
    /// mode 3 and both get OnWin. With exactly one robot left it wins alone; otherwise the match
    /// goes on.
    /// </summary>
    public static void AddToRobotDestroyedList(RobotCharacter robot)
    {
        if (m_IsMatchOver)
        {
            return;
        }

        bool foundWinner = false;
        bool playerResultFound = false;

        CEventManager.QueueEvent(new CEventPlayer_RobotDestroyed(robot.gameObject));

        m_ActiveRobots.Remove(robot);
        m_DestroyedRobots.Add(robot);

        if (m_GameModeIndex == 3 && m_ActiveRobots.Count == 2 && m_ActiveRobots[0].m_TeamIndex == m_ActiveRobots[1].m_TeamIndex)
        {
            playerResultFound = true;

            m_ActiveRobots[0].OnWin();
            m_ActiveRobots[1].OnWin();
            CSingleton<CGameMode>.Instance.m_Camera.SetTagWinner(m_ActiveRobots[0].m_Movement.gameObject, m_ActiveRobots[1].m_Movement.gameObject);
        }

        if (m_ActiveRobots.Count == 1)
        {
            playerResultFound = true;

            m_ActiveRobots[0].OnWin();
            CSingleton<CGameMode>.Instance.m_Camera.SetWinner(m_ActiveRobots[0].m_Movement.gameObject);
        }
        else if (m_ActiveRobots.Count <= 0)
        {
            print("Something wrong, no winner here");
        }

        if (playerResultFound)
        {
            CEventManager.QueueEvent(new CEventPlayer_PlayerGameEnded());
            foundWinner = true;
        }

        if (foundWinner == false)
        {
            return;
        }

        // Every robot destroyed during the match gets OnLose, including ones destroyed long before
        // the winner was decided.
        for (int i = 0; i < m_DestroyedRobots.Count; i ++)
        {
            m_DestroyedRobots[i].OnLose();
        }

        // Team 0 counts as the player's side, so a tag win where the first survivor is a teammate
        // still counts as a player win.
        if (m_ActiveRobots[0].m_IsPlayer || m_ActiveRobots[0].m_TeamIndex == 0)
        {
            CSingleton<CGameMode>.Instance.PlayerWin();
        }
        else
        {
            CSingleton<CGameMode>.Instance.PlayerLose();
        }

        CSingleton<CGameMode>.Instance.m_SawBladeLeft.SetEndMatch();
        CSingleton<CGameMode>.Instance.m_SawBladeRight.SetEndMatch();

        m_IsMatchOver = true;
    }

    /// <summary>
    /// Screen index 1 and 3 bump win counters and return to the menu after a delay; 2 opens the win
    /// screen and updates quick fight and streak without leaving; 4 counts a championship win and
    /// advances the championship; any other index just returns to the menu.
    /// </summary>
    void PlayerWin()
    {
        CEventManager.QueueEvent(new CEventPlayer_PlayerWin());

        if (CPlayerData.CurrentScreenIndex == 1)
        {
            CPlayerData.TournamentWinAmount ++;

            StartCoroutine(GoMainScreenLevelDelayed());
        }
        else if (CPlayerData.CurrentScreenIndex == 2)
        {
            CSingleton<CGameMode>.Instance.m_WinScreen.OnWin();

            CPlayerData.WinQuickFight();
            
            CPlayerData.WinStreak ++;

        }
        else if (CPlayerData.CurrentScreenIndex == 3)
        {
            print("Tag team win");
            StartCoroutine(GoMainScreenLevelDelayed());
            CPlayerData.m_TagTeamData.winCount++;
            CPlayerData.TagTeamWinAmount ++;
        }
        else if (CPlayerData.CurrentScreenIndex == 4)
        {
            print("Championship win");
            GameInstance.m_ChampionshipWinCount ++;
            ChampionshipMatchEnd();
            
        }
        else
        {
            StartCoroutine(GoMainScreenLevelDelayed());
        }
    }

    /// <summary>
    /// Order matters: publish the win display, then reset the match count and opponent, then save
    /// with screen 0 and load scene 0.
    /// </summary>
    public void OnPressChampionshipEndWinStreakScreenCloseButton()
    {
        CSingleton<CGameMode>.Instance.m_ChampionshipEndWinStreakScreen.CloseScreen();
        PlayFabLogin.UpdateChampionshipWinCountDisplayData();

        GameInstance.ResetChampionshipMatchCount();
        PlayFabLogin.SetChampionshipFightOpponent(0);
        CPlayerData.CurrentScreenIndex = 0;
        // The save runs after the index is set to 0 and the championship is reset, so the stored
        // data holds the menu index.
        CGameData.instance.SaveGameData();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Maps the round's win count to bonus wins by bands: 0 or 1 gives 0, 2 gives 1, 3 to 5 give 3,
    /// 6 to 8 give 6, 9 to 11 give 10, 12 or 13 give 15, 14 or more give 21. Example: 10 wins fall
    /// in the 9 band, bonus 10.
    /// </summary>
    private static int GetChampionshipWinStreakBonus()
    {
        int bonus = 0;

        if (GameInstance.m_ChampionshipWinCount >= 14)
        {
            bonus = 21;

        }
        else if (GameInstance.m_ChampionshipWinCount >= 12)
        {
            bonus = 15;

        }
        else if (GameInstance.m_ChampionshipWinCount >= 9)
        {
            bonus = 10;
        }
        else if (GameInstance.m_ChampionshipWinCount >= 6)
        {
            bonus = 6;
        }
        else if (GameInstance.m_ChampionshipWinCount >= 3)
        {
            bonus = 3;
        }
        else if (GameInstance.m_ChampionshipWinCount == 2)
        {
            bonus = 1;
        }

        return bonus;
    }

    /// <summary>
    /// While the advanced match count is below the opponent count, the next opponent is set and
    /// scene 1 loads, at once when skipping or after the delayed save otherwise. Once it reaches
    /// the opponent count the round closes: wins plus bonus are credited and the end screen opens.
    /// </summary>
    void ChampionshipMatchEnd(bool skipChampionship = false)
    {
        m_IsSkipChampionship = skipChampionship;

        GameInstance.AddChampionshipMatchCount();

        if (GameInstance.m_ChampionshipMatchCount >= GameInstance.m_ChampionshipOpponentCount)
        {
            GameInstance.m_ChampionshipRoundsPlayed ++;

            int winStreakBonus = GetChampionshipWinStreakBonus();
            // Example: 6 wins earn bonus 6, so 12 wins are credited.
            int bonusWinCount = winStreakBonus + GameInstance.m_ChampionshipWinCount;

            // Runs in addition to the branch below; it needs the tutorial finished and wins of at
            // least one less than the public max player count.
            if (CPlayerData.m_HasFinishedTutorial && GameInstance.m_ChampionshipWinCount >= PlayFabLogin.m_ChampMaxPlayerCountPublic - 1)
            {
                print("Straightaway promote");
                PlayFabLogin.ChampionshipInstantWin();
            }

            // A skip that earned no bonus goes straight to the close-button handler, which resets
            // the championship and loads scene 0.
            if (bonusWinCount <= 0 && m_IsSkipChampionship)
            {
                OnPressChampionshipEndWinStreakScreenCloseButton();
            }
            else
            {
                int winCount = 0;
                
                for (int i = 0; i < PlayFabLogin.m_ChampionshipPlayerDataList.Count; i ++)
                {
                    if (PlayFabLogin.m_ChampionshipPlayerDataList[i].playfabID == PlayFabLogin.m_PlayerPlayFabID)
                    {
                        // winCount keeps the stored value from before the bonus and is passed to
                        // the end screen along with the bonus and this round's wins.
                        winCount = PlayFabLogin.m_ChampionshipPlayerDataList[i].winCount;
                        PlayFabLogin.m_ChampionshipPlayerDataList[i].winCount += bonusWinCount;
                        break;
                    }
                }

                if (bonusWinCount > 0)
                {
                    PlayFabLogin.AddChampionshipWinCountCache(PlayFabLogin.m_PlayerPlayFabID, bonusWinCount);
                }

                m_ChampionshipEndWinStreakScreen.OpenScreen(winStreakBonus, GameInstance.m_ChampionshipWinCount, winCount, skipChampionship);

                // Cleared only after the end screen has been given it, so the next round starts
                // from zero.
                GameInstance.m_ChampionshipWinCount = 0;

                m_ChampionshipEndMatchBtn.SetActive(false);
                m_ChampionshipSkipMatchBtn.SetActive(false);
                m_TapRaycastWholeScreen.SetActive(false);
                m_TapToStartScreen.SetActive(false);
            }
        }
        else
        {
            PlayFabLogin.SetChampionshipFightOpponent(GameInstance.m_ChampionshipMatchCount);

            if (skipChampionship)
            {
                SceneManager.LoadScene(1);
            }
            else
            {
                StartCoroutine(ResetLevelDelayed());
            }
        }
    }

    /// <summary>
    /// In a championship the opponent is credited 1 plus a tenth of the player's stored win count,
    /// rounded down; for example 25 wins gives 1 + 2 = 3. The round then advances as a win does.
    /// Other modes raise the lose event and return to the menu.
    /// </summary>
    void PlayerLose()
    {
        print("PlayerLose");

        if (CPlayerData.CurrentScreenIndex == 4)
        {

            print("Championship lose");
            int winCount = 0;

            for (int i = 0; i < PlayFabLogin.m_ChampionshipPlayerDataList.Count; i ++)
            {
                if (PlayFabLogin.m_ChampionshipPlayerDataList[i].playfabID == PlayFabLogin.m_PlayerPlayFabID)
                {
                    winCount = PlayFabLogin.m_ChampionshipPlayerDataList[i].winCount;
                    break;
                }
            }

            PlayFabLogin.AddChampionshipWinCountCache(PlayFabLogin.m_ChampionshipOpponentPlayerData.playfabID, 1 + Mathf.FloorToInt(winCount * 0.1f));

            ChampionshipMatchEnd();
        }
        else
        {
            CEventManager.QueueEvent(new CEventPlayer_PlayerLose());
            StartCoroutine(GoMainScreenLevelDelayed());  
        }

        // Runs in every mode, after the branch above.
        if (m_IsChallengingRealPlayer)
        {
            PlayFabLogin.PF_AddUserDefendQuickFightCount(m_RealPlayerPlayfabID, 1);
        }
    }

    /// <summary>
    /// Clears match state like ResetGameMode but leaves m_IsChallengingRealPlayer as it is, then
    /// returns to the menu.
    /// </summary>
    public void ResetLevel()
    {
        m_IsMatchOver = false;
        m_MatchStarted = false;
        m_FinishLoading = false;
        m_ActiveRobots.Clear();
        m_DestroyedRobots.Clear();

        StartCoroutine(GoMainScreenLevelDelayed());
    }

    /// <summary>
    /// Waits 1 second, saves with screen index 0, waits 3 more seconds, then loads scene 0.
    /// </summary>
    IEnumerator GoMainScreenLevelDelayed()
    {
        yield return new WaitForSeconds(1f);

        CPlayerData.CurrentScreenIndex = 0;
        CGameData.instance.SaveGameData();

        yield return new WaitForSeconds(3f);

        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Same timing, but it saves screen index 4 and reloads scene 1 for the next championship
    /// fight.
    /// </summary>
    IEnumerator ResetLevelDelayed()
    {
        yield return new WaitForSeconds(1f);

        CPlayerData.CurrentScreenIndex = 4;
        CGameData.instance.SaveGameData();

        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(1);
    }

    void ResetGameMode()
    {
        m_IsMatchOver = false;
        m_MatchStarted = false;
        m_FinishLoading = false;
        m_IsChallengingRealPlayer = false;
        m_ActiveRobots.Clear();
        m_DestroyedRobots.Clear();


    }

    public void OnPressChampionshipEndButton()
    {
        if (CPlayerData.CurrentScreenIndex == 4)
        {
            print("Championship end");
            // The count is set to 15 before ChampionshipMatchEnd adds to it and compares it with
            // the opponent count.
            GameInstance.m_ChampionshipMatchCount = 15;
            ChampionshipMatchEnd(true);

      

        }
    }
    
    public void OnPressChampionshipSkipButton()
    {
        if (CPlayerData.CurrentScreenIndex == 4)
        {
            print("Championship skip");
            // Ends the current match without a result; unless the round is then complete, scene 1
            // reloads at once with the next opponent.
            ChampionshipMatchEnd(true);

        }
    }



    void OnEnable()
    {
        // Listeners are only registered while playing or on a mobile platform.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    /// <summary>
    /// Init reads CPlayerData, so it runs only after game data has loaded and any debug override is
    /// applied.
    /// </summary>
    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        if (m_DebugGameMode != 0)
        {
            CPlayerData.CurrentScreenIndex = m_DebugGameMode;
        }
        Init();
    }
}
