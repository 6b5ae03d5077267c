/*
 * Keeps the player's whole save state as one JSON tree stored in ObscuredPrefs. Save clears the
 * tree, raises Refresher.Save so listeners can fill it, adds version, save time and share state,
 * then writes it under a key chosen by tester mode. Load reads and refines the stored string and
 * drops it if it comes from a newer build. It then raises the Load, UI, Skin and Initiate
 * refreshers in that order. Reset and LoadCloud replace the stored data, reload it and restart the
 * game.
 */
using UnityEngine;
using System;
using SimpleJSON_Ex;
///<summary>
//플레이어의 기본 플레이 정보
///</summary>
public class player : MonoBehaviour
{
    private const string EMAIL_FOR_PAYMENTWALL = "emailForPaymentwall";
    /// <summary>
    /// Singleton set in Awake_Ins; Load reads the character part through it.
    /// </summary>
    public static player ins;
    public player_dimension dimension;
    public player_time time;
    public player_character character;
    public player_pet pet;
    public player_inven inven;
    public player_ship ship;
    public player_turret[] turret;
    public player_skin skin;
    public player_skill skill;
    public player_currency currency;
    public player_place place;
    public player_fish fish;
    public player_record record;
    public player_setting setting;
    public player_mastery mastery;
    public player_relic relic;
    public player_enhance enhance;
    public player_quest quest;
    public player_quest_group quest_group;
    public player_www www;
    public player_iap iap;
    public player_mail mail;
    public player_hidden hidden;
    public player_farm farm;
    public player_craft craft;
    public player_cutscene cutscene;

    public player_status status = new player_status();

    /// <summary>
    /// Rebuilt from empty at the start of both Save and Load, so refresher handlers never see data
    /// left from an earlier pass.
    /// </summary>
    public JSONNode json = new JSONClass();

    public enum share_state
    {
        before_share,
        share_cancelled,
        shared
    }
    public share_state sharestate = share_state.before_share;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isCheated;
    void Awake()
    {

        Awake_Ins();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt.SetNewCryptoKey(1568);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.SetNewCryptoKey(37872);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredBool.SetNewCryptoKey(127);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble.SetNewCryptoKey(4564282844865544L);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredVector2.SetNewCryptoKey(848264826);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredString.SetNewCryptoKey("njsb!@4392#245");
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.CryptoKey = "njsb!@4392#245";

    }
    void OnApplicationQuit()
    {
        Save();
    }
    /// <summary>
    /// Runs on both pause and resume, since the flag is ignored.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        Save();
    }
    void Awake_Ins()
    {
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            // Removes only this component; the GameObject stays.
            Destroy(this);
        }
    }
    string player_data
    {
        get
        {
            // Tester builds use their own key, so test saves never overwrite the normal save.
            if (Main.ins.BuildOptions.TesterMod)
            {
                return "player_data_tester";
            }
            else return "player_data";
        }
    }
    public void Save()
    {

        // Blocks saving before Load has run, so quitting or pausing early cannot overwrite stored
        // data.
        if (!isLoaded)
        {
            return;
        }
        if (isCheated)
        {


            return;
        }

        json = new JSONClass();
        Refresher.Save.Invoke();

        json["version"].AsFloat = Main.ins.BuildOptions.Version;
        json["savetime"] = DateTime.Now.ToString();
        json["share_state"].AsInt = (int)sharestate;

        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(player_data, json.ToString());
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public static bool isLoaded { get; protected set; }
    public void Load()
    {
        json = new JSONClass();
        bool version_error = false;
        var data = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString(player_data);
        if (!string.IsNullOrEmpty(data))
        {

            // Stored text goes through player_refiner before use instead of being parsed directly.
            json = player_refiner.Refine(data);

            // If the stored version is newer than the build (say 1.3 against 1.2), the data is
            // dropped, the game starts from defaults and an alert is shown later; an equal or
            // older version is kept.
            if (json["version"].AsFloat > Main.ins.BuildOptions.Version)
            {
                json = new JSONClass();
                Debug.Log("Version Error!");
                version_error = true;
            }
        }



        // Saves without this key start in before_share.
        if (json["share_state"] == null)
        {
            sharestate = share_state.before_share;
        }
        else sharestate = (share_state)json["share_state"].AsInt;

        Refresher.Load.Invoke();
        // Set after Refresher.Load and before the UI refreshers, so Save calls made from then on
        // are allowed.
        isLoaded = true;


        Refresher.UI.Invoke();
        Refresher.Skin.Invoke();
        Refresher.Initiate.Invoke();
        // Shown after Initiate, which hides any alert already running.
        if (version_error) ui.ins.alert.alert("alert_version_error", true);

        if (ins.character.base_rank >= CHARACTER.rank.A)
        {

            addon.ins.igaworks.Popup();
        }
    }



    public void Reset()
    {
        // Both keys are deleted whatever the tester mode, so Load then finds no data and starts
        // from defaults.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteKey("player_data");
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteKey("player_data_tester");
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        Load();
        game.ins.Start_Game(false);
    }
    public void LoadCloud(string data)
    {

        // The given string replaces the local save unchecked; Load then applies the refiner and
        // the version check.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(player_data, data);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        Load();
        game.ins.Start_Game(false);
    }


    public string loadEmail()
    {
        // Kept in plain PlayerPrefs, not ObscuredPrefs, and an empty value is returned as null.
        var email = PlayerPrefs.GetString(EMAIL_FOR_PAYMENTWALL, string.Empty);
        if (string.IsNullOrEmpty(email))
        {
            email = null;
        }

        return email;
    }

    public void saveEmail(string strEmail)
    {
        PlayerPrefs.SetString(EMAIL_FOR_PAYMENTWALL, strEmail);
    }
}
