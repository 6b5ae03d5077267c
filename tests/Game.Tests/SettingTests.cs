using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The settings window (volumes, options, display modes, account info) and the credits roll.
/// </summary>
public class SettingTests
{
    /// <summary>
    /// Takes the first ui_win_setting in the scene and activates it. First throws if the scene has
    /// none.
    /// </summary>
    static ui_win_setting Open_setting()
    {
        var win = Engine.AllGameObjects().Select(go => go.GetComponent<ui_win_setting>()).First(c => c != null);
        win.gameObject.SetActive(true);
        return win;
    }

    /// <summary>
    /// Looks up a sound child by name, e.g. Channel("bgm") finds "channel_bgm". First throws if
    /// there is no such channel.
    /// </summary>
    static AudioSource Channel(string name)
    {
        return sound.ins.GetComponentsInChildren<AudioSource>().First(s => s.gameObject.name == "channel_" + name);
    }

    [Fact]
    public void A_volume_slider_sets_its_group_only()
    {
        TestGame.Run(() =>
        {
            var win = Open_setting();
            // Starts the bgm channel so Channel("bgm") has a source to read below.
            sound.ins.Play_Channel("bgm", "bgm_main", true, sound.group_type.bgm);

            win.slider_volume_bgm.value = 0.3f;
            // Calls the handler the slider drives, so the new value takes effect.
            win.slider_volume_bgm.GetComponent<ui_win_setting_volume>().Change_volume();
            Engine.Run(0.1f);
            Assert.Equal(0.3f, Channel("bgm").volume);
            // The other groups stay at full volume 1, so the slider reaches only its own group.
            Assert.Equal(1f, addon.ins.setting.Get_volume(sound.group_type.sfx));
            Assert.Equal(1f, addon.ins.setting.Get_volume(sound.group_type.ambient));
        });
    }

    [Fact]
    public void Toggled_options_apply_and_are_kept_for_the_next_start()
    {
        // Boot gives back the save directory. Boot(dir) below restarts on that same save, and
        // Done(dir) runs in finally even when an assertion fails.
        string dir = TestGame.Boot();
        try
        {
            var win = Open_setting();
            sound.ins.Play_Channel("bgm", "bgm_main", true, sound.group_type.bgm);
            // Each toggle is set and then its own changed handler is called, as a click would.
            win.toggle_mute.isOn = true;
            win.toggle_changed_mute();
            win.toggle_push.isOn = false;
            win.toggle_changed_push();
            win.toggle_damage.isOn = false;
            win.toggle_changed_damage();
            win.toggle_autosave.isOn = true;
            win.toggle_changed_autosave();
            Engine.Run(0.1f);
            // Mute drives the playing bgm channel to 0.
            Assert.Equal(0f, Channel("bgm").volume);
            Assert.False(addon.ins.igaworks.push_enabled);
            Assert.False(addon.ins.setting.damage);
            Assert.True(addon.ins.setting.autosave);

            // A second start on the same directory, so the toggles below are read from what was
            // stored.
            TestGame.Boot(dir);
            win = Open_setting();
            Assert.True(win.toggle_mute.isOn);
            Assert.False(win.toggle_push.isOn);
            Assert.False(win.toggle_damage.isOn);
            Assert.True(win.toggle_autosave.isOn);
        }
        finally { TestGame.Done(dir); }
    }

    [Fact]
    public void Display_language_tip_and_popup_modes_apply_and_show_as_chosen()
    {
        TestGame.Run(() =>
        {
            try
            {
                var win = Open_setting();
                addon.ins.setting.fps = 30;
                addon.ins.setting.resolution = 2;
                addon.ins.setting.water = anim_water.Quality.low;
                addon.ins.setting.Set_Language((int)stringFormat.lang_type.kr);
                addon.ins.setting.tip = 0;
                addon.ins.setting.popup = addon_setting.PopupType.off;
                // Refreshser applies every setting value set above at once.
                win.Refreshser();

                Assert.Equal(30, Application.targetFrameRate);
                // A resolution index of 2 gives a 540-pixel screen width here.
                Assert.Equal(540, Screen.width);
                Assert.Equal("kr", addon_setting.lang_type_string);
                var water = UnityEngine.Object.FindObjectOfType<anim_water>();
                Assert.Same(water.mat_low, water.waters_renderer[0].sharedMaterial);
                // The button of each chosen option is not interactable. The other buttons, like
                // English, stay interactable.
                Assert.False(win.button_fps_mid.interactable);
                Assert.False(win.button_res_min.interactable);
                Assert.False(win.button_quality_low.interactable);
                Assert.False(win.button_lang_kr.interactable);
                Assert.True(win.button_lang_en.interactable);
                Assert.False(win.button_tip_0.interactable);
                Assert.False(win.button_popup_0.interactable);
            }
            finally { Screen.SetResolution(1080, 1920, true); }
        });
    }

