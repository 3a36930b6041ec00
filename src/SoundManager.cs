using UnityEngine;

/// <summary>
/// TEMPORARY SKELETON.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static void PlayAudio(string audioName, float volume = 1f, float pitch = 1f) { }
    public static void StartRecording() { }
    public static void EndRecording() { }
    public static bool HasValidRecording() { return false; }
    public static void PlayVoiceRecording(float volume, float pitch) { }
    public static void MuteAllSound() { }
    public static void UnMuteAllSound() { }
}
