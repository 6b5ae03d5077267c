/*
 * Stores build settings as a ScriptableObject asset: a version, a bundle version and on/off build
 * switches.
 */
using UnityEngine;

public class BuildHelper_Asset : ScriptableObject
{
    public float Version;
    public int BundleVersion = 0;
    public bool Development_Build = false;
    public bool China_Build = false;
    public bool Attatch_Profiler = false;
    public bool Godmod = false;
    public bool TesterMod = false;
    public bool Debug_Log = false;


}
