/*
 * Keeps one persistent object that counts championship matches in a static field and mirrors the
 * count into an instance field. Start keeps the first instance, destroys later duplicates and
 * marks the component to survive scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInstance : CSingleton<GameInstance>
{
    //for singleton
    public static GameInstance m_Instance;


    // Number of Championship Matches
    public static int m_ChampionshipMatchCount = 0;
    public int m_ChampionshipMatchCountPublic = 0;

    // Championship Wins
    public static int m_ChampionshipWinCount = 0;
    public static int m_ChampionshipOpponentCount = 0;
    public static int m_ChampionshipRoundsPlayed = 0;

    
    //Start
    public void Start()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else if (m_Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    // Championship Match Update Number
    public static void AddChampionshipMatchCount()
    {
        m_ChampionshipMatchCount = m_ChampionshipMatchCount + 1;
        // Copies the static count onto the Instance object so its public field, which Unity shows
        // in the Inspector, stays equal.
        Instance.m_ChampionshipMatchCountPublic = m_ChampionshipMatchCount;
    }

    // Championship Match Update Number
    public static void ResetChampionshipMatchCount()
    {
        m_ChampionshipMatchCount = 0;
        Instance.m_ChampionshipMatchCountPublic = 0;
    }

}
