// Stand-in for the IGAWorks iOS core plugin: no native side here, so the calls do nothing.
public static class IgaworksCorePluginIOS
{
    public static void IgaworksCoreWithAppKey(string appKey, string hashKey) { }
    public static void SetCallbackHandler(string gameObjectName) { }
    public static void SetLogLevel(int level) { }
    public static void SetIgaworksCoreDelegate() { }
    public static void SetUserId(string userId) { }
}
