// Stand-in for the MadPlugin Android permission plugin: this machine grants every permission.
public class MadPlugin
{
    public static readonly MadPlugin instance = new MadPlugin();

    public void setPluginDebug(bool debug) { }

    public bool checkPermission(string permission) { return true; }

    public delegate void RequestPermissionResult(bool success, string[] failPermission);

    public bool shouldShowRequestPermissionRationale(string permission) { return false; }

    public void requestPermission(string permissions, RequestPermissionResult result) { result(true, null); }
}
