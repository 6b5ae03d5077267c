/*
 * Settings window that copies the add-on settings into its buttons, toggles and sliders and writes
 * changes back. Refresh_UI runs on enable once the player is loaded, and on each global UI
 * refresh. It disables the button of the current choice in each group, loads slider and toggle
 * values, and fills the account id and version texts. Each toggle handler writes only when the
 * toggle differs from the stored value, so the values pushed by Refresh_UI change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_setting : ui_win_base
{
    public GameObject button_gpgs_connect;
    public GameObject button_gpgs_disconnect;

    [Space(25)]
    public Button button_fps_min;
    public Button button_fps_mid;
    public Button button_fps_max;

    [Space(10)]
    public Button button_res_min;
    public Button button_res_mid;
    public Button button_res_max;

    [Space(10)]
    public Button button_lang_en;
    public Button button_lang_kr;
    public Button button_lang_jp;
    public Button button_lang_ch;
    public Button button_lang_tw;

    [Space(10)]
    public Button button_quality_high;
    public Button button_quality_low;

    [Space(10)]
    public Button button_popup_0;
    public Button button_popup_1;
    public Button button_popup_2;

    [Space(10)]
    public Button button_tip_1;
    public Button button_tip_2;
    public Button button_tip_0;

    [Space(25)]
    public Toggle toggle_itemeffect;
    public Toggle toggle_skilleffect;
    public Toggle toggle_vibrate;
    public Toggle toggle_push;
    public Toggle toggle_mute;
    public Toggle toggle_sound_sonar;
    public Toggle toggle_damage;
    public Toggle toggle_fastupgrade;
    public Toggle toggle_autosave;

    [Space(25)]
    public Slider slider_volume_ambient;
    public Slider slider_volume_bgm;
    public Slider slider_volume_sfx;

    public Text text_gpgs_id_data;
    public Text text_gpgs_id_now;
    public Text text_version;

    public GameObject panel_language;

    #region MonoBehaviour
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    private void Refresh_UI()
    {
        // Fps 15 or below disables min, 16 to 30 disables mid, and above 30 disables max. Example:
        // fps 30 disables only mid.
        button_fps_min.interactable = addon.ins.setting.fps > 15;
        button_fps_mid.interactable = addon.ins.setting.fps <= 15 || addon.ins.setting.fps > 30;
        button_fps_max.interactable = addon.ins.setting.fps <= 30;

        // Resolution 0 disables max, 1 disables mid, and 2 or more disables min.
        button_res_min.interactable = addon.ins.setting.resolution < 2;
        button_res_mid.interactable = addon.ins.setting.resolution != 1;
        button_res_max.interactable = addon.ins.setting.resolution != 0;

        // The language panel closes on every refresh, so any global refresh collapses it.
        panel_language.SetActive(false);
        // Language is read from the static addon_setting.language, not from addon.ins.setting. The
        // current language's button is disabled.
        button_lang_en.interactable = addon_setting.language != stringFormat.lang_type.en;
        button_lang_kr.interactable = addon_setting.language != stringFormat.lang_type.kr;
        button_lang_jp.interactable = addon_setting.language != stringFormat.lang_type.jp;
        button_lang_ch.interactable = addon_setting.language != stringFormat.lang_type.ch;
        button_lang_tw.interactable = addon_setting.language != stringFormat.lang_type.tw;

        button_quality_high.interactable = addon.ins.setting.water != anim_water.Quality.high;
        button_quality_low.interactable = addon.ins.setting.water != anim_water.Quality.low;

        button_tip_0.interactable = addon.ins.setting.tip != 0;
        button_tip_1.interactable = addon.ins.setting.tip != 1;
        button_tip_2.interactable = addon.ins.setting.tip != 2;

        // Buttons do not follow enum order: button 0 maps to off, 1 to all, and 2 to half.
        button_popup_0.interactable = addon.ins.setting.popup != addon_setting.PopupType.off;
        button_popup_1.interactable = addon.ins.setting.popup != addon_setting.PopupType.all;
        button_popup_2.interactable = addon.ins.setting.popup != addon_setting.PopupType.half;

        slider_volume_ambient.value = addon.ins.setting.Get_volume(sound.group_type.ambient);
        slider_volume_bgm.value = addon.ins.setting.Get_volume(sound.group_type.bgm);
        slider_volume_sfx.value = addon.ins.setting.Get_volume(sound.group_type.sfx);

        this.toggle_itemeffect.isOn = addon.ins.setting.item_effect;
        this.toggle_skilleffect.isOn = addon.ins.setting.skill_effect;
        this.toggle_vibrate.isOn = addon.ins.setting.vibrate;
        // Push state is read from a separate add-on instead of addon.ins.setting.
        toggle_push.isOn = addon.ins.igaworks.push_enabled;
        this.toggle_mute.isOn = addon.ins.setting.mute;
        this.toggle_fastupgrade.isOn = addon.ins.setting.fast_upgrade;
        this.toggle_damage.isOn = addon.ins.setting.damage;
        this.toggle_sound_sonar.isOn = addon.ins.setting.sound_sonar;
        this.toggle_autosave.isOn = addon.ins.setting.autosave;

        // Shows exactly one of the connect and disconnect buttons. The two texts set the live
        // account id against the id saved in player settings, and each falls back to the same
        // error string.
        bool isConnected = addon.ins.social.isConnected;

        button_gpgs_connect.SetActive(isConnected == false);
        button_gpgs_disconnect.SetActive(isConnected);

        if (isConnected)
        {
            text_gpgs_id_now.text = string.Format("{0} : {1}", "menu_setting_gpgs_id_now".get_language(), addon.ins.social.id);
        }
        else
        {
            text_gpgs_id_now.text = string.Format("{0} : {1}", "menu_setting_gpgs_id_now".get_language(), "menu_setting_gpgs_id_now_error".get_language());
        }

        if (string.IsNullOrEmpty(player.ins.setting.gpgs_id))
        {
            text_gpgs_id_data.text = string.Format("{0} : {1}", "menu_setting_gpgs_id_data".get_language(), "menu_setting_gpgs_id_now_error".get_language());
        }
        else
        {
            text_gpgs_id_data.text = string.Format("{0} : {1}", "menu_setting_gpgs_id_data".get_language(), player.ins.setting.gpgs_id);
        }

        this.text_version.text = Main.ins.BuildOptions.Version.ToString();
    }

    public void toggle_changed_itemeffect()
    {
        if (this.toggle_itemeffect.isOn != addon.ins.setting.item_effect)
        {
            addon.ins.setting.item_effect = this.toggle_itemeffect.isOn;
        }
    }

    public void toggle_changed_skilleffect()
    {
        if (this.toggle_skilleffect.isOn != addon.ins.setting.skill_effect)
        {
            addon.ins.setting.skill_effect = this.toggle_skilleffect.isOn;
        }
    }

    public void toggle_changed_vibrate()
    {
        if (this.toggle_vibrate.isOn != addon.ins.setting.vibrate)
        {
            addon.ins.setting.vibrate = this.toggle_vibrate.isOn;
            // Runs only when the value actually changed, right after the new value is stored.
            addon.ins.setting.Vibrate_Play();
        }
    }

    public void toggle_changed_push()
    {
        if (toggle_push.isOn != addon.ins.igaworks.push_enabled)
        {
            // Takes no argument; the new push state is left to Set_Push.
            addon.ins.igaworks.Set_Push();
        }
    }

    public void toggle_changed_mute()
    {
        if (this.toggle_mute.isOn != addon.ins.setting.mute)
        {
            addon.ins.setting.mute = this.toggle_mute.isOn;
        }
    }

    public void toggle_changed_fastupgrade()
    {
        if (this.toggle_fastupgrade.isOn != addon.ins.setting.fast_upgrade)
        {
            addon.ins.setting.fast_upgrade = this.toggle_fastupgrade.isOn;
        }
    }

    public void toggle_changed_damage()
    {
        if (this.toggle_damage.isOn != addon.ins.setting.damage)
        {
            addon.ins.setting.damage = this.toggle_damage.isOn;
        }
    }

    public void toggle_changed_sound_sonar()
    {
        if (this.toggle_sound_sonar.isOn != addon.ins.setting.sound_sonar)
        {
            addon.ins.setting.sound_sonar = this.toggle_sound_sonar.isOn;
        }
    }

    public void toggle_changed_autosave()
    {
        if (this.toggle_autosave.isOn != addon.ins.setting.autosave)
        {
            addon.ins.setting.autosave = this.toggle_autosave.isOn;
        }
    }
    #endregion

    /// <summary>
    /// Plays a tick, then fires the global refresh, which redraws this window and every other
    /// listener.
    /// </summary>
    public void Refreshser()
    {
        sound.ins.Play_Sfx("sfx_tic_pos");
        Refresher.UI.Invoke();
    }
}
