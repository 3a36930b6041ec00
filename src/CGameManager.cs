/*
 * Keeps session timing and save state through a singleton. Awake wipes the save when the ResetGame
 * preference is 1, then LoadDelay loads or creates save data and queues
 * CEventPlayer_GameDataFinishLoaded. Each frame Update advances the scene and game clocks and
 * several CPlayerData timers; EvaluateTimePassed adds the seconds reported by
 * CFabEvent_EvaluateTimePassed to those same timers. Saving happens on quit, on pause and before a
 * scene change, but only after more than half a second of scene time.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CGameManager : CSingleton<CGameManager>
{
    private CGameData m_GameData;

    private static double m_TimePassed;
    private static double m_TotalTimePassed;

    private static Transform m_Player = null;

    public static bool m_IsMobile;
    private static float m_TotalGameSceneTime = 0f;
    private static float m_TotalGameTime = 0f;

    public static Transform Player
    {
        get { return m_Player; }
        set { m_Player = value; }
    }
    public static float TotalGameSceneTime
    {
        get { return m_TotalGameSceneTime; }
        set { m_TotalGameSceneTime = value; }
    }
    public static float TotalGameTime
    {
        get { return m_TotalGameTime; }
        set { m_TotalGameTime = value; }
    }
    public static float m_MatchStartWaitTime = 4f;
    public static double TimePassed
    {
        get { return m_TimePassed; }
    }
    public static double TotalTimePassed
    {
        get { return m_TotalTimePassed; }
        set { m_TotalTimePassed = value; }
    }

    /// <summary>
    /// Unity runs Awake before Start, so loading has already begun by the time Init resets scene
    /// time here. m_IsMobile ends up true only on iPhone and Android players.
    /// </summary>
    private void Start()
    {
        Init();

        m_IsMobile = true;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            m_IsMobile = true;
        }       
        else
        {
            m_IsMobile = false;
        }
    }
    private void Awake()
    {
        m_GameData = CGameData.instance;

        if (PlayerPrefs.HasKey("ResetGame") && PlayerPrefs.GetInt("ResetGame") == 1)
        {
            CSaveLoad.Delete();
            PlayerPrefs.SetInt("ResetGame", 0);
        }

        StartCoroutine(LoadDelay());
    }

    /// <summary>
    /// The crate timer advances only while CPlayerData.m_HasActivatedCrateTimer is true; the other
    /// three timers always advance.
    /// </summary>
    private void Update()
    {
        m_TotalGameSceneTime += Time.deltaTime;
        m_TotalGameTime += Time.deltaTime;

        if (CPlayerData.m_HasActivatedCrateTimer == true)
        {
            CPlayerData.CrateTimePassed += Time.deltaTime;
        }

        CPlayerData.TagTeamTimePassed += Time.deltaTime;
        CPlayerData.ChampionshipTimePassed += Time.deltaTime;
        CPlayerData.FreeCrateTimePassed += Time.deltaTime;
    }
    void FixedUpdate()
    {
    }

    /// <summary>
    /// The short waits push loading past the first frame. The 0.1 second gap means listeners see
    /// the finished event only after data has been loaded or defaulted.
    /// </summary>
    IEnumerator LoadDelay()
    {
        yield return new WaitForSeconds(0.001f);
        LoadData();
        yield return new WaitForSeconds(0.1f);
        CEventManager.QueueEvent(new CEventPlayer_GameDataFinishLoaded());
    }

    void Init()
    {
        StartCoroutine(changeFramerate());
        TotalGameSceneTime = 0f;
    }
    void LoadData()
    {
        if (CSaveLoad.Load())
        {
            print("Load save data");
            CGameData.instance.PropagateLoadData();
        }
        else
        {
            print("Create new save data");
            CSaveLoad.Save();
            CPlayerData.CreateDefaultData();
        }
    }

    /// <summary>
    /// Sets the target frame rate to 60 one second after Init starts this coroutine.
    /// </summary>
    IEnumerator changeFramerate()
    {
        yield return new WaitForSeconds(1f);
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// CurrentScreenIndex is reset before saving, so the stored value is 0.
    /// </summary>
    void OnApplicationQuit()
    {
        CPlayerData.CurrentScreenIndex = 0;
        SaveGameData();
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SaveGameData();
        }
        else
        {
            PlayFabLogin.GetGameStartTimestamp();
        }
    }

    /// <summary>
    /// Subtracts the Unix epoch and returns seconds, so one day after the epoch gives 86400.
    /// DateTime subtraction ignores Kind, so a local time yields seconds counted in local time.
    /// </summary>
    public double DateTimeToUnixTimestamp(DateTime dateTime)
    {
        return (dateTime - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// A negative input is clamped to 0 and changes nothing. TotalTimePassed grows only when a
    /// SavedTime preference is set; it restarts from the stored TotalTimePassed string, so a stored
    /// 100 plus 30 gives 130. m_TimePassed is zeroed at the end, so TimePassed reads 0 between
    /// calls.
    /// </summary>
    private void EvaluateTimePassed(int timePassed)
    {
        print("Time passed : " + timePassed);
        m_TimePassed = timePassed;
        print("Time Passed : " + m_TimePassed);

        if (m_TimePassed < 0)
        {
            m_TimePassed = 0;
        }

        if (PlayerPrefs.GetString("SavedTime") != null && PlayerPrefs.GetString("SavedTime") != "")
        {
            if (PlayerPrefs.GetString("TotalTimePassed") != null && PlayerPrefs.GetString("TotalTimePassed") != "")
            {
                m_TotalTimePassed = Convert.ToDouble(PlayerPrefs.GetString("TotalTimePassed"));
            }

            m_TotalTimePassed += m_TimePassed;
        }

        if (CPlayerData.m_HasActivatedCrateTimer == true)
        {
            CPlayerData.CrateTimePassed += m_TimePassed;
        }

        CPlayerData.TagTeamTimePassed += m_TimePassed;
        CPlayerData.ChampionshipTimePassed += m_TimePassed;
        CPlayerData.FreeCrateTimePassed += m_TimePassed;

        m_TimePassed = 0;
    }

    /// <summary>
    /// Stores TotalTimePassed, the value EvaluateTimePassed reads back later.
    /// </summary>
    void SaveGameData()
    {
        if (CanChangeScene() == true)
        {
            CGameData.instance.SaveGameData();
            PlayerPrefs.SetString("TotalTimePassed", m_TotalTimePassed.ToString());
            PlayFabLogin.SetGameStartTimestamp();
        }
    }

    /// <summary>
    /// The test is strictly greater than 0.5, so at exactly 0.5 seconds of scene time this returns
    /// false.
    /// </summary>
    public static bool CanChangeScene()
    {
        if (m_TotalGameSceneTime > 0.5f)
            return true;

        return false;
    }

    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
            CEventManager.AddListener<CFabEvent_EvaluateTimePassed>(CPlayer_OnEvaluateTimePassed);
        }
    }
    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
            CEventManager.RemoveListener<CFabEvent_EvaluateTimePassed>(CPlayer_OnEvaluateTimePassed);
        }
    }
    void CPlayer_OnEvaluateTimePassed(CFabEvent_EvaluateTimePassed evt)
    {
        EvaluateTimePassed(evt.m_TimePassed);
    }
    /// <summary>
    /// The save runs at 0.02 seconds, before the scene loads at 1 second, so data is written while
    /// this scene is still loaded.
    /// </summary>
    void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt)
    {
        if (CanChangeScene() == true)
        {
            StartCoroutine(DelaySaveGame());
            StartCoroutine(DelayLoadScene(evt.m_SceneName.ToString()));
        }
    }
    IEnumerator DelaySaveGame()
    {
        yield return new WaitForSeconds(0.02f);
        SaveGameData();
    }
    IEnumerator DelayLoadScene(string sceneName)
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(sceneName);
    }
}
