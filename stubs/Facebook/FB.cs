// Stand-in for the Facebook Unity SDK (Facebook.Unity): init completes at once and app events are
// recorded instead of being sent.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class AppEventName
    {
        public const string CompletedTutorial = "fb_mobile_tutorial_completion";
    }

    public static class FB
    {
        /// <summary>Every app event logged, in order.</summary>
        public static readonly List<(string name, float? valueToSum, Dictionary<string, object> parameters)> LoggedEvents = new List<(string, float?, Dictionary<string, object>)>();
        public static int ActivateAppCount { get; private set; }
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The callback runs before Init returns in this stub, while the Facebook SDK calls it
        /// later, once its asynchronous initialization has finished.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }
        public static void ActivateApp()
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init() has not been called");
            ActivateAppCount++;
        }
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init() has not been called");
            LoggedEvents.Add((logEvent, valueToSum, parameters));
        }
    }
}
