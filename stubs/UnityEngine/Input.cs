// Stand-in for Unity's Input: the host (a test) sets what is pressed and where; the game reads it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these four keys exist, numbered 0 to 3 by their order; Unity's KeyCode has many more
    /// keys and gives Escape, F and G other numbers, so integer casts do not match.
    /// </summary>
    public enum KeyCode { None, Escape, F, G }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static bool touchPressureSupported { get; set; }
        /// <summary>Mouse buttons, keys and buttons pressed down, held or released in this frame.</summary>
        public static readonly HashSet<int> MouseDown = new HashSet<int>(), MouseUp = new HashSet<int>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<string> ButtonsDown = new HashSet<string>();

        public static bool GetMouseButtonDown(int button) { return MouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return MouseUp.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return ButtonsDown.Contains(buttonName); }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void EndFrame()
        {
            MouseDown.Clear();
            MouseUp.Clear();
            KeysDown.Clear();
            ButtonsDown.Clear();
        }
        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            touches = new Touch[0];
            touchPressureSupported = false;
            EndFrame();
        }
    }
}
