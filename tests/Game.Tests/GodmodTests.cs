using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static TestGame;

public class GodmodTests
{
    /// <summary>Boots a build with god mode on (the build option the panel rests on), runs the job, and switches it back off.</summary>
    static void RunGodmod(Action job) => TestGame.Run(() =>
    {
        Main.ins.BuildOptions.Godmod = true;
        try { job(); }
        finally { Main.ins.BuildOptions.Godmod = false; }
    });

    static void Until(game.state state)
    {
        for (float t = 0; game.ins.state_now != state && t < 40f; t += Engine.Step) Engine.Frame();
        Assert.Equal(state, game.ins.state_now);
    }

    /// <summary>Job 103: the panel's actions change the game, and the save is marked as god-moded.</summary>
    [Fact]
    public void The_godmode_panel_sets_rank_currency_masteries_and_marks_the_save() => RunGodmod(() =>
    {
        godmod.ins.Set_Rank(5);
        Assert.Equal(5, (int)player.ins.character.rank);
        godmod.ins.Add_Currency(data.ins.currecny.gem);
        Assert.True(player.ins.currency.gem.isFull);
        godmod.ins.Add_Currency(data.ins.currecny.gem);
        Assert.Equal(0, (double)player.ins.currency.gem.num);
        godmod.ins.Mastery_Max();
        Assert.All(data.ins.mastery.dic, m => Assert.Equal(m.Value.levels.Length, (int)player.ins.mastery.dic[m.Key]));
        godmod.ins.time_mult = 0.01f;
        double before = player.ins.time.passed;
        Engine.Run(10f);
        Assert.InRange(player.ins.time.passed - before, 39, 41);

        Engine.Pause(true);
        Assert.True(JSONNode.Parse(ObscuredPrefs.GetString("player_data"))["setting"]["godmod"].AsBool);
        godmod.ins.Reset_Data();
        ui.ins.warning.Agree();
        Assert.False(player.ins.setting.godmod);
        Assert.Equal(1, (int)player.ins.character.rank);
    });

    /// <summary>Job 103's gate: outside god mode the panel changes nothing and leaves the save unmarked.</summary>
    [Fact]
    public void Outside_godmode_the_panel_changes_nothing() => TestGame.Run(() =>
    {
        int rank = player.ins.character.rank;
        godmod.ins.Set_Rank(5);
        godmod.ins.Add_Currency(data.ins.currecny.gem);
        godmod.ins.Mastery_Max();
        godmod.ins.time_mult = 0.01f;
        Assert.Equal(rank, (int)player.ins.character.rank);
        Assert.False(player.ins.currency.gem.isFull);
        Assert.All(player.ins.mastery.dic.Values, lv => Assert.Equal(0, (int)lv));
        Assert.Equal(1f, godmod.ins.time_mult);
        Assert.False(player.ins.setting.godmod);
    });

    /// <summary>Job 104: in god mode a hooked fish is fought with no taps, at the tap cap.</summary>
    [Fact]
    public void In_godmode_a_fight_taps_itself_at_the_cap() => RunGodmod(() =>
    {
        Scene.Command("game.Start_Game true");
        Tap();
        Until(game.state.idle);
        Tap();
        Until(game.state.found);
        Tap();
        Until(game.state.fight);
        int most = 0;
        while (game.ins.state_now == game.state.fight) { Engine.Frame(); most = Math.Max(most, (int)game.ins.tps); }
        Assert.Equal(7, most);
        Until(game.state.shot);
        Assert.Equal(1, (double)player.ins.record.Get_Dic("record_fish_success").num);
    });

    /// <summary>Job 105: a tester build keeps its save apart from the normal one.</summary>
    [Fact]
    public void A_tester_build_saves_to_its_own_slot()
    {
        var options = Resources.Load<BuildHelper_Asset>("BuildOptions");
        options.TesterMod = true;
        try
        {
            TestGame.Run(() =>
            {
                Engine.Pause(true);
                Assert.False(string.IsNullOrEmpty(ObscuredPrefs.GetString("player_data_tester")));
                Assert.True(string.IsNullOrEmpty(ObscuredPrefs.GetString("player_data")));
            });
        }
        finally { options.TesterMod = false; }
    }

