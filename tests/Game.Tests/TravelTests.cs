using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

/// <summary>Legend places, the parallel portal, automatic sailing, the map and the places' own parts (jobs 45-50).</summary>
public class TravelTests
{
    /// <summary>Rank 3 opens the legend places, the portal and amber.</summary>
    static void Rank_3()
    {
        player.ins.character.Add_Rank();
        player.ins.character.Add_Rank();
        ui.ins.popup.list.Clear();
    }

    /// <summary>The place's own object in the world, shown while the ship is there.</summary>
    static T At<T>(string place) where T : Component
    {
        Sail(place);
        return map.ins.GetComponentInChildren<T>();
    }

    /// <summary>Job 45: a confirmed upgrade raises the legend place after its animation; at the cap the chosen legend place takes the essence upgrade.</summary>
    [Fact]
    public void A_legend_place_upgrades_and_takes_the_essence_upgrade()
    {
        TestGame.Run(() =>
        {
            Rank_3();
            var legend = At<prefab_place_legend>("place_legend_000");
            player.ins.currency.amber.Add(100);
            // An upgrade left during its animation spends nothing, and the legend takes taps again on return.
            legend.OnClick();
            ui.ins.warning.Agree();
            Sail("place_special_000");
            Sail("place_legend_000");

            legend.OnClick();
            ui.ins.warning.Agree();
            Engine.Run(4.5f);
            Assert.Equal(1, (int)player.ins.place.dic["place_legend_000"].lv);
            Assert.Equal(90, (double)player.ins.currency.amber.num);

            player.ins.place.dic["place_legend_000"].lv = 10;
            player.ins.currency.amber.Add(1000);
            player.ins.place.dic["place_legend_000"].Upgrade();
            Assert.Equal(10, (int)player.ins.place.dic["place_legend_000"].lv);
            Assert.Equal(1090, (double)player.ins.currency.amber.num);
            player.ins.currency.trace.Add(10);
            player.ins.currency.essence.Add(300);
            legend.OnClick();
            Assert.Equal("Use 250 essence to upgrade? (own 300)", ui.ins.warning.text_info.text);
            ui.ins.warning.Agree();
            Assert.True(player.ins.place.place_legend_upgrade);
            Assert.Equal(50, (double)player.ins.currency.essence.num);
            Assert.True(legend.obj_legend_upgrade.activeSelf);
            Engine.Frame();
            Assert.True(legend.particle_rain.isPlaying);
        });
    }

    /// <summary>Job 46: the portal opens on confirmation and takes the ship across; reaching the base rank clears a difficulty,
    /// the door reopens one higher, and above 1 the window offers lowering instead of closing; the main screen's badge shows the
    /// parallel dimension.</summary>
    [Fact]
    public void The_portal_opens_enters_and_reopens_harder()
    {
        TestGame.Run(() =>
        {
            Rank_3();
            var portal = At<prefab_place_special_portal>("place_special_portal");
            Scene.Command("prefab_place_special_portal.OnClick_portal");
            ui.ins.warning.Agree();
            Assert.Equal("1", portal.text_difficulty.text);
            portal.OnClick_portal();
            Engine.Run(0.5f);
            Assert.Equal(player_dimension.Dimension_State.Parallel, player.ins.dimension.dimension_state);
            Assert.True(ui.ins.popup.parallel.gameObject.activeSelf);
            var badge = ui.ins.GetComponentInChildren<ui_isParallel>().GetComponent<Image>();
            Assert.True(badge.enabled);
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            Assert.Equal(1, (int)player.ins.dimension.highest_cleared_dimension);

            portal.OnClick_Alex();
            var win = ui.ins.window.GetComponentInChildren<ui_win_parallel>();
            Assert.Equal("Amber +100%", win.text_amberMult.text);
            win.OnClick_Close();
            ui.ins.warning.Agree();
            Assert.Equal(player_dimension.Dimension_State.Base, player.ins.dimension.dimension_state);
            Assert.False(badge.enabled);
            win.OnClick_Open();
            ui.ins.warning.Agree();
            Assert.Equal("2", win.text_difficulty_now.text);
            win.OnClick_Close();
            Assert.False(ui.ins.warning.isOpened);
            win.OnClick_Downgrade();
            ui.ins.warning.Agree();
            Assert.Equal(1, (int)player.ins.dimension.current_dimension_difficulty);
            Assert.True(win.button_close.gameObject.activeSelf);
        });
    }

