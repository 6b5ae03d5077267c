/*
 * Keeps the per-player flags, meaning a stored ID, removeAd, reviewed, godmod and two social
 * reward flags, in the "setting" object of the shared player.ins.json, holding them in
 * ObscuredTypes wrappers while in memory. Awake subscribes Save, Load and Refresh_Init to the
 * Refresher events, so Refresher decides when the JSON is read or written. The Set_ methods turn a
 * flag on once and run a matching side effect.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;

public class player_setting : MonoBehaviour
{
    public ObscuredString gpgs_id { get; private set; }
    public ObscuredBool removeAd { get; private set; }
    public ObscuredBool reviewed { get; private set; }
    public ObscuredBool godmod { get; private set; }

    public ObscuredBool reward_twitter;
    public ObscuredBool reward_facebook;

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);

        Refresher.Initiate.AddListener(Refresh_Init);
    }

    void Load()
    {
        // Each value is reset to its default before its key is checked, so a missing key yields
        // false or an empty string and no value carries over from an earlier load.
        gpgs_id = (ObscuredString)string.Empty;
        if (player.ins.json["setting"]["gpgs_id"] != null)
        {
            gpgs_id = (ObscuredString)player.ins.json["setting"]["gpgs_id"].Value;
        }

        removeAd = (ObscuredBool)false;
        if (player.ins.json["setting"]["removeAd"] != null)
        {
            removeAd = (ObscuredBool)player.ins.json["setting"]["removeAd"].AsBool;
        }

        reviewed = (ObscuredBool)false;
        if (player.ins.json["setting"]["reviewed"] != null)
        {
            reviewed = (ObscuredBool)player.ins.json["setting"]["reviewed"].AsBool;
        }

        godmod = (ObscuredBool)false;
        if (player.ins.json["setting"]["godmod"] != null)
        {
            godmod = (ObscuredBool)player.ins.json["setting"]["godmod"].AsBool;
        }

        reward_twitter = false;
        if (player.ins.json["setting"]["reward_twitter"] != null)
        {
            reward_twitter = (ObscuredBool)player.ins.json["setting"]["reward_twitter"].AsBool;
        }

        reward_facebook = false;
        if (player.ins.json["setting"]["reward_facebook"] != null)
        {
            reward_facebook = (ObscuredBool)player.ins.json["setting"]["reward_facebook"].AsBool;
        }
    }

    void Save()
    {
        // An empty ID is skipped, so whatever ID the JSON already holds stays until a non-empty
        // one is saved.
        if (!string.IsNullOrEmpty(gpgs_id))
        {
            player.ins.json["setting"]["gpgs_id"] = gpgs_id.ToString();
        }

        // The five flags are written on every save, whatever their value.
        player.ins.json["setting"]["removeAd"].AsBool = removeAd;
        player.ins.json["setting"]["reviewed"].AsBool = reviewed;
        player.ins.json["setting"]["godmod"].AsBool = godmod;
        player.ins.json["setting"]["reward_facebook"].AsBool = reward_facebook;
        player.ins.json["setting"]["reward_twitter"].AsBool = reward_twitter;
    }

    void Refresh_Init()
    {
        Set_Admob();
    }

    public void Set_Admob()
    {
        addon.ins.admob.Hide();
    }

    public bool Check_GPGS_id(string id)
    {
        // When nothing was loaded, the ID is filled from addon.ins.social.id on the first check,
        // and every later check compares against that stored value.
        if (string.IsNullOrEmpty(gpgs_id))
        {
            gpgs_id = (ObscuredString)addon.ins.social.id;
        }

        return (ObscuredString)id == gpgs_id;
    }

    public void Set_RemoveAD()
    {
        // The guard makes each setter act once: a repeat call changes nothing and triggers no
        // second side effect.
        if (!removeAd)
        {
            removeAd = (ObscuredBool)true;
            Set_Admob();
        }
    }

    public void Set_Reviewed()
    {
        if (!reviewed)
        {
            reviewed = (ObscuredBool)true;
            addon.ins.url.Open_Market();
        }
    }

    public void Set_Godmod()
    {
        if (!godmod)
        {
            godmod = (ObscuredBool)true;
            ui.ins.alert.alert("alert_godmod", true);
        }
    }
}
