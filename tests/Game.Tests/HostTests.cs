using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests
{
    /// <summary>
    /// Boots as the host does, plays 30 s, quits (the game saves), boots again and finds the
    /// game time it had played.
    /// </summary>
    [Fact]
    public void A_second_boot_loads_what_quit_saved()
    {
        var dir = TestGame.Boot();
        try
        {
            Scene.Command("game.Start_Game true");
            Scene.Command("wait 30");
            Assert.True(game.ins.started);
            double played = player.ins.time.passed;
            Assert.True(played > 25);
            Scene.Command("quit");

            TestGame.Boot(dir);
            Assert.True((double)player.ins.time.passed >= played);
            Scene.Command("quit");
        }
        finally
        {
            TestGame.Done(dir);
        }
    }

    /// <summary>
    /// Typed commands reach what a finger can: data assets by name, paths with #N, member and list steps,
    /// x,y,z vectors, a left-out nullable argument and a slider; a wrong argument or a closed window's
    /// button answers and play goes on.
    /// </summary>
    [Fact]
    public void Commands_take_assets_paths_vectors_and_controls()
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            TestGame.Run(() =>
            {
                Scene.Command("player_ship.Set_Place place_harbor_000 false");
                TestGame.Until(() => player.ins.ship.isHarbor);
                Scene.Command("player_inven.Add item_000");
                Scene.Command("player_inven.Add item_001");
                // Added items come locked (autolock): unlock the first, so that it sells.
                Scene.Command("player_inven.item_list.0.Set_Locked");
                Scene.Command("player_inven.Sell player_inven.item_list.0 0,0,0 false");
                Assert.Equal("item_001", Assert.Single(player.ins.inven.item_list).element.name);

                Scene.Command("ui_win_setting_volume#1.Change_volume");
                Scene.Command("ui_win.Open win_setting");
                Scene.Command("set ui_win_setting.slider_volume_bgm 0.3");
                Scene.Command("ui_win_setting_volume#1.Change_volume");
                Assert.Equal(0.3f, PlayerPrefs.GetFloat("addon_setting_volume_bgm", 0));

                Scene.Command("player_skill.Charge_skill skill_fihs");
                Scene.Command("wait 1");
            });
        }
        finally { Console.SetOut(console); }
        Assert.Contains("no such command: ui_win_setting_volume#1.Change_volume", output.ToString());
        Assert.Contains("bad arguments: player_skill.Charge_skill skill_fihs", output.ToString());
    }
}
