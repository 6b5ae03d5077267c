using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static TestGame;

/// <summary>
/// Core fishing (jobs 8-16): the game state machine driven through the touch panel, as the player taps.
/// </summary>
public class FishingTests
{
    static game g => game.ins;
    /// <summary>
    /// A record counter's value, as a double.
    /// </summary>
    static double Record(string code) => player.ins.record.Get_Dic(code).num;

    /// <summary>Starts play and taps the sleeping angler awake.</summary>
    static void Wake()
    {
        // The angler starts asleep, and only a tap brings the game to idle.
        Scene.Command("game.Start_Game true");
        Tap();
        Until(() => g.state_now == game.state.idle);
    }

    [Fact]
    public void A_fish_is_caught_by_tapping_through_cast_bite_and_fight()
    {
        TestGame.Run(() =>
        {
            Wake();
            // A finger on the touch panel: a press casts, hooks the bite and fights.
            Scene.Command("touch game_input_touch");
            Until(() => g.state_now == game.state.found);
            // In a fresh game the first bite is fish_nor_000.
            Assert.Equal("fish_nor_000", g.fish.fish.name);
            Scene.Command("touch game_input_touch");
            Until(() => g.state_now == game.state.fight);
            Scene.Command("touch game_input_touch");
            // The first press in the fight must show a damage number in at least one cell.
            Assert.Contains(ui.ins.fishDmg.GetComponentsInChildren<ui_fishDmg_cell>(), c => c.text_dmg.text != "");
            while (g.state_now == game.state.fight) Scene.Command("touch game_input_touch");
            Until(() => g.state_now == game.state.shot);

            Assert.Equal(1, Record("record_fish_success"));
            Assert.True(player.ins.currency.gold.num > 0);
            Assert.True(player.ins.fish.bestRecord >= 1);
        });
    }

    [Fact]
    public void No_line_is_cast_at_a_harbor()
    {
        TestGame.Run(() =>
        {
            Wake();
            Sail("place_harbor_000");
            Tap();
            // One second of game time gives a cast the chance to happen, so idle here means the
            // harbor blocked it.
            Engine.Run(1f);
            Assert.Equal(game.state.idle, g.state_now);
            Assert.Equal("You cannot fish at a harbor.", ui.ins.alert.myText.text);
        });
    }

    [Fact]
    public void With_auto_mastery_and_autofight_a_bite_nobody_taps_is_caught()
    {
        TestGame.Run(() =>
        {
            // Mastery 6 allows autofight. The next test uses 5, where Set_autofight leaves it off.
            player.ins.mastery.dic["mastery_auto"] = 6;
            Scene.Command("game_character.Set_autofight true");
            Wake();
            Cast();
            Until(() => g.state_now == game.state.shot);

            Assert.Equal(1, Record("record_fish_success_auto"));
            // An automatic catch counts only in the auto record, not in the manual one.
            Assert.Equal(0, Record("record_fish_success"));
            Assert.True(player.ins.currency.gold.num > 0);
        });
    }

    [Fact]
    public void Without_the_mastery_autofight_stays_off_and_an_untapped_fish_escapes()
    {
        TestGame.Run(() =>
        {
            player.ins.mastery.dic["mastery_auto"] = 5;
            Scene.Command("game_character.Set_autofight true");
            Assert.False(g.character.autofight);
            Wake();
            Cast();
            Until(() => g.state_now == game.state.shot);

            Assert.Equal(0, Record("record_fish_success_auto"));
            Assert.Equal(1, Record("record_fish_fail"));
        });
    }

    [Fact]
    public void Giving_up_ends_the_fight_as_a_failure()
    {
        TestGame.Run(() =>
        {
            Wake();
            Cast();
            Tap();
            Until(() => g.state_now == game.state.fight);
            Scene.Command("game.Fight_Giveup");
            Assert.Equal(game.state.fightDone, g.state_now);
            Until(() => g.state_now == game.state.shot);

            Assert.Equal(1, Record("record_fish_fail"));
            Assert.Equal(0, Record("record_fish_success"));
            // A given-up fight pays nothing, so gold stays at its starting 0.
            Assert.Equal(0, player.ins.currency.gold.num);
        });
    }

    [Fact]
    public void The_line_is_reeled_in_and_quick_cast_at_full_charge()
    {
        TestGame.Run(() =>
        {
            // Quick cast needs charge pin mastery 2. At 1, Force_Shot leaves the game idle, as the
            // next test shows.
            player.ins.mastery.dic["mastery_chargepin"] = 2;
            Wake();
            Cast();
            Scene.Command("game.Force_Idle");
            Until(() => g.state_now == game.state.idle);

            Scene.Command("game.Force_Shot");
            // A single frame is enough for the quick cast to reach the shot state.
            Engine.Frame();
            Assert.Equal(game.state.shot, g.state_now);
            Assert.Equal(g.charge_max, g.charge_now);
        });
    }

    [Fact]
    public void Quick_cast_needs_charge_pin_mastery_2()
    {
        TestGame.Run(() =>
        {
            player.ins.mastery.dic["mastery_chargepin"] = 1;
            Wake();
            Scene.Command("game.Force_Shot");
            Engine.Run(1f);
            Assert.Equal(game.state.idle, g.state_now);
        });
    }

