using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class PlaceTests
{
    static data_place_element Place(string name) => data.ins.place.dic[name];
    static string Alert => ui.ins.alert.myText.text;
    static double Mastery => player.ins.currency.mastery.num;

    /// <summary>The place's own object, shown as when the ship is there.</summary>
    static T Show<T>() where T : Component
    {
        var c = Engine.AllGameObjects().Select(go => go.GetComponent<T>()).First(x => x != null);
        c.gameObject.SetActive(true);
        return c;
    }

    /// <summary>The amber page's row of the legend place, its tab open.</summary>
    static ui_bottom_page_amber_cell Row()
    {
        if (ui.ins.tab_bottom.page_opened != 1) Scene.Command("ui_global_tab.Open_Page 1");
        return ui.ins.GetComponentInChildren<ui_bottom_page_amber_cell>();
    }

    /// <summary>Job 40: a quest's shortcut sails to its place; an amber row's portal jumps for mana.</summary>
    [Fact]
    public void The_ship_sails_or_jumps_to_a_place()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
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
        });
    }

    /// <summary>Job 40's refusals: a place above the rank, the place the ship is at, a portal without the mana.</summary>
    [Fact]
    public void The_ship_refuses_closed_places_the_place_it_is_at_and_portals_without_mana()
    {
        TestGame.Run(() =>
        {
            Row().Click_ShortCut();
            Assert.Equal("This place is not open yet.", Alert);
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            Row().Click_Portal();
            Assert.Equal("Not enough currency.", Alert);
            Assert.Null(player.ins.ship.place_now);
            Row().Click_ShortCut();
            Engine.Run(12f);
            Assert.True(player.ins.ship.isPlace(Place("place_legend_000")));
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
            Sail("place_special_000");
            var wheel = Show<prefab_place_special_000>();
            int angle = player.ins.place.dic["place_special_000"].rand;
            Scene.Command("prefab_place_special_000.Run");
            Engine.Run(20f);
            Assert.Equal(angle, wheel.circle.localEulerAngles.z % 360, 3);
            int slice = wheel.scores[angle / 45];
            Assert.Equal(slice, Mastery);
            Assert.Equal(1, player.ins.record.Get_num("record_place_special_000"));
            Assert.False(player.ins.place.dic["place_special_000"].charge_isReady);
        });
    }

    /// <summary>Job 42: a timed round of whack-a-mole pays its score in mastery, using the charge.</summary>
    [Fact]
    public void Whack_a_mole_pays_its_score()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            Sail("place_special_001");
            var moles = Show<prefab_place_special_001>();
            Scene.Command("prefab_place_special_001.button_start");
            Assert.True(ui.ins.alert.pause);
            Engine.Run(11.5f);
            moles.button_cell(moles.cells.ToList().FindIndex(c => c.isPlaying && c.type == 1));
            Engine.Run(10f);
            Assert.Equal(10, Mastery);
            Assert.Equal(1, player.ins.record.Get_num("record_place_special_001"));
            Assert.False(player.ins.place.dic["place_special_001"].charge_isReady);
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
            Sail("place_special_alchemy");
            var alchemy = Show<prefab_place_special_alchemy>();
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
        });
    }

    /// <summary>Jobs 41-43's gates: without the charge the wheel and the moles wait; alchemy refuses a full target and fails when the potions are gone.</summary>
    [Fact]
    public void Special_places_wait_for_their_charge()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            foreach (var p in new[] { "place_special_000", "place_special_001", "place_special_alchemy" }) player.ins.place.dic[p].Use_charge();
            Show<prefab_place_special_000>().Run();
            Assert.Equal("Not charged yet.", Alert);
            Show<prefab_place_special_001>().button_start();
            Assert.False(ui.ins.alert.pause);
            var alchemy = Show<prefab_place_special_alchemy>();
            player.ins.currency.gem.Add(data.ins.currecny.gem.max);
            alchemy.Play_all(data.ins.currecny.gem);
            Assert.Equal("alert_addon_iap_full".get_language(), Alert);
            Assert.False(ui.ins.window.alchemy.gameObject.activeSelf);
            alchemy.Play_all(data.ins.currecny.mastery);
            ui.ins.window.alchemy.slider_potion.value = 2;
            ui.ins.window.alchemy.OnClick_play();
            ui.ins.warning.Agree();
            player.ins.currency.potion.Use(5);
            Engine.Run(6f);
            Assert.Equal("Alchemy failed.", Alert);
            Assert.Equal(0, Mastery);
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
            Sail("place_farm_000");
            var craft = player.ins.craft.Get_element(player.ins.place.farm.craft);
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            craft.Done();
            Assert.Equal(1.1f, player.ins.status.exp_mult_farm, 3);
            var farm = Show<prefab_place_farm_000>();
            Assert.Equal("farm_dock_000", farm.transform.FindChild("dock").GetChild(0).name);

            Engine.Run(400f);
            Scene.Command("prefab_place_farm_000.Click_gold");
            Assert.True(player.ins.currency.gold.num > 0);
            Assert.NotEqual("Max", farm.text_gold_fill_left.text);
        });
    }
}
