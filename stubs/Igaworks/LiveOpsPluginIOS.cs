// Stand-in for the IGAWorks iOS LiveOps plugin: no native side here, so the calls do nothing and nothing calls back.
public static class LiveOpsPluginIOS
{
    public static void LiveOpsSetCallbackHandler(string gameObjectName) { }
    public static void LiveOpsInitPush() { }
    public static void LiveOpsSetRemotePushEnable(bool enable) { }
    public static void LiveOpsPopupGetPopups() { }
    public static void LiveOpsPopupShowPopups(string spaceKey) { }
}
