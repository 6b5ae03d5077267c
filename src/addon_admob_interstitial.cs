using UnityEngine;

/// <summary>
/// Full-screen ad between activities: skipped when ads are removed, and at most one every
/// INTERVAL seconds.
/// </summary>
public class addon_admob_interstitial : MonoBehaviour
{
    private const float INTERVAL = 180f;
    private float last_shown = float.NegativeInfinity;

    public void ShowInterstitial()
    {
        if (player.ins.setting.removeAd)
        {
            return;
        }
        if (Time.time - last_shown < INTERVAL)
        {
            return;
        }
        Show();
    }

    /// <summary>God mode test: shows one now, whatever the gating.</summary>
    public void Debug_Force_Interstitial()
    {
        Show();
    }

    void Show()
    {
        last_shown = Time.time;
        Debug.Log("addon_admob_interstitial : interstitial shown");
    }
}