    [Fact]
    public void The_charge_pin_caps_the_charge_at_the_chosen_level()
    {
        TestGame.Run(() =>
        {
            player.ins.mastery.dic["mastery_chargepin"] = 1;
            Wake();
            var pin = ui.ins.center.pin;
            pin.Pointer_Down();
            pin.slider_pin.value = 5;
            pin.Slider_Changed();
            pin.Pointer_Up();
            Engine.Frame();
            Assert.Equal("5", pin.text_lv.text);

            // Without the pin, a three-second hold reaches full charge (checked in the next test).
            // With the pin at 5, the charge stops at 4/9.
            Cast(3f);
            Assert.Equal(4 / 9f, g.charge_now, 4);
            // The fish level follows the pinned level, so it lies in 1 to 5.
            Assert.InRange((int)g.fish.lv, 1, 5);
        });
    }

    [Fact]
    public void The_charge_pin_needs_its_mastery_and_a_typed_level_stays_in_the_rank_range()
    {
        TestGame.Run(() =>
        {
            Wake();
            var pin = ui.ins.center.pin;
            // Without the mastery, the pin slider stays hidden and the charge is not capped.
            Assert.False(pin.slider_pin.gameObject.activeSelf);
            touch.OnPointerDown(finger);
            Engine.Run(3f);
            Assert.Equal(1f, g.charge_now);
            touch.OnPointerUp(finger);
            Until(() => g.state_now == game.state.wait);

            player.ins.mastery.dic["mastery_chargepin"] = 1;
            Scene.Command("game.Force_Idle");
            Until(() => g.state_now == game.state.idle);
            pin.Click_Test();
            pin.Click_Test();
            Assert.Equal("10", pin.input_lv.text);
            // The typed 99 is above the rank's range, so the shown level stays at 10.
            pin.input_lv.text = "99";
            pin.Input_finished();
            Engine.Frame();
            Assert.Equal("10", pin.text_lv.text);
        });
    }

    [Fact]
    public void Beating_the_rank_boss_raises_the_rank()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Exp(150);
            Wake();
            Sail("place_field_000");
            // A cast does not always bring the boss. At most ten casts are made, and the loop
            // stops once the rank leaves 1.
            for (int i = 0; i < 10 && player.ins.character.rank == 1; i++) { Cast(); Fight(); }

            Assert.Equal(2, (int)player.ins.character.rank);
            // The boss fight uses up the field's charge.
            Assert.False(player.ins.place.Get_dic("place_field_000").charge_isReady);
        });
    }

    [Fact]
    public void A_legend_fish_fought_with_full_trace_pays_amber()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Exp(150);
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            // A trace of 10 is full. The next test shows that 9 gives only a normal fish.
            player.ins.currency.trace.Add(10);
            Wake();
            Sail("place_legend_000");
            Cast();
            Assert.Equal("fish_legend_mermaid", g.fish.fish.name);
            Fight();

            Assert.True(player.ins.currency.amber.num > 0);
            // The legend catch spends all of the trace.
            Assert.Equal(0, player.ins.currency.trace.num);
            Assert.Equal(1, Record("record_fish_legend_success"));
            Assert.True(g.fish.time_legend_bonus > 50);
        }, "{\"version\":1,\"place_legend_next\":1}"); // a pick saved when more legend places were open
    }

    [Fact]
    public void Without_full_trace_the_legend_place_offers_no_legend_fish()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            player.ins.currency.trace.Add(9);
            Wake();
            Sail("place_legend_000");
            Cast();
            Assert.Equal(data_fish.Type.nor, g.fish.fish.type);
        });
    }

    [Fact]
    public void An_endless_fish_run_records_its_level_and_pays_the_milestones_passed()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Exp(150);
            player.ins.character.Add_Rank();
            Wake();
            Sail("place_field_000");
            // Using the field's charge before casting brings the endless fish instead of a normal
            // one.
            player.ins.place.Get_dic("place_field_000").Use_charge();
            Cast();
            var fish = (data_fish_infinite_element)g.fish.fish;
            Assert.Equal("fish_infinite_000", fish.name);
            Fight();

            // The run must reach level 10 or more. The milestones it passes pay the skin_rod_001
            // skin and exactly 50 gems.
            Assert.True(player.ins.fish.dic[fish] >= 10);
            Assert.Contains(data.ins.skin.Get_item("skin_rod_001"), player.ins.skin.list);
            Assert.Equal(50, player.ins.currency.gem.num);
        });
    }

    [Fact]
    public void The_sonar_finds_a_hidden_treasure_fish_that_is_caught_by_hand()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            Wake();
            Sail("place_field_000");
            ui.ins.center.sonar.Set_Active(true);
            // Five seconds of scanning are needed before the sonar reports a find.
            Engine.Run(5f);
            Assert.True(ui.ins.center.sonar.obj_found.activeSelf);
            Cast();
            Assert.Equal("fish_hidden_000", g.fish.fish.name);
            Tap();
            Until(() => g.state_now == game.state.shot);

            Assert.Equal(1, Record("record_fish_hidden_success"));
            Assert.True(player.ins.currency.gold.num > 0);
            Assert.Single(player.ins.hidden.elements);
        });
    }

    [Fact]
    public void The_sonar_needs_its_rank_and_takes_only_a_treasure_within_reach()
    {
        TestGame.Run(() =>
        {
            var sonar = ui.ins.center.sonar;
            Wake();
            sonar.Set_Active(true);
            Engine.Run(5f);
            // Below the sonar's rank, neither the panel nor a find is shown.
            Assert.False(sonar.panel.activeSelf);
            Assert.False(sonar.obj_found.activeSelf);

            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            Engine.Run(5f);
            Assert.True(sonar.obj_found.activeSelf);
            // After two ranks the treasure is found, 350 away from the starting place without
            // sailing.
            Assert.Equal("350.0", sonar.text_distance.text);
            Cast();
            // At 350 the treasure is out of reach, so the cast brings a normal fish.
            Assert.Equal(data_fish.Type.nor, g.fish.fish.type);
        });
    }
}
