// Stand-in for Unity's audio: clips hold only their length, sources record what they were asked to
// play, and the microphone records a silent clip of the asked length as engine time passes.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool m_Played;
        float m_StartTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        /// <summary>From Play until the clip's length has passed at this pitch.</summary>
        public bool isPlaying
        {
            get { return m_Played && clip != null && Time.time - m_StartTime < clip.length / Mathf.Abs(pitch); }
        }

        public void Play()
        {
            m_Played = true;
            m_StartTime = Time.time;
        }
    }

    public static class Microphone
    {
        static AudioClip s_Clip;
        static float s_StartTime;

        static float Elapsed { get { return Time.time - s_StartTime; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            s_StartTime = Time.time;
            return s_Clip;
        }
        /// <summary>Recording stops once the clip is full (the game records without looping).</summary>
        public static bool IsRecording(string deviceName)
        {
            return s_Clip != null && Elapsed < s_Clip.length;
        }
        public static int GetPosition(string deviceName)
        {
            return s_Clip == null ? 0 : System.Math.Min((int)(Elapsed * s_Clip.frequency), s_Clip.samples);
        }
        public static void End(string deviceName) { s_Clip = null; }

        internal static void Reset() { s_Clip = null; }
    }
}
