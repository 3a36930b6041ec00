using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by clip name and records the player's voice through the
/// microphone. One instance lives from the menu scene on, so the recording made in the menu plays
/// when a match starts in the arena.
/// </summary>
public class SoundManager : MonoBehaviour
{
    [SerializeField] public List<AudioClip> m_AudioClipList = new List<AudioClip>();
    /// <summary>
    /// Seconds the microphone records before it stops by itself.
    /// </summary>
    public int m_RecordLength = 6;
    public int m_RecordFrequency = 44100;

    private static SoundManager m_Instance;

    private List<AudioSource> m_AudioSourceList = new List<AudioSource>();
    private AudioSource m_VoiceSource;
    private AudioClip m_VoiceClip;
    private int m_VoiceSampleCount;
    private bool m_IsRecording;
    private bool m_IsMuted;

    #region Init
    private void Awake()
    {
        // The menu scene is loaded again after each match; the first instance is kept.
        if (m_Instance != null && m_Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        m_Instance = this;
        DontDestroyOnLoad(gameObject);
        m_VoiceSource = gameObject.AddComponent<AudioSource>();
    }
    #endregion

    #region Main
    private void Update()
    {
        // The microphone stops by itself once its clip is full.
        if (m_IsRecording && !Microphone.IsRecording(null))
        {
            FinishRecording(m_VoiceClip.samples);
        }
    }

    public static void PlayAudio(string audioName, float volume = 1f, float pitch = 1f)
    {
        if (m_Instance == null)
        {
            return;
        }

        AudioClip clip = m_Instance.m_AudioClipList.Find(x => x.name == audioName);

        if (clip == null)
        {
            print("Audio not found : " + audioName);
            return;
        }

        m_Instance.Play(m_Instance.GetFreeAudioSource(), clip, volume, pitch);
    }

    public static void StartRecording()
    {
        if (m_Instance == null)
        {
            return;
        }

        m_Instance.m_VoiceClip = Microphone.Start(null, false, m_Instance.m_RecordLength, m_Instance.m_RecordFrequency);
        m_Instance.m_VoiceSampleCount = 0;
        m_Instance.m_IsRecording = true;
    }

    /// <summary>
    /// Stops the microphone early; the recording keeps what was recorded so far.
    /// </summary>
    public static void EndRecording()
    {
        if (m_Instance == null || !m_Instance.m_IsRecording)
        {
            return;
        }

        int sampleCount = Microphone.GetPosition(null);
        Microphone.End(null);
        m_Instance.FinishRecording(sampleCount);
    }

    public static bool HasValidRecording()
    {
        return m_Instance != null && !m_Instance.m_IsRecording && m_Instance.m_VoiceSampleCount > 0;
    }

    public static void PlayVoiceRecording(float volume, float pitch)
    {
        if (!HasValidRecording())
        {
            return;
        }

        m_Instance.Play(m_Instance.m_VoiceSource, m_Instance.m_VoiceClip, volume, pitch);
    }

    public static void MuteAllSound()
    {
        SetMute(true);
    }

    public static void UnMuteAllSound()
    {
        SetMute(false);
    }

    /// <summary>
    /// A start and end in the same moment (RecordAudioScreen does it to ask for the microphone)
    /// records nothing, and no finished recording is announced.
    /// </summary>
    private void FinishRecording(int sampleCount)
    {
        m_IsRecording = false;
        m_VoiceSampleCount = sampleCount;

        if (sampleCount > 0)
        {
            CEventManager.QueueEvent(new CEventPlayer_AudioFinishRecorded());
        }
    }

    private static void SetMute(bool isMuted)
    {
        if (m_Instance == null)
        {
            return;
        }

        m_Instance.m_IsMuted = isMuted;
        m_Instance.m_VoiceSource.mute = isMuted;

        for (int i = 0; i < m_Instance.m_AudioSourceList.Count; i++)
        {
            m_Instance.m_AudioSourceList[i].mute = isMuted;
        }
    }

    /// <summary>
    /// Sounds overlap: a source still playing is left alone and a new one is added when all are busy.
    /// </summary>
    private AudioSource GetFreeAudioSource()
    {
        for (int i = 0; i < m_AudioSourceList.Count; i++)
        {
            if (!m_AudioSourceList[i].isPlaying)
            {
                return m_AudioSourceList[i];
            }
        }

        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        m_AudioSourceList.Add(audioSource);
        return audioSource;
    }

    private void Play(AudioSource audioSource, AudioClip clip, float volume, float pitch)
    {
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.mute = m_IsMuted;
        audioSource.Play();
    }
    #endregion
}
