/*
 * Shows a loading overlay and hides this object once loading is done. Awake shows the screen
 * group, the event handlers set a finish flag, and Update hides the object after the minimum wait,
 * or forces it after the maximum wait.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public GameObject m_ScreenGrp;
    public bool m_SkipLoading;
    /// <summary>
    /// Bounds in seconds: the screen stays up at least 0.5 s even if loading ends at once, and is
    /// forced to finish at 5 s.
    /// </summary>
    private float m_MinWaitTime = 0.5f;
    private float m_MaxWaitTime = 5f;

    private float m_Timer;
    private bool m_FinishLoading;

    void Awake()
    {
        m_ScreenGrp.SetActive(true);
    }

    private void Update()
    {
        if(m_SkipLoading)
        {
            this.gameObject.SetActive(false);
            this.enabled = false;
        }

        m_Timer += Time.deltaTime;

        // Forced running if loading is extremely long
        if (m_Timer >= m_MaxWaitTime)
            m_FinishLoading = true;

        // Both checks are needed, so a finish event at 0.2 s still waits until the timer reaches
        // 0.5 s.
        if (m_FinishLoading && m_Timer >= m_MinWaitTime)
        {
            this.gameObject.SetActive(false);
            this.enabled = false;
        }
            
    }

    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
            CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(OnFinishPlayfabDataLoading);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
            CEventManager.RemoveListener<CFabEvent_FinishPlayfabDataLoading>(OnFinishPlayfabDataLoading);
        }
    }

    private void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
    {
        // Game data alone does not finish loading here; the PlayFab login side must also report
        // all of its data loaded.
        if (PlayFabLogin.m_FinishedAllDataLoading)
            m_FinishLoading = true;
    }

    private void OnFinishPlayfabDataLoading(CFabEvent_FinishPlayfabDataLoading evt)
    {
        m_FinishLoading = true;
    }


}
