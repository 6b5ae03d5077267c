/*
 * Sets text_version once at Start to the build version with a v in front.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_version : MonoBehaviour
{
    public Text text_version;

    void Start()
    {
        text_version.text = "v" + Main.ins.BuildOptions.Version;
    }
}
