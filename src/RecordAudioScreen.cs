/*
 * Records a short voice clip through four pages: main, pre-record countdown, recording and done.
 * OnPressRecord starts the countdown, and Update runs the countdown and then the recording timer
 * on one shared m_CountdownTimer. A CEventPlayer_AudioFinishRecorded event moves to the done page
 * and unmutes sound. The main page shows one of two groups, depending on whether SoundManager
 * already holds a valid recording.
 */
using UnityEngine;
using TMPro;

public class RecordAudioScreen : MonoBehaviour
{
    [SerializeField] public GameObject m_ScreenGroup;

    [SerializeField] public GameObject m_MainScreen;
    [SerializeField] public GameObject m_StartRecordScreen;
    [SerializeField] public GameObject m_RecordingScreen;
    [SerializeField] public GameObject m_RecordDoneScreen;

    [SerializeField] public GameObject m_MainScreenHasRecordingGrp;
    [SerializeField] public GameObject m_MainScreenNoRecordingGrp;

    [SerializeField] public TextMeshProUGUI m_StartRecordCountdownTimerText;
    [SerializeField] public TextMeshProUGUI m_RecordingCountdownTimerText;

    private bool m_IsCountDown = false;
    private float m_CountdownTimer = 0f;
    private bool m_IsRecording = false;
    private bool m_IsStartRecording = false;

    public void OpenScreen()
    {
        SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
        m_ScreenGroup.SetActive(true);
        m_MainScreen.SetActive(true);
        m_StartRecordScreen.SetActive(false);
        m_RecordingScreen.SetActive(false);
        m_RecordDoneScreen.SetActive(false);
        // With no valid recording, recording is started and ended at once, before the player
        // records anything.
        if (SoundManager.HasValidRecording())
        {
            m_MainScreenHasRecordingGrp.SetActive(true);
            m_MainScreenNoRecordingGrp.SetActive(false);
        }
        else
        {
            m_MainScreenHasRecordingGrp.SetActive(false);
            m_MainScreenNoRecordingGrp.SetActive(true);
            SoundManager.StartRecording();
            SoundManager.EndRecording();
        }
    }

    public void CloseScreen()
    {
        SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
        m_ScreenGroup.SetActive(false);
    }

    public void OnPressRecord()
    {
        m_IsCountDown = true;
        m_MainScreen.SetActive(false);
        m_StartRecordScreen.SetActive(true);
        m_RecordingScreen.SetActive(false);
        m_RecordDoneScreen.SetActive(false);
    }

    void Update()
    {
        if (m_IsCountDown)
        {
            m_CountdownTimer += Time.deltaTime;
            // Shows 3 for the first second, then 2, 1 and 0. The switch happens at 4 seconds, so 0
            // stays up for a full second.
            int countdown = 3 - Mathf.FloorToInt(m_CountdownTimer);
            m_StartRecordCountdownTimerText.text = countdown.ToString();

            if (m_CountdownTimer >= 4)
            {
                // All sound stays muted from here until OnFinishRecording unmutes it.
                SoundManager.MuteAllSound();
                m_CountdownTimer = 0f;
                m_IsCountDown = false;
                // The recording block below runs in this same frame, so its timer starts at one
                // frame's deltaTime rather than at 0.
                m_IsRecording = true;
                m_StartRecordScreen.SetActive(false);
                m_RecordingScreen.SetActive(true);
                // Restores the countdown text for the next attempt.
                m_StartRecordCountdownTimerText.text = "3";
            }
        }

        if (m_IsRecording)
        {
            m_CountdownTimer += Time.deltaTime;
            int countdown = 5 - Mathf.FloorToInt(m_CountdownTimer);
            m_RecordingCountdownTimerText.text = countdown.ToString();

            // Start record after beep audio
            if (!m_IsStartRecording)
            {
                // StartRecording waits until 0.15 seconds into this phase, and the flag limits it
                // to one call per recording.
                if (m_CountdownTimer >= 0.15f)
                {
                    m_IsStartRecording = true;
                    SoundManager.StartRecording();
                }
            }

            // Stop recording
            if (m_CountdownTimer >= 6)
            {
                m_IsStartRecording = false;
                m_IsRecording = false;
                m_CountdownTimer = 0f;
                m_RecordingCountdownTimerText.text = "";
            }
        }
        
    }

    public void OnPressEndRecord()
    {
        // The page change and the unmute wait for CEventPlayer_AudioFinishRecorded, not for this
        // call.
        SoundManager.EndRecording();
    }

    public void OnPressPlayRecord()
    {
        SoundManager.PlayVoiceRecording(1f, 1f);
    }

    /// <summary>
    /// Clears every flag and the shared timer so the next OnPressRecord counts from zero, and sets
    /// the text to "5" for the next recording.
    /// </summary>
    private void OnFinishRecording()
    {
        SoundManager.UnMuteAllSound();

        // Reset values
        m_IsCountDown = false;
        m_IsStartRecording = false;
        m_IsRecording = false;
        m_CountdownTimer = 0f;
        m_RecordingScreen.SetActive(false);
        m_RecordDoneScreen.SetActive(true);
        m_RecordingCountdownTimerText.text = "5";

        // Turn off recording
        m_IsRecording = false;
    }

    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_AudioFinishRecorded>(CPlayer_OnAudioFinishRecorded);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_AudioFinishRecorded>(CPlayer_OnAudioFinishRecorded);
        }
    }

    private void CPlayer_OnAudioFinishRecorded(CEventPlayer_AudioFinishRecorded evt)
    {
        OnFinishRecording();
    }
    #endregion
}
