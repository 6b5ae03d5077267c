using UnityEngine;

/// <summary>
/// The banner ad. It never shows once the player has bought ad removal.
/// </summary>
public class addon_admob : MonoBehaviour
{
    private bool initialized = false;
    private bool banner_shown = false;

    public void Initialize()
    {
        initialized = true;
    }

    public void Show()
    {
        if (!initialized || banner_shown || player.ins.setting.removeAd)
        {
            return;
        }
        banner_shown = true;
        Debug.Log("addon_admob : banner shown");
    }

    public void Hide()
    {
        if (!banner_shown)
        {
            return;
        }
        banner_shown = false;
        Debug.Log("addon_admob : banner hidden");
    }
}
