using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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

    /// <summary>A place's prefab as the map shows it when the ship arrives there.</summary>
    static T Place<T>(string name, System.Action<T> set = null) where T : Component
    {
        var prefab = Scene.Prefab<T>(name);
        set?.Invoke(prefab.GetComponent<T>());
        var go = Object.Instantiate(prefab);
        go.SetActive(true);
        Engine.Frame();
        return go.GetComponent<T>();
    }

    /// <summary>Job 45: a confirmed upgrade raises the legend place after its animation; at the cap the chosen legend place takes the essence upgrade.</summary>
    [Fact]
    public void A_legend_place_upgrades_and_takes_the_essence_upgrade()
    {
        TestGame.Run(() =>
        {
            Rank_3();
            var data_place = data.ins.place.dic["place_legend_000"];
            var legend = Place<prefab_place_legend>("place_legend_000", p => p.place = data_place);
            player.ins.currency.amber.Add(100);

            legend.OnClick();
            ui.ins.warning.Agree();
            Engine.Run(4.5f);
            Assert.Equal(1, (int)player.ins.place.dic["place_legend_000"].lv);
            Assert.Equal(90, (double)player.ins.currency.amber.num);

            player.ins.place.dic["place_legend_000"].lv = 10;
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

    /// <summary>Job 46: the portal opens on confirmation and then takes the ship across; the window closes the door at difficulty 1.</summary>
    [Fact]
    public void The_portal_opens_enters_and_closes()
    {
        TestGame.Run(() =>
        {
            Rank_3();
            var portal = Place<prefab_place_special_portal>("place_special_portal");
            portal.OnClick_portal();
            ui.ins.warning.Agree();
            Assert.True(player.ins.dimension.dimension_door_active);
            Assert.Equal("1", portal.text_difficulty.text);

            portal.OnClick_portal();
            Engine.Run(0.5f);
            Assert.Equal(player_dimension.Dimension_State.Parallel, player.ins.dimension.dimension_state);
            Assert.True(ui.ins.popup.parallel.gameObject.activeSelf);
            Assert.Equal(1, (int)player.ins.character.rank);

            portal.OnClick_Alex();
            var win = ui.ins.window.GetComponentInChildren<ui_win_parallel>();
            Assert.True(win.button_close.gameObject.activeSelf);
            win.OnClick_Close();
            ui.ins.warning.Agree();
            Assert.False(player.ins.dimension.dimension_door_active);
            Assert.Equal(player_dimension.Dimension_State.Base, player.ins.dimension.dimension_state);
        });
    }

    /// <summary>Job 46: reaching the base rank clears a difficulty, the door reopens one higher, and only lowering (not closing) is offered above 1.</summary>
    [Fact]
    public void A_cleared_door_reopens_harder_and_closes_only_at_difficulty_1()
    {
        TestGame.Run(() =>
        {
            Rank_3();
            var portal = Place<prefab_place_special_portal>("place_special_portal");
            portal.OnClick_portal();
            ui.ins.warning.Agree();
            portal.OnClick_portal();
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            Assert.Equal(1, (int)player.ins.dimension.highest_cleared_dimension);

            portal.OnClick_Alex();
            var win = ui.ins.window.GetComponentInChildren<ui_win_parallel>();
            Assert.Equal("Amber +100%", win.text_amberMult.text);
            win.OnClick_Close();
            ui.ins.warning.Agree();
            win.OnClick_Open();
            ui.ins.warning.Agree();
            Assert.Equal(2, (int)player.ins.dimension.current_dimension_difficulty);
            Assert.Equal("2", win.text_difficulty_now.text);

            win.OnClick_Close();
            Assert.False(ui.ins.warning.isOpened);
            Assert.True(player.ins.dimension.dimension_door_active);
            win.OnClick_Downgrade();
            ui.ins.warning.Agree();
            Assert.Equal(1, (int)player.ins.dimension.current_dimension_difficulty);
            Assert.True(win.button_close.gameObject.activeSelf);
        });
    }

    /// <summary>Job 47: with the boss target on, automatic sailing heads for the field of the current rank.</summary>
    [Fact]
    public void Automatic_sailing_heads_for_the_current_boss()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.currency.mastery.Add(15);
            for (int i = 0; i < 5; i++) player.ins.mastery.Add(data.ins.mastery.dic["mastery_move"]);
            ui.ins.window.Open("win_autoMove");
            var win = ui.ins.window.GetComponentInChildren<ui_win_autoMove>();
            Assert.True(win.toggle_boss.interactable);

            win.toggle_boss.isOn = true;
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

    /// <summary>Job 47: without a target automatic sailing does not start.</summary>
    [Fact]
    public void Automatic_sailing_needs_a_target()
    {
        TestGame.Run(() =>
        {
            ui.ins.window.Open("win_autoMove");
            var win = ui.ins.window.GetComponentInChildren<ui_win_autoMove>();
            Assert.False(win.toggle_gem.interactable);
            win.toggle_near.isOn = true;
            win.OnClick_Start();
            Engine.Run(0.5f);
            Assert.Equal(game_automove.State.off, game.ins.automove.state_now);
            Assert.Equal("Auto move is not available yet.", ui.ins.alert.myText.text);
        });
    }

    /// <summary>Job 48: the map marks every place, and a mouse drag scrolls it within the visible backgrounds.</summary>
    [Fact]
    public void The_map_marks_the_places_and_scrolls_within_its_backgrounds()
    {
        TestGame.Run(() =>
        {
            Assert.Equal(data.ins.place.list.Count, map.ins.parent_place.childCount);

            var cam_map = new GameObject("cam_map");
            cam_map.SetActive(false);
            var backgrounds = new GameObject("backgrounds", typeof(RectTransform));
            var base_sea = new GameObject("base_sea", typeof(RectTransform), typeof(RawImage), typeof(map_background));
            base_sea.transform.SetParent(backgrounds.transform, false);
            ((RectTransform)base_sea.transform).sizeDelta = new Vector2(4000, 1000);
            var parallel_sea = new GameObject("parallel_sea", typeof(RectTransform), typeof(RawImage), typeof(map_background));
            parallel_sea.transform.SetParent(backgrounds.transform, false);
            parallel_sea.transform.localPosition = new Vector3(8000, 0, 0);
            ((RectTransform)parallel_sea.transform).sizeDelta = new Vector2(4000, 1000);
            parallel_sea.GetComponent<map_background>().target_Dimension = Dimension_Type.Parallel;
            var cm = cam_map.AddComponent<cam_map>();
            cm.rect_parent = (RectTransform)backgrounds.transform;
            cm.move_speed = 4000;
            cam_map.SetActive(true);
            Engine.Run(2f);
            Assert.False(parallel_sea.GetComponent<RawImage>().enabled);
            Assert.InRange(cam_map.transform.position.x, 990, 1010);

            // Half the screen width to the right moves the view a quarter of move_speed to the left.
            Input.HoldMouse(new Vector3(0, 500, 0));
            Engine.Frame();
            Input.HoldMouse(new Vector3(540, 500, 0));
            Engine.Frame();
            Input.HoldMouse(null);
            Engine.Run(2f);
            Assert.InRange(cam_map.transform.position.x, -10, 10);

            // A long drag stops at the edge of the base sea; the parallel sea beyond it is hidden.
            Input.HoldMouse(new Vector3(1080, 500, 0));
            Engine.Frame();
            Input.HoldMouse(new Vector3(-3240, 500, 0));
            Engine.Frame();
            Input.HoldMouse(null);
            Assert.True(cm.isMax);
            Engine.Run(2f);
            Assert.InRange(cam_map.transform.position.x, 1990, 2000);
        });
    }

    /// <summary>Job 49: an NPC says one of its rank's lines in a bubble; place parts follow the dimension.</summary>
    [Fact]
    public void An_npc_chatters_and_place_parts_follow_the_dimension()
    {
        TestGame.Run(() =>
        {
            var npc = Place<prefab_place_npc>("place_harbor_000", n => n.npc = data.ins.npc.Get_Default);
            Engine.Run(4f);
            Assert.Contains(npc.text_dialogue.text, new[] { "Good catch out there, angler!", "Bosses wait at the place of your rank." });
            Assert.Equal(Vector3.one, npc.parent_dialogue.localScale);

            var on_base = new GameObject("on_base");
            var on_parallel = new GameObject("on_parallel");
            var checker = Place<prefab_place_conditionchecker>("place_field_000", c => c.conditions_list = new List<prefab_place_conditionchecker.PlaceActivateCondition>
            {
                new prefab_place_conditionchecker.PlaceActivateCondition { obj = on_base, condition_checker = new DimensionalConditionChecker { check_mode = DimensionalConditionChecker.Check_Mode.Always_Valid } },
                new prefab_place_conditionchecker.PlaceActivateCondition { obj = on_parallel, condition_checker = new DimensionalConditionChecker { check_mode = DimensionalConditionChecker.Check_Mode.Check_Conditions,
                    conditions = new List<DimensionalConditionChecker.Condition> { new DimensionalConditionChecker.Condition { type = DimensionalConditionChecker.Condition.Condition_Type.Parallel_Dimension } } } },
            });
            Assert.True(on_base.activeSelf);
            Assert.False(on_parallel.activeSelf);

            Rank_3();
            player.ins.dimension.open_portal();
            player.ins.dimension.enter_portal();
            Assert.False(on_base.activeSelf);
            Assert.True(on_parallel.activeSelf);
        });
    }

    /// <summary>Job 50: a special place's help button opens its tutorial; harbor 003 opens the skin-rank window.</summary>
    [Fact]
    public void Help_buttons_open_the_place_tutorial_and_harbor_003_the_skin_ranks()
    {
        TestGame.Run(() =>
        {
            Place<prefab_place_special_002>("place_special_002").Help();
            Engine.Run(0.5f);
            Assert.True(ui.ins.popup.tutorial.gameObject.activeSelf);
            Assert.Equal("Junk shop", ui.ins.popup.tutorial.text_title.text);

            Place<prefab_place_harbor_003>("place_harbor_003").OnClick();
            Assert.True(ui.ins.window.GetComponentInChildren<ui_win_skinrank>(true).gameObject.activeSelf);
        });
    }
}
