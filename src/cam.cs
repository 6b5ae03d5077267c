using UnityEngine;

/// <summary>
/// Switches between the game camera, the skin-preview camera and none at all while a cutscene
/// brings its own.
/// </summary>
public class cam : MonoBehaviour
{
    public static cam ins;

    public enum mode { main, preview, cutscene }

    public cam_game game;
    public GameObject cam_main;
    public GameObject cam_preview;

    public mode mode_now { get; private set; }

    void Awake()
    {
        if (ins == null) ins = this;
        else Destroy(this);
    }

    /// <summary>
    /// The game camera stays on under the preview, which is drawn over it.
    /// </summary>
    public void Set_Mod(mode m)
    {
        mode_now = m;
        cam_main.SetActive(m != mode.cutscene);
        cam_preview.SetActive(m == mode.preview);
    }
}