    /// <summary>Job 106: the game's debug lines are printed only in a build with Debug_Log on.</summary>
    [Fact]
    public void Debug_lines_print_only_with_the_debug_log_option()
    {
        var options = Resources.Load<BuildHelper_Asset>("BuildOptions");
        var was = Console.Out;
        try
        {
            foreach (bool on in new[] { false, true })
            {
                options.Debug_Log = on;
                var log = new StringWriter();
                Console.SetOut(log);
                TestGame.Run(() => { });
                Assert.Equal(on, log.ToString().Contains("RankUnlockInfo Init"));
            }
        }
        finally { Console.SetOut(was); options.Debug_Log = false; }
    }

    /// <summary>Job 106: the ambient cycle runs on its own; the debug changer, switched on, holds it at its point.</summary>
    [Fact]
    public void The_ambient_cycle_runs_until_the_manual_changer_holds_it() => TestGame.Run(() =>
    {
        var ambient = anim.ins.GetComponentInChildren<anim_ambient>();
        var time_now = typeof(anim_ambient).GetField("time_now", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        float start = (float)time_now.GetValue(ambient);
        Engine.Run(60);
        Assert.Equal(start + 0.1f, (float)time_now.GetValue(ambient), 2);
        Scene.Command("anim_ambient_manualChanger.set_enabled true");
        Engine.Run(60);
        Assert.Equal(0.5f, (float)time_now.GetValue(ambient));
    });

    /// <summary>Job 106: clouds drift from the start point to the end point, then wait hidden for reuse.</summary>
    [Fact]
    public void Clouds_cross_the_sky() => TestGame.Run(() =>
    {
        var clouds = anim.ins.GetComponentInChildren<anim_cloud>();
        var cloud = clouds.GetComponentInChildren<MeshRenderer>().transform;
        float x = cloud.position.x;
        Engine.Run(1);
        Assert.True(cloud.position.x > x);
        TestGame.Until(() => !cloud.gameObject.activeSelf, 21);
    });

    /// <summary>Job 107: a game marked as cheated is not saved.</summary>
    [Fact]
    public void A_cheated_game_is_not_saved() => TestGame.Run(() =>
    {
        Engine.Pause(true);
        string saved = ObscuredPrefs.GetString("player_data");
        player.ins.isCheated = true;
        Engine.Run(5f);
        Engine.Pause(true);
        Assert.Equal(saved, ObscuredPrefs.GetString("player_data"));
    });

    /// <summary>Job 106: the notice test mails a gift not yet received, the parallel test switches the dimension, U hides the
    /// cameras and shows them again, the screensaver returns to the main camera, the map viewer lists the places up to its rank.</summary>
    [Fact]
    public void The_debug_tools_answer_their_methods() => TestGame.Run(() =>
    {
        int mails = player.ins.mail.list.Count;
        player.ins.www.last_gift_received = 0;
        Scene.Command("GarlicNoticeTest.Get_Notice");
        Engine.Run(1f);
        Assert.Equal(mails + 1, player.ins.mail.list.Count);

        player.ins.dimension.open_portal();
        Scene.Command("GarlicParallelTest.SwitchParallel");
        Engine.Frame();
        Assert.Equal("Parallel", UnityEngine.Object.FindObjectOfType<GarlicParallelTest>().dimensionText.text);

        var cams = UnityEngine.Object.FindObjectOfType<cam_wideshot>().cams_toHide;
        Scene.Command("key u");
        Assert.All(cams, c => Assert.False(c.enabled));
        Scene.Command("key u");
        Assert.All(cams, c => Assert.True(c.enabled));

        cam.ins.Set_Mod(cam.mode.preview);
        Scene.Command("cam_screensaver.OnClick");
        Assert.Equal(cam.mode.main, cam.ins.mode_now);

        Scene.Command("set editor_map.slider_rank 1");
        Scene.Command("editor_map.Refresh");
        var shown = UnityEngine.Object.FindObjectOfType<editor_map>().parent_place.GetComponentsInChildren<editor_map_place>();
        Assert.Equal(data.ins.place.list.Where(pl => pl.rank <= 1).Select(pl => pl.name), shown.Select(c => c.Data.name));
    });
}
