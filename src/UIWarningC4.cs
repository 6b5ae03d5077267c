using UnityEngine;

/// <summary>
/// Hooks at UI transitions, link opening and the exit prompt.
/// </summary>
public static class UIWarningC4
{
    /// <summary>
    /// Hook for a full-screen ad when a popup or window opens or closes. No ad network is behind it
    /// here (the game's interstitials go through addon_admob_interstitial), so it does nothing and
    /// is safe to call often.
    /// </summary>
    public static void C4full()
    {
    }

    /// <summary>
    /// Hook for a video ad at start; nothing behind it here either.
    /// </summary>
    public static void C4showvideo()
    {
    }

    /// <summary>
    /// Every link the game opens comes through here.
    /// </summary>
    public static void C4NOP(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// Escape with nothing open asks before quitting; cancel or Escape again closes the prompt.
    /// </summary>
    public static void ShowExit()
    {
        ui.ins.warning.Add("warning_android_quit", "quit", "cancel", () => { Application.Quit(); });
    }
}
