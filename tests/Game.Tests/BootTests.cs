using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;
using Xunit;

public class BootTests
{
    static JSONNode Saved(string key = "player_data") => JSONNode.Parse(ObscuredPrefs.GetString(key));

    /// <summary>Job 1 and the start order: the boot connects, signs in, loads and waits at the title, and nothing throws.</summary>
    [Fact]
    public void Boot_connects_signs_in_and_waits_at_the_title_without_exceptions()
    {
        var was = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            TestGame.Run(() =>
            {
                Engine.Run(60f);
                Assert.True(addon.ins.www.isConnected);
                Assert.True(addon.ins.social.isConnected);
                Assert.False(game.ins.started);
                Assert.Equal(game.state.sleep, game.ins.state_now);
            });
        }
        finally { Console.SetOut(was); }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>Job 2: starting play closes what is open and marks the game started.</summary>
    [Fact]
    public void Start_Game_closes_the_open_window_and_starts_play() => TestGame.Run(() =>
    {
        ui.ins.window.Open("win_setting");
        Assert.True(ui.ins.window.isOpening);

        Scene.Command("game.Start_Game true");
        Engine.Run(1f);
        Assert.True(game.ins.started);
        Assert.False(ui.ins.window.isOpening);
        Assert.Equal(cam.mode.main, cam.ins.mode_now);
    });

    /// <summary>Job 3: a pause writes every section, the version and the save time to the prefs.</summary>
    [Fact]
    public void Pausing_saves_the_game_to_the_prefs() => TestGame.Run(() =>
    {
        Engine.Run(5f);
        Engine.Pause(true);
        var save = Saved();
        Assert.Equal(1f, save["version"].AsFloat);
        Assert.False(string.IsNullOrEmpty(save["savetime"]));
        Assert.True(save["time"]["passed"].AsDouble > 4);
        Assert.NotNull(save["currency"]["cur_gold"]);
    });

    /// <summary>Job 4: a save from an older build loads its values.</summary>
    [Fact]
    public void A_save_from_an_older_build_loads() => TestGame.Run(() =>
    {
        Assert.True(player.ins.time.passed >= 500);
        Assert.Equal(1234, (double)player.ins.currency.gold.num);
    }, "{\"version\":0.9,\"time\":{\"passed\":500},\"currency\":{\"cur_gold\":{\"num\":1234}}}");

    /// <summary>Job 4: a cut-off save counts as empty; the game starts fresh and saves a good record over it.</summary>
    [Fact]
    public void A_cut_off_save_starts_fresh_and_is_replaced() => TestGame.Run(() =>
    {
        Engine.Pause(true);
        Assert.Equal(1f, Saved()["version"].AsFloat);
    }, "{\"version\":1,\"time\":{\"passed\":5");

    /// <summary>Job 4's gate: a save from a newer build is dropped, the player starts fresh and is told why.</summary>
    [Fact]
    public void A_save_from_a_newer_build_is_dropped_with_an_alert() => TestGame.Run(() =>
    {
        Assert.True(player.ins.time.passed < 500);
        Assert.Equal("The save is from a newer version.", ui.ins.alert.myText.text);
        Assert.True(ui.ins.alert.transform.localScale.x > 0);
    }, "{\"version\":2.0,\"time\":{\"passed\":500}}");

    /// <summary>Job 5: the clock counts game time and ticks once a second.</summary>
    [Fact]
    public void The_clock_counts_play_time_and_ticks_each_second() => TestGame.Run(() =>
    {
        int ticks = 0;
        UnityEngine.Events.UnityAction tick = () => ticks++;
        Refresher.Sec.AddListener(tick);
        double before = player.ins.time.passed;
        Engine.Run(10f);
        Refresher.Sec.RemoveListener(tick);
        Assert.InRange(player.ins.time.passed - before, 9.9, 10.1);
        Assert.InRange(ticks, 9, 10);
        // With the clock behind the saved time, each save adds only the time since the one before.
        Engine.Pause(true);
        Engine.Run(5f);
        Engine.Pause(true);
        Assert.InRange(Saved()["time"]["saved"].AsDouble - 1e9, 15.9, 16.1);
    }, "{\"version\":1,\"time\":{\"saved\":1000000000}}");

    /// <summary>Job 6: the clean-up saves the game every 900 s of play.</summary>
    [Fact]
    public void The_clean_up_saves_the_game_every_900_seconds() => TestGame.Run(() =>
    {
        Engine.Run(890f);
        Assert.True(Saved()["time"]["passed"].AsDouble < 10);
        Engine.Run(20f);
        Assert.True(Saved()["time"]["passed"].AsDouble > 890);
        Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "memory_log")));
    });

    /// <summary>Job 7: each Escape closes the top layer (warning, window, bottom page); with nothing open it asks to quit, and Escape again says no.</summary>
    [Fact]
    public void Escape_closes_one_layer_at_a_time_then_asks_to_quit() => TestGame.Run(() =>
    {
        Scene.Command("ui_global_tab.Open_Page 2");
        ui.ins.window.Open("win_setting");
        ui.ins.warning.Add("warning_android_quit", "agree", "cancel", () => { });

        Scene.Command("key escape");
        Assert.False(ui.ins.warning.isOpened);
        Assert.False(ui.ins.warning.text_info.gameObject.activeInHierarchy);
        Assert.True(ui.ins.window.isOpening);
        Scene.Command("key escape");
        Assert.False(ui.ins.window.isOpening);
        Assert.Equal(2, ui.ins.tab_bottom.page_opened);
        Scene.Command("key escape");
        Assert.Equal(-1, ui.ins.tab_bottom.page_opened);
        Scene.Command("key escape");
        Assert.True(ui.ins.warning.isOpened);
        Assert.Equal("Quit the game?", ui.ins.warning.text_info.text);
        Assert.Equal("Cancel", ui.ins.warning.text_cancel.text);
        Scene.Command("key escape");
        Assert.False(ui.ins.warning.isOpened);
    });

    /// <summary>Job 7's gate: Escape does nothing during a cutscene.</summary>
    [Fact]
    public void Escape_is_ignored_during_a_cutscene() => TestGame.Run(() =>
    {
        ui.ins.window.Open("win_setting");
        cam.ins.Set_Mod(cam.mode.cutscene);
        Scene.Command("key escape");
        Assert.True(ui.ins.window.isOpening);
    });
}
