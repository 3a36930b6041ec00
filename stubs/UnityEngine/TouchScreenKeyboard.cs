// Stand-in for Unity's on-screen keyboard: the host (a test) types the text or cancels.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        /// <summary>The keyboard last opened: the one the host types into.</summary>
        public static TouchScreenKeyboard Current { get; private set; }

        public enum Status { Visible, Done, Canceled }

        public string text { get; set; }
        public Status status { get; private set; }
        public int characterLimit { get; set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            Current = new TouchScreenKeyboard { text = text };
            return Current;
        }

        /// <summary>The host types the text and presses done; the keyboard keeps at most characterLimit characters.</summary>
        public static void Submit(string typed)
        {
            Current.text = Current.characterLimit > 0 && typed.Length > Current.characterLimit ? typed.Substring(0, Current.characterLimit) : typed;
            Current.status = Status.Done;
        }
        public static void Cancel() { Current.status = Status.Canceled; }

        internal static void Reset() { Current = null; }
    }
}