    /// <summary>Job 98: with item effects on a catch flies reward icons; with them off none flies.</summary>
    [Fact]
    public void Reward_icons_fly_only_with_item_effects_on()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            TestGame.Tap();
            TestGame.Until(() => game.ins.state_now == game.state.idle);
            // Checks off first and then on, within the same running game.
            foreach (bool on in new[] { false, true })
            {
                var win = Open_setting();
                win.toggle_itemeffect.isOn = on;
                win.toggle_changed_itemeffect();
                TestGame.Cast();
                TestGame.Fight();
                Engine.Run(0.5f);
                // A ui_effect_cell under the effect layer means a reward icon flew.
                Assert.Equal(on, ui.ins.effect.GetComponentInChildren<ui_effect_cell>() != null);
            }
        });
    }

    /// <summary>Job 98: a charged skill's effect on the character shows only with skill effects on.</summary>
    [Fact]
    public void A_skill_effect_shows_only_with_skill_effects_on()
    {
        TestGame.Run(() =>
        {
            var fish = data.ins.skill.fish;
            player.ins.character.Add_Rank();
            player.ins.currency.mana.Add(30);
            Scene.Command("player_skill.Charge_skill skill_fish");
            // One frame passes so the charged skill's effect exists on the character.
            Engine.Frame();
            var effect = anim.ins.character.GetComponentsInChildren<anim_character_skillEffect>().First(e => e.skill == fish);
            Assert.True(effect.particle.activeSelf);
            var win = Open_setting();
            win.toggle_skilleffect.isOn = false;
            win.toggle_changed_skilleffect();
            Engine.Frame();
            Assert.False(effect.particle.activeSelf);
        });
    }

    /// <summary>Job 99: each language has its own table with every key of the English one; a switch shows it once the window refreshes, and back.</summary>
    [Fact]
    public void A_language_switch_shows_its_table_and_every_table_has_every_key()
    {
        TestGame.Run(() =>
        {
            var win = Open_setting();
            // English is loaded first and its table is kept as the reference.
            addon.ins.setting.Set_Language((int)stringFormat.lang_type.en);
            var en = stringFormat.lang_json;
            foreach (stringFormat.lang_type lang in Enum.GetValues(typeof(stringFormat.lang_type)))
            {
                addon.ins.setting.Set_Language((int)lang);
                // Both key sets are sorted, so order does not matter, but a missing or extra key
                // fails.
                Assert.Equal(en.Keys.OrderBy(k => k), stringFormat.lang_json.Keys.OrderBy(k => k));
                // Only the English table has "Cancel" for the "cancel" key.
                Assert.Equal(lang == stringFormat.lang_type.en, stringFormat.lang_json["cancel"].Value == "Cancel");
            }
            addon.ins.setting.Set_Language((int)stringFormat.lang_type.kr);
            // The window text changes only after Refreshser.
            win.Refreshser();
            Assert.Equal("저장된 ID : 없음", win.text_gpgs_id_data.text);
            addon.ins.setting.Set_Language((int)stringFormat.lang_type.en);
            win.Refreshser();
            Assert.Equal("Saved ID : None", win.text_gpgs_id_data.text);
        });
    }

    [Fact]
    public void The_settings_show_the_account_ids_and_the_version()
    {
        TestGame.Run(() =>
        {
            var win = Open_setting();
            // At the start a player is signed in and nothing is saved, so disconnect shows and
            // connect is hidden.
            Assert.Equal("Signed in ID : " + addon.ins.social.id, win.text_gpgs_id_now.text);
            Assert.Equal("Saved ID : None", win.text_gpgs_id_data.text);
            Assert.True(win.button_gpgs_disconnect.activeSelf);
            Assert.False(win.button_gpgs_connect.activeSelf);
            Assert.Equal(Main.ins.BuildOptions.Version.ToString(), win.text_version.text);

            var version = Engine.AllGameObjects().Select(go => go.GetComponent<ui_version>()).First(c => c != null);
            Assert.Equal("v1", version.text_version.text);

            // A cloud save ties the save to the signed-in id.
            addon.ins.ralvaren.Cloud_Save_Warn();
            // Agreeing starts the cloud save. One second lets it finish before the refresh.
            ui.ins.warning.Agree();
            Engine.Run(1f);
            win.Refreshser();
            Assert.Equal("Saved ID : " + addon.ins.social.id, win.text_gpgs_id_data.text);
        });
    }

    [Fact]
    public void The_credits_roll_each_image_in_turn_then_report_the_end()
    {
        TestGame.Run(() =>
        {
            Scene.Command("ui_win.Open win_credit");
            var credit = UnityEngine.Object.FindObjectOfType<GarlicCreditController>();
            var images = credit.creditImages;
            var text = credit.creditText;
            bool finished = false;
            // The callback records the end of the roll.
            credit.onCreditFinished = () => finished = true;

            // The debug key starts it.
            Scene.Command("key p");
            // 3 s in, the first image shows with "00".
            Engine.Run(3f);
            Assert.Equal("00", text.text);
            Assert.True(images[0].gameObject.activeSelf);
            // At 13 s the second image has replaced the first.
            Engine.Run(10f);
            Assert.Equal("01", text.text);
            Assert.False(images[0].gameObject.activeSelf);
            // Its 10 s, then the 2 s fade.
            Engine.Run(12f);
            Assert.True(finished);
            Assert.False(images[1].gameObject.activeSelf);
        });
    }
}
