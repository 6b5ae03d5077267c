using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class PlaceTests
{
    static data_place_element Place(string name) => data.ins.place.dic[name];
    static string Alert => ui.ins.alert.myText.text;
    static double Mastery => player.ins.currency.mastery.num;

    /// <summary>The place's own object in the world, shown while the ship is there.</summary>
    static T At<T>(string place) where T : Component
    {
        Sail(place);
        return map.ins.GetComponentInChildren<T>();
    }

    /// <summary>The amber page's row of the legend place, its tab open.</summary>
    static ui_bottom_page_amber_cell Row()
    {
        if (ui.ins.tab_bottom.page_opened != 1) Scene.Command("ui_global_tab.Open_Page 1");
        return ui.ins.GetComponentInChildren<ui_bottom_page_amber_cell>();
    }

    /// <summary>Job 40: a quest's shortcut sails to its place; an amber row's portal jumps for mana; a place above the rank,
    /// the place the ship is at and a portal without the mana are refused.</summary>
    [Fact]
    public void The_ship_sails_or_jumps_to_a_place()
    {
        TestGame.Run(() =>
        {
            Row().Click_ShortCut();
            Assert.Equal("This place is not open yet.", Alert);
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            Row().Click_Portal();
            Assert.Equal("Not enough currency.", Alert);
            var quest = data.ins.quest.Get_Quest_Element("quest_sub_farm_000");
            player.ins.quest.Add_Quest(quest);
            ui.ins.popup.Add_Quest(quest);
            Engine.Run(1f);
            ui.ins.popup.quest.option_place_reward.Click_shortcut();
            Engine.Run(12f);
            Assert.True(player.ins.ship.isPlace(Place("place_farm_000")));
            Assert.True(ui.ins.popup.quest.button_done.interactable);

            player.ins.currency.mana.Add(100);
            Row().Click_Portal();
            Assert.True(player.ins.ship.isPlace(Place("place_legend_000")));
            Assert.Equal(85, (double)player.ins.currency.mana.num);
            Assert.Equal(15, PortalManaCalculator.Get_Portal_needMana(Place("place_farm_000"), Place("place_legend_000")));
            Row().Click_ShortCut();
            Assert.Equal("You are already here.", Alert);
        });
    }

    /// <summary>Job 41: the wheel stops at the stored angle and pays that slice in mastery, using the charge.</summary>
    [Fact]
    public void The_fortune_wheel_pays_mastery()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            var wheel = At<prefab_place_special_000>("place_special_000");
            int angle = player.ins.place.dic["place_special_000"].rand;
            // A spin left midway pays nothing and the wheel spins again on return.
            Scene.Command("prefab_place_special_000.Run");
            Sail("place_special_001");
            Sail("place_special_000");
            Scene.Command("prefab_place_special_000.Run");
            Engine.Run(20f);
            Assert.Equal(angle, wheel.circle.localEulerAngles.z % 360, 3);
            int slice = wheel.scores[angle / 45];
            Assert.Equal(slice, Mastery);
            Assert.Equal(1, player.ins.record.Get_num("record_place_special_000"));
            Scene.Command("prefab_place_special_000.Run");
            Assert.Equal("Not charged yet.", Alert);
            Sail("place_special_001");
            Assert.False(wheel.gameObject.activeSelf);
        });
    }

    /// <summary>Job 42: a timed round of whack-a-mole pays its score in mastery, using the charge.</summary>
    [Fact]
    public void Whack_a_mole_pays_its_score()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            var moles = At<prefab_place_special_001>("place_special_001");
            // A round left midway ends: the balloons move again and a round starts on return.
            moles.button_start();
            Sail("place_special_000");
            Assert.False(game.ins.balloon.pause);
            Sail("place_special_001");
            Scene.Command("prefab_place_special_001.button_start");
            Assert.True(ui.ins.alert.pause);
            Until(() => moles.cells.Any(c => c.isPlaying && c.type == 1));
            int i = moles.cells.ToList().FindIndex(c => c.isPlaying && c.type == 1);
            moles.button_cell(i);
            moles.button_cell(i);
            // The hide clip's end frees the cell, and a hit mole scores once however often it is tapped.
            Until(() => !moles.cells[i].isPlaying, 2f);
            Engine.Run(16f);
            Assert.Equal(10, Mastery);
            Assert.Equal(1, player.ins.record.Get_num("record_place_special_001"));
            Assert.False(ui.ins.alert.pause);
            moles.button_start();
            Assert.False(ui.ins.alert.pause);
        });
    }

    /// <summary>Job 43: alchemy runs once on its free charge, then on potions chosen in its window.</summary>
    [Fact]
    public void Alchemy_turns_potions_into_mastery()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            var alchemy = At<prefab_place_special_alchemy>("place_special_alchemy");
            // A run left during its wait spends nothing, and alchemy runs again on return.
            alchemy.Play_all(data.ins.currecny.mastery);
            Sail("place_special_000");
            Sail("place_special_alchemy");
            alchemy.Play_all(data.ins.currecny.mastery);
            Engine.Run(6f);
            Assert.Equal(33, Mastery, 6);

            alchemy.Play_all(data.ins.currecny.mastery);
            ui.ins.window.alchemy.slider_potion.value = 2;
            ui.ins.window.alchemy.OnSlider_potion();
            ui.ins.window.alchemy.OnClick_play();
            ui.ins.warning.Agree();
            Engine.Run(6f);
            Assert.Equal(55, Mastery, 6);
            Assert.Equal(3, (double)player.ins.currency.potion.num);
            Assert.Equal(2, player.ins.record.Get_num("record_place_special_alchemy"));

            player.ins.currency.gem.Add(data.ins.currecny.gem.max);
            alchemy.Play_all(data.ins.currecny.gem);
            Assert.Equal("alert_addon_iap_full".get_language(), Alert);
            alchemy.Play_all(data.ins.currecny.mastery);
            ui.ins.window.alchemy.slider_potion.value = 2;
            ui.ins.window.alchemy.OnClick_play();
            ui.ins.warning.Agree();
            player.ins.currency.potion.Use(3);
            Engine.Run(6f);
            Assert.Equal("Alchemy failed.", Alert);
        });
    }

    /// <summary>Job 44: items build a farm part, which shows and boosts exp; ripe farm gold is collected.</summary>
    [Fact]
    public void The_farm_is_built_up_and_pays_gold()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            for (int i = 0; i < 2; i++) player.ins.inven.Add(data.ins.item.Get_element("item_000", true), Vector3.zero);
            var farm = At<prefab_place_farm_000>("place_farm_000");
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            Assert.Equal(1.1f, player.ins.status.exp_mult_farm, 3);
            Engine.Frame();
            Assert.NotNull(farm.transform.FindChild("dock").FindChild("farm_dock_000"));

            Engine.Run(400f);
            Scene.Command("prefab_place_farm_000.Click_gold");
            Assert.True(player.ins.currency.gold.num > 0);
            Assert.NotEqual("Max", farm.text_gold_fill_left.text);
        });
    }
}
