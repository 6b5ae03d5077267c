using UnityEngine;

/// <summary>
/// Platform sign-in (the game's user id and nickname) and achievements, through the engine's
/// Social local user.
/// </summary>
public class addon_social : MonoBehaviour
{
    private bool initialized = false;
    private bool signing_in = false;

    public void Initialize()
    {
        initialized = true;
    }

    /// <summary>Asks the platform once at a time; the UI redraws when the answer comes.</summary>
    public void SignIn()
    {
        if (!initialized || signing_in || isConnected)
        {
            return;
        }
        signing_in = true;
        Social.localUser.Authenticate((bool success) =>
        {
            signing_in = false;
            if (!success)
            {
                Debug.Log("addon_social : sign-in failed");
            }
            if (player.isLoaded)
            {
                Refresher.UI.Invoke();
            }
        });
    }

    /// <summary>God mode may fix the id to test another account.</summary>
    bool use_godmod_id
    {
        get
        {
            return godmod.ins.isGodmod && !string.IsNullOrEmpty(godmod.ins.GPGS_ID);
        }
    }

    public bool isConnected
    {
        get
        {
            return use_godmod_id || Social.localUser.authenticated;
        }
    }

    /// <summary>Empty while not signed in.</summary>
    public string id
    {
        get
        {
            if (use_godmod_id)
            {
                return godmod.ins.GPGS_ID;
            }
            return Social.localUser.authenticated ? Social.localUser.id : string.Empty;
        }
    }

    public string nickname
    {
        get
        {
            if (use_godmod_id && !string.IsNullOrEmpty(godmod.ins.GPGS_NICKNAME))
            {
                return godmod.ins.GPGS_NICKNAME;
            }
            return Social.localUser.authenticated ? Social.localUser.userName : string.Empty;
        }
    }

    /// <summary>
    /// Progress 0..100 on the Google Play id; the Game Center id is for the iOS build.
    /// </summary>
    public void Achievement_progress(string gpgs_id, string gc_id, double progress)
    {
        if (!Social.localUser.authenticated || string.IsNullOrEmpty(gpgs_id))
        {
            return;
        }
        Social.ReportProgress(gpgs_id, progress, (bool success) =>
        {
            if (!success)
            {
                Debug.Log("addon_social : achievement not reported " + gpgs_id);
            }
        });
    }
}
