// Stand-in for the IGAWorks Android plugin: no native side here, so the calls do nothing but the popup: its resource is ready at once and showing it prints its space key.
namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public delegate void RequestPopupResourceHandler(bool success);

        public static event RequestPopupResourceHandler OnRequestPopupResource;

        public static void InitPlugin() { }

        public static class Common
        {
            public static void startApplication() { }
            public static void setUserId(string userId) { }
            public static void startSession() { }
            public static void endSession() { }
        }

        public static class LiveOps
        {
            public static void initialize() { }
            public static void setNotificationIconName(string name) { }
            public static void enableService(bool enable) { }
            public static void resume() { }
            public static void requestPopupResource() => OnRequestPopupResource?.Invoke(true);
            public static void showPopUp(string spaceKey) => System.Console.Out.WriteLine("showPopUp: " + spaceKey);
        }
    }
}
