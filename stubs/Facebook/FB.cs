// Stand-in for the Facebook SDK's FB entry: initialises at once; app events and purchases go nowhere.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Calls back at once, initialised. The overlay never shows, so onHideUnity is never called.</summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { }

        // One numeric overload only: with a second one, src's int argument would be ambiguous.
        public static void LogPurchase(float logPurchase, string currency) { }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) { }
    }
}