    /// <summary>Job 47: automatic sailing needs a target; with the boss target on it heads for the field of the current rank.</summary>
    [Fact]
    public void Automatic_sailing_heads_for_the_current_boss()
    {
        TestGame.Run(() =>
        {
            ui.ins.window.Open("win_autoMove");
            var win = ui.ins.window.GetComponentInChildren<ui_win_autoMove>();
            win.OnClick_Start();
            Engine.Run(0.5f);
            Assert.Equal("Auto move is not available yet.", ui.ins.alert.myText.text);

            player.ins.character.Add_Rank();
            player.ins.currency.mastery.Add(15);
            // The boss toggle can't be switched before mastery_move 5.
            player.ins.mastery.Add(data.ins.mastery.dic["mastery_move"]);
            Scene.Command("set ui_win_autoMove.toggle_boss true");
            Assert.False(win.toggle_boss.isOn);
            for (int i = 1; i < 5; i++) player.ins.mastery.Add(data.ins.mastery.dic["mastery_move"]);
            Scene.Command("set ui_win_autoMove.toggle_boss true");
            win.OnClick_Start();
            Assert.Equal(game_automove.State.near, game.ins.automove.state_now);
            Engine.Run(0.5f);
            Assert.Equal("Auto move on.", ui.ins.alert.myText.text);
            Assert.Equal(data.ins.place.dic["place_field_001"], player.ins.ship.place);
            Engine.Run(10f);
            Assert.Equal(data.ins.place.dic["place_field_001"], player.ins.ship.place_now);

            // A full bag comes first: the ship turns for the nearest harbor.
            for (int i = 0; i < player.ins.inven.size_max; i++) player.ins.inven.Add(data.ins.item.Get_element("item_001", true), null);
            Refresher.UI.Invoke();
            Assert.Equal(data.ins.place.dic["place_harbor_000"], player.ins.ship.place);
        });
    }

    /// <summary>Job 48: the map marks every place, a marker click sails there unless the place is locked, and a mouse
    /// drag scrolls the map within the visible backgrounds.</summary>
    [Fact]
    public void The_map_sails_to_a_marked_place_and_scrolls_within_its_backgrounds()
    {
        TestGame.Run(() =>
        {
            Assert.Equal(data.ins.place.list.Count, map.ins.parent_place.childCount);
            var marker = map.ins.parent_place.FindChild("place_special_000").GetComponent<map_place>();
            Assert.Equal("Special 000", marker.text_name.text);
            marker.Click();
            Assert.Equal("This place is not open yet.", ui.ins.alert.myText.text);
            player.ins.character.Add_Rank();
            Assert.False(marker.text_lock.gameObject.activeSelf);
            marker.Click();
            Until(() => player.ins.ship.isPlace(data.ins.place.dic["place_special_000"]));

            var cam_map = map.ins.GetComponentInChildren<cam_map>();
            Assert.False(cam_map.GetComponentsInChildren<map_background>()[1].rawImage.enabled);
            Assert.InRange(cam_map.transform.position.x, 990, 1010);

            // Half the screen width to the right moves the view a quarter of move_speed to the left.
            Scene.Command("drag 0 500 540 500");
            Engine.Run(2f);
            Assert.InRange(cam_map.transform.position.x, -10, 10);

            // A long drag stops at the edge of the base sea; the parallel sea beyond it is hidden.
            Scene.Command("drag 1080 500 -3240 500");
            Assert.True(cam_map.isMax);
            Engine.Run(2f);
            Assert.InRange(cam_map.transform.position.x, 1990, 2000);
        });
    }

    /// <summary>Job 49: the harbor's NPC says one of its rank's lines in a bubble, again after a round trip; field 000's parts follow the dimension.</summary>
    [Fact]
    public void An_npc_chatters_and_place_parts_follow_the_dimension()
    {
        TestGame.Run(() =>
        {
            var npc = At<prefab_place_npc>("place_harbor_000");
            Engine.Run(4f);
            Assert.Contains(npc.text_dialogue.text, new[] { "Good catch out there, angler!", "Bosses wait at the place of your rank." });
            Assert.Equal(Vector3.one, npc.parent_dialogue.localScale);
            // After a round trip the bubble starts hidden again and keeps cycling.
            Sail("place_field_000"); Sail("place_harbor_000");
            Assert.Equal(Vector3.zero, npc.parent_dialogue.localScale);
            Engine.Run(4f);
            Assert.Equal(Vector3.one, npc.parent_dialogue.localScale);

            var parts = At<prefab_place_conditionchecker>("place_field_000").transform;
            Assert.True(parts.FindChild("base").gameObject.activeSelf);
            Rank_3();
            player.ins.dimension.open_portal();
            player.ins.dimension.enter_portal();
            Assert.False(parts.FindChild("base").gameObject.activeSelf);
            Assert.True(parts.FindChild("parallel").gameObject.activeSelf);
        });
    }

    /// <summary>Job 50: a special place's help button opens its tutorial; harbor 003 opens the skin-rank window.</summary>
    [Fact]
    public void Help_buttons_open_the_place_tutorial_and_harbor_003_the_skin_ranks()
    {
        TestGame.Run(() =>
        {
            Sail("place_special_002");
            Scene.Command("prefab_place_special_002.Help");
            Engine.Run(0.5f);
            Assert.Equal("Junk shop", ui.ins.popup.tutorial.text_title.text);

            Sail("place_harbor_003");
            Scene.Command("prefab_place_harbor_003.OnClick");
            Assert.True(ui.ins.window.GetComponentInChildren<ui_win_skinrank>(true).gameObject.activeSelf);
        });
    }
}
