using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static TestGame;

/// <summary>Section B jobs 17-23 (balloon to touch particles) and section C jobs 24-32 (progression and stats).</summary>
public class ProgressTests
{
    static game g => game.ins;
    /// <summary>Rank ups as the rank boss gives them, up to the given rank.</summary>
    static void Rank_To(int rank)
    {
        while (player.ins.character.rank < rank) player.ins.character.Add_Rank();
    }

    /// <summary>Job 17: at rank 3 a balloon comes up 40 s into play; a tap pays gold or mana once.</summary>
    [Fact]
    public void A_tapped_balloon_pays_once()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Rank_To(CHARACTER.rank.lv3);
            Engine.Run(game_balloon.COOLTIME + 1);
            // A cloud load while a balloon is up takes it down until the next one comes up.
            addon.ins.ralvaren.Cloud_Save_Warn(); ui.ins.warning.Agree(); Engine.Run(1f);
            addon.ins.ralvaren.Cloud_Load_Warn(addon.ins.social.id); ui.ins.warning.Agree(); Engine.Run(1f);
            Scene.Command("touch game_balloon");
            Assert.Equal(0, (int)player.ins.record.Get_Dic("record_balloon").num);
            Engine.Run(game_balloon.COOLTIME + 1);

            Scene.Command("touch game_balloon");
            Assert.True(player.ins.currency.gold.num > 0 || player.ins.currency.mana.num > 0);
            Assert.Equal(1, (int)player.ins.record.Get_Dic("record_balloon").num);
            Scene.Command("touch game_balloon");
            Assert.Equal(1, (int)player.ins.record.Get_Dic("record_balloon").num);
        });
    }

    /// <summary>Job 17 gate: below rank 3 no balloon comes up.</summary>
    [Fact]
    public void No_balloon_below_rank_3()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Engine.Run(game_balloon.COOLTIME + 10);
            Scene.Command("touch game_balloon");
            Assert.Equal(0, (int)player.ins.record.Get_Dic("record_balloon").num);
        });
    }

    /// <summary>Job 18: each catch adds a rampage level (capped at 5) that raises exp and gold; all drop after 180 s.</summary>
    [Fact]
    public void Rampage_stacks_to_its_cap_and_drops_after_180_s()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            game.ins.character.Add_rampage();
            Assert.Equal(0, (int)game.ins.character.rampage_lv);
            Rank_To(data.ins.setting.rampage_need_rank);
            for (int i = 0; i < 7; i++) game.ins.character.Add_rampage();
            Assert.Equal(5, (int)game.ins.character.rampage_lv);
            Assert.Equal(1.25f, player.ins.status.rampage_mult_now, 3);
            Engine.Run(game_character.RAMPAGE_TIME + 1);
            Assert.Equal(0, (int)game.ins.character.rampage_lv);
            Assert.Equal(1f, player.ins.status.rampage_mult_now);
        });
    }

    /// <summary>Job 19: three lost fights in a row make the helper open the "too strong" hint, once.</summary>
    [Fact]
    public void Three_lost_fights_open_the_hint_for_strong_fish()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Tap();
            Until(() => g.state_now == game.state.idle);
            Tap();
            for (int i = 0; i < 3; i++)
            {
                Until(() => g.state_now == game.state.found);
                Tap();
                Until(() => g.state_now == game.state.fight);
                Scene.Command("game.Fight_Giveup");
                Until(() => g.state_now == game.state.shot);
            }
            Assert.Equal(3, g.helper.stat_hard);

            Scene.Command("game_helper.Show_Tutorial");
            Engine.Run(0.5f);
            Assert.Equal("The fish are too strong", ui.ins.popup.tutorial.text_title.text);
            Assert.StartsWith("Upgrade your rod", ui.ins.popup.tutorial.text_info.text);
            Assert.Equal(0, g.helper.stat_hard);
        });
    }

    /// <summary>Job 20: with state tips on, the banner tells a sleeping angler to wake up; with random tips, one of the routine tips shows.</summary>
    [Fact]
    public void The_tip_banner_shows_a_tip_every_routine_time()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Engine.Run(ui.ins.alert.routine_time + 1);
            Assert.Equal("Tap to wake up.", ui.ins.alert.myText.text);

            addon.ins.setting.tip = 2;
            Engine.Run(ui.ins.alert.routine_time + 10);
            Assert.Contains(ui.ins.alert.myText.text, new[] { "Hold to charge, release to cast.", "Tap to fight the fish!" });
        });
    }

    /// <summary>
    /// Job 21: in a boss fight at field 045 the boss's animator throws toys that turn into fish; one tapped 3 times
    /// shrinks away, those left alone reach the angler and cost a second of fight time each.
    /// </summary>
    [Fact]
    public void Field_045_toy_fish_cost_fight_time_unless_tapped_away()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Tap();
            Until(() => g.state_now == game.state.idle);
            Sail("place_field_045");
            var boss = map.ins.GetComponentInChildren<place_field_045_anim_manager>();
            for (int i = 0; i < 30; i++)
            {
                Cast();
                if (g.fish.fish.type == data_fish.Type.boss) break;
                Fight();
            }
            Tap();
            Until(() => g.state_now == game.state.fight);

            Until(() => boss.GetComponentInChildren<place_field_045_toy_object>() != null, 1.1f);
            Until(() => boss.GetComponentInChildren<place_field_045_fish_object>() != null, 1.1f);
            var fish = boss.GetComponentInChildren<place_field_045_fish_object>();
            for (int i = 0; i < 3; i++) fish.onTouched();
            Until(() => !fish.gameObject.activeSelf, 1);
            float left = g.time_left + Time.time;
            Until(() => g.time_left < left - Time.time - 0.5f, 15);
        });
    }

    /// <summary>
    /// Job 22: in the fight the essence legend's model enters its attack state: sparks and fireworks start, and after
    /// the delay projectiles fall from above and are gone after their life time.
    /// </summary>
    [Fact]
    public void The_essence_legend_attack_drops_falling_projectiles()
    {
        TestGame.Run(() =>
        {
            Rank_To(3);
            player.ins.currency.trace.Add(10);
            Assert.NotNull(player.ins.place.place_legend);
            player.ins.place.place_legend_upgrade = true;
            Scene.Command("game.Start_Game true");
            Tap();
            Until(() => g.state_now == game.state.idle);
            player.ins.ship.Set_Place(data.ins.place.dic["place_legend_000"], false);
            Until(() => player.ins.ship.place_now != null);
            Cast();
            Assert.Equal("fish_legend_essence", g.fish.fish.name);
            Tap();
            Until(() => g.state_now == game.state.fight);

            var boss = anim.ins.fish.prefab.GetComponentInChildren<prefab_fish_legend_essence>();
            Until(() => boss.sparkParticle.isPlaying && boss.fireflowerParticle.isPlaying);
            Until(() => UnityEngine.Object.FindObjectsOfType<prefab_fish_legend_essence_prj>().Length > 0, boss.projectileSummonDelay + 0.1f);
            var drop = UnityEngine.Object.FindObjectsOfType<prefab_fish_legend_essence_prj>()[0];
            Engine.Run(1);
            Assert.True(drop.transform.position.y < 8);
            Engine.Run(6);
            Assert.True(drop == null);
        });
    }

    /// <summary>Job 23: a press on the screen plays a touch particle at that point; a second press while it plays takes another,
    /// a press after they have ended reuses one.</summary>
    [Fact]
    public void A_press_plays_a_touch_particle_where_it_lands()
    {
        TestGame.Run(() =>
        {
            var cam_main = cam.ins.cam_main;
            Input.HoldMouse(new Vector3(100, 200, 0));
            Engine.Run(0.2f);
            Input.HoldMouse(null);
            var first = cam_main.GetComponentsInChildren<ParticleSystem>();
            Assert.Single(first);
            Assert.True(first[0].isPlaying);
            Assert.Equal(cam_main.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(100, 200, 0)) + Vector3.forward, first[0].transform.position);

            Input.HoldMouse(new Vector3(300, 400, 0));
            Engine.Frame(); Engine.Frame();
            Input.HoldMouse(null);
            Assert.Equal(2, cam_main.GetComponentsInChildren<ParticleSystem>().Length);
            Engine.Run(5);
            Scene.Command("touch 500 600");
            Assert.Equal(2, cam_main.GetComponentsInChildren<ParticleSystem>().Length);
        });
    }

    /// <summary>Job 24: on the gold page, gold buys rod levels (more tap damage) and turret levels (more turret damage).</summary>
    [Fact]
    public void Gold_upgrades_the_rod_and_a_turret()
    {
        TestGame.Run(() =>
        {
            Rank_To(2);
            player.ins.currency.gold.Add(5000);
            double dps = player.ins.character.dps_total, turret = player.ins.turret[0].damage;
            double cost = player.ins.character.rod_upgrade_need.num;
            Scene.Command("player_character.Upgrade_Rod");
            Assert.True(player.ins.character.dps_total > dps);
            Assert.Equal(5000 - cost, (double)player.ins.currency.gold.num);

            player.ins.turret[0].Upgrade();
            Assert.True(player.ins.turret[0].damage > turret * player.ins.character.dps_total / dps);
        });
    }

    /// <summary>Jobs 24, 25: the bottom bar's gold button notices an affordable upgrade; its skill button counts the mana.</summary>
    [Fact]
    public void The_bottom_bar_notices_an_affordable_upgrade_and_counts_the_mana() => TestGame.Run(() =>
    {
        var notice = ui.ins.GetComponentInChildren<ui_bottom_button_gold>().img_noice.gameObject;
        Assert.False(notice.activeSelf);
        player.ins.currency.gold.Add(300);
        Scene.Command("player_character.Upgrade_Rod");
        Assert.True(notice.activeSelf);
        Scene.Command("player_character.Upgrade_Rod");
        Assert.False(notice.activeSelf);

        // Mana opens at rank 3 and comes back a point each 100 s.
        Rank_To(3);
        Engine.Run(101f);
        Assert.Equal("1", ui.ins.GetComponentInChildren<ui_bottom_button_skill>().text_skill_mana.text);
    });

    /// <summary>Job 24 gates: short of gold nothing is bought; a turret the rank has not unlocked is not upgraded.</summary>
    [Fact]
    public void No_upgrade_without_gold_or_below_the_turrets_rank()
    {
        TestGame.Run(() =>
        {
            double dps = player.ins.character.dps_total;
            Scene.Command("player_character.Upgrade_Rod");
            Assert.Equal(dps, player.ins.character.dps_total);
            Assert.Equal("Not enough currency.", ui.ins.alert.myText.text);

            player.ins.currency.gold.Add(1e6);
            double turret = player.ins.turret[2].damage;
            player.ins.turret[2].Upgrade();
            Assert.Equal(turret, player.ins.turret[2].damage);
            Assert.Equal(1e6, (double)player.ins.currency.gold.num);
        });
    }

    /// <summary>Job 25: mana charges a skill, whose multiplier holds for the skill's time and then ends; with auto-cast
    /// mastery, a skill switched to auto-cast charges itself once mana allows.</summary>
    [Fact]
    public void A_skill_charged_with_mana_runs_for_its_time()
    {
        TestGame.Run(() =>
        {
            var fish = data.ins.skill.fish;
            Rank_To(fish.need_rank);
            player.ins.currency.mana.Add(30);
            player.ins.skill.Charge_skill(fish);
            Assert.Equal(10, (double)player.ins.currency.mana.num);
            Assert.Equal((float)fish.mult, player.ins.skill.Get_mult_now(fish));
            Assert.True(anim.ins.skill.particle_skill.isPlaying);
            Engine.Run((int)fish.time + 1);
            Assert.Equal(1f, player.ins.skill.Get_mult_now(fish));

            player.ins.currency.mana.Add(10);
            Scene.Command("player_skill.Use_Auto skill_fish");
            Engine.Frame();
            Assert.Equal(1f, player.ins.skill.Get_mult_now(fish));
            player.ins.mastery.dic["mastery_skill_auto"] = 1;
            Scene.Command("player_skill.Use_Auto skill_fish");
            Engine.Frame();
            Assert.Equal((float)fish.mult, player.ins.skill.Get_mult_now(fish));
        });
    }

    /// <summary>Job 25 gates: short of mana a potion tops it up; without one the charge is refused.</summary>
    [Fact]
    public void Missing_mana_comes_from_a_potion_or_the_charge_is_refused()
    {
        TestGame.Run(() =>
        {
            var haste = data.ins.skill.haste;
            Rank_To(haste.need_rank);
            double potions = player.ins.currency.potion.num;
            player.ins.skill.Charge_skill(haste);
            Assert.True(player.ins.skill.dic[haste].isOn);
            Assert.Equal(potions - 1, (double)player.ins.currency.potion.num);
            Assert.Equal(data.ins.setting.skill_potion_mana - (int)haste.need_mana, (double)player.ins.currency.mana.num);

            player.ins.currency.potion.Use(potions - 1);
            player.ins.currency.mana.Use(player.ins.currency.mana.num);
            double time = player.ins.skill.dic[haste].time_now;
            player.ins.skill.Charge_skill(haste);
            Assert.Equal(time, (double)player.ins.skill.dic[haste].time_now);
            Assert.Equal("Not enough potions.", ui.ins.alert.myText.text);
        });
    }

    /// <summary>Job 26: the mastery window's buy button spends mastery points on the next level.</summary>
    [Fact]
    public void Mastery_points_buy_the_next_mastery_level()
    {
        TestGame.Run(() =>
        {
            var auto = data.ins.mastery.dic["mastery_auto"];
            Rank_To(data.ins.currecny.mastery.rank);
            player.ins.currency.mastery.Add(3);
            var win = ui.ins.window.GetComponentInChildren<ui_win_mastery>(true);
            win.Open(auto);
            win.OnClick_Buy();
            Assert.Equal(1, (int)player.ins.mastery.dic["mastery_auto"]);
            Assert.Equal(3 - (int)auto.levels[0].price, (double)player.ins.currency.mastery.num);
            Assert.Equal("1 / 6", win.text_lv.text);
        });
    }

    /// <summary>Job 26 gates: short of points, or at the last level, nothing is bought.</summary>
    [Fact]
    public void No_mastery_level_without_points_or_past_the_last()
    {
        TestGame.Run(() =>
        {
            var auto = data.ins.mastery.dic["mastery_auto"];
            Rank_To(data.ins.currecny.mastery.rank);
            player.ins.mastery.Add(auto);
            Assert.Equal(0, (int)player.ins.mastery.dic["mastery_auto"]);
            Assert.Equal("Not enough mastery points.", ui.ins.alert.myText.text);

            player.ins.currency.mastery.Add(100);
            for (int i = 0; i < auto.lv_max; i++) player.ins.mastery.Add(auto);
            player.ins.mastery.Add(auto);
            Assert.Equal(auto.lv_max, (int)player.ins.mastery.dic["mastery_auto"]);
            Assert.Equal("Mastery is at max level.", ui.ins.alert.myText.text);
        });
    }

    /// <summary>Job 27: on the gem page a relic's level-up spends its item; 300 gems buy ten draws that level relics up and raise their stats.</summary>
    [Fact]
    public void An_item_and_gem_draws_level_relics_up()
    {
        TestGame.Run(() =>
        {
            var relic = player.ins.relic.Get_element("relic_000");
            player.ins.inven.Add(relic.element.needItem.element, null);
            Scene.Command("ui_global_tab.Open_Page 0");
            var cell = ui.ins.GetComponentInChildren<ui_bottom_page_gem_cell>();
            cell.OnClick_Upgrade();
            Assert.Equal(1, (int)relic.lv);
            Assert.Empty(player.ins.inven.item_list);
            Assert.Equal("<quad class=\"lv\"> 1", cell.text_lv.text);

            player.ins.currency.gem.Add(300);
            Scene.Command("ui_bottom_page_gem.OnClick_Random");
            Assert.Equal(0, (double)player.ins.currency.gem.num);
            Assert.True(player.ins.relic.list.Sum(r => (int)r.lv) > 1);
            Assert.True(player.ins.relic.list.Sum(r => r.Get_stat_now()) > relic.element.stat_mult);
            Scene.Command("ui_bottom_page_gem.OnClick_Random");
            Assert.Equal("Not enough currency.", ui.ins.alert.myText.text);
        });
    }

    /// <summary>Job 28: the dimension page opens from its tab once unlocked; a cell's upgrade button buys an enhancement level with dimension currency.</summary>
    [Fact]
    public void The_dimension_page_upgrades_an_enhancement()
    {
        TestGame.Run(() =>
        {
            // Its tab button opens the page only once the currency's rank is reached.
            Scene.Command("touch ui_bottom.button_dimension");
            Assert.Equal(-1, ui.ins.tab_bottom.page_opened);
            Rank_To(data.ins.currecny.dimension.rank);
            player.ins.currency.dimension.Add(10);
            Scene.Command("touch ui_bottom.button_dimension");
            var cell = ui.ins.GetComponentInChildren<ui_bottom_page_dimension_cell>();
            Assert.Equal("<quad class=\"locked\">", cell.text_lv.text);
            cell.OnClick_Upgrade();
            Assert.Equal(1, (int)player.ins.enhance.Get_element(cell.Data).lv);
            Assert.Equal(9, (double)player.ins.currency.dimension.num);
            Assert.Equal("<quad class=\"lv\"> 1", cell.text_lv.text);
            Assert.True(player.ins.enhance.Get_stat_now("enhance_pet") > 0);
        });
    }

    /// <summary>Job 28 gates: short of currency the upgrade is refused; at the rank's level cap the button locks and reads the rank that raises it.</summary>
    [Fact]
    public void An_enhancement_stops_without_currency_and_at_the_rank_cap()
    {
        TestGame.Run(() =>
        {
            Rank_To(data.ins.currecny.dimension.rank);
            Scene.Command("ui_global_tab.Open_Page 2");
            var cell = ui.ins.GetComponentInChildren<ui_bottom_page_dimension_cell>();
            cell.OnClick_Upgrade();
            Assert.Equal(0, (int)player.ins.enhance.Get_element(cell.Data).lv);
            Assert.Equal("Not enough currency.", ui.ins.alert.myText.text);

            player.ins.currency.dimension.Add(100);
            for (int i = 0; i < 10; i++) cell.OnClick_Upgrade();
            Assert.Equal(cell.Data.upgrade_manager.lv_max_now, (int)player.ins.enhance.Get_element(cell.Data).lv);
            Assert.False(cell.button_upgrade.interactable);
            Assert.EndsWith("Rank</green></size> 4", cell.text_upgrade.text);
            Rank_To(4);
            cell.OnClick_Upgrade();
            Assert.Equal(6, (int)player.ins.enhance.Get_element(cell.Data).lv);
        });
    }

    /// <summary>Job 29: at the dps monument, a confirmed upgrade spends gold, raises its level and the damage multiplier.</summary>
    [Fact]
    public void A_confirmed_monument_upgrade_raises_damage()
    {
        TestGame.Run(() =>
        {
            Rank_To(2);
            player.ins.currency.gold.Add(1000);
            Sail("place_monument_dps");
            var monument = map.ins.GetComponentInChildren<prefab_place_monument>();
            Assert.Equal("0", monument.text_lv.text);
            double dps = player.ins.status.dps_mult;
            monument.OnClick();
            Assert.Equal(1000, (double)player.ins.currency.gold.num);
            ui.ins.warning.Agree();
            Assert.Equal("1", monument.text_lv.text);
            Assert.Equal(950, (double)player.ins.currency.gold.num);
            Assert.True(monument.particle_upgrade.isPlaying);
            Assert.True(player.ins.status.dps_mult > dps);
        });
    }

    /// <summary>Job 29: each other monument's confirmed upgrade raises its own stat (crit rate, crit damage, exp, gold).</summary>
    [Fact]
    public void Each_monument_raises_its_own_stat()
    {
        TestGame.Run(() =>
        {
            Rank_To(2);
            player.ins.currency.gold.Add(1000);
            var s = player.ins.status;
            foreach (var (place, stat) in new (string, Func<float>)[] { ("critrate", () => s.crit_rate), ("critdmg", () => s.crit_mult), ("exp", () => s.exp_mult_monument), ("gold", () => s.gold_mult_monument) })
            {
                Sail("place_monument_" + place);
                float before = stat();
                Scene.Command("prefab_place_monument.OnClick");
                Scene.Command("ui_warning.Agree");
                Assert.True(stat() > before);
            }
        });
    }

    /// <summary>Job 29 gates: short of gold the upgrade is refused; at the rank's level cap it fails.</summary>
    [Fact]
    public void A_monument_stops_without_gold_and_at_the_rank_cap()
    {
        TestGame.Run(() =>
        {
            Rank_To(2);
            Sail("place_monument_dps");
            var monument = map.ins.GetComponentInChildren<prefab_place_monument>();
            monument.OnClick();
            ui.ins.warning.Agree();
            Assert.Equal("0", monument.text_lv.text);
            Assert.Equal("Not enough currency.", ui.ins.alert.myText.text);

            player.ins.currency.gold.Add(1e6);
            for (int i = 0; i < 10; i++) { monument.OnClick(); ui.ins.warning.Agree(); }
            Assert.Equal("10", monument.text_lv.text);
            monument.OnClick();
            Assert.Equal("Cannot upgrade further.", ui.ins.alert.myText.text);
        });
    }

    /// <summary>Job 30: on the amber page, a confirmed refund returns the legend place's last level in amber; its shortcut sails there.</summary>
    [Fact]
    public void The_amber_page_refunds_a_legend_level_and_sails_there()
    {
        TestGame.Run(() =>
        {
            Rank_To(3);
            player.ins.currency.amber.Add(100);
            var legend = player.ins.place.Get_dic("place_legend_000");
            legend.Upgrade();
            double amber = player.ins.currency.amber.num;
            Scene.Command("ui_global_tab.Open_Page 1");
            var cell = ui.ins.GetComponentsInChildren<ui_bottom_page_amber_cell>().Single();
            Assert.Equal("place_legend_000".get_language(), cell.text_name.text);
            Assert.Equal("1", cell.text_lv.text);
            Assert.True(cell.button_refund.gameObject.activeSelf);

            double refund = legend.Refund_need.num;
            Assert.True(refund > 0);
            cell.Click_Refund();
            ui.ins.warning.Agree();
            Assert.Equal("0", cell.text_lv.text);
            Assert.Equal(amber + refund, (double)player.ins.currency.amber.num);
            Assert.False(cell.button_refund.gameObject.activeSelf);

            cell.Click_ShortCut();
            Until(() => player.ins.ship.place_now == cell.place, 60);
        });
    }

    /// <summary>Job 31: once the first main quest is claimed, exp levels the pet up (its upgrade plays) and its damage bonus grows.</summary>
    [Fact]
    public void The_pet_levels_up_once_its_quest_is_done()
    {
        TestGame.Run(() =>
        {
            player.ins.pet.Add_Exp(5);
            Assert.Equal(1, (int)player.ins.pet.lv);
            Assert.Equal(0f, (float)player.ins.pet.exp);

            player.ins.quest.Add_Quest(data.ins.setting.pet_need_quest);
            player.ins.record.Add_num("record_fish_success", 3);
            Engine.Run(0.5f);
            ui.ins.popup.quest.Click_Finish();
            Assert.True(player.ins.pet.isActivated);
            double dps = player.ins.pet.dps_mult;
            player.ins.pet.Add_Exp(5);
            Assert.Equal(2, (int)player.ins.pet.lv);
            Assert.True(anim.ins.pet.myAnim.GetCurrentAnimatorStateInfo(0).IsName("upgrade"));
            Assert.True(player.ins.pet.dps_mult > dps);
            // At the level cap more exp than a level needs raises the pet no further.
            player.ins.pet.lv = player.ins.status.overLv_max_now();
            player.ins.pet.Add_Exp(1000);
            Assert.Equal(player.ins.status.overLv_max_now(), (int)player.ins.pet.lv);
        });
    }

    /// <summary>Job 32: a catch gives the character exp; enough exp raises the level, shows the level popup and raises the damage.</summary>
    [Fact]
    public void Exp_from_catches_raises_the_character_level()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Tap();
            Until(() => g.state_now == game.state.idle);
            Cast();
            Fight();
            float exp = player.ins.character.exp;
            Assert.True(exp > 0);

            double dps = player.ins.character.dps_total;
            player.ins.character.Add_Exp(player.ins.character.exp_need - exp);
            Engine.Run(0.5f);
            Assert.Equal(2, (int)player.ins.character.lv);
            Assert.True(ui.ins.popup.lv.gameObject.activeSelf);
            Assert.Equal("2", ui.ins.popup.lv.text_lv.text);
            Assert.True(player.ins.character.dps_total > dps);
        });
    }

    /// <summary>Job 32 cap: exp stops at the over-level cap, and past max_lv the penalty leaves no exp.</summary>
    [Fact]
    public void Character_levels_stop_at_the_over_level_cap()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Exp(1e30f);
            Assert.Equal(player.ins.status.overLv_max_now(), (int)player.ins.character.lv);
            Assert.Equal(0f, (float)player.ins.character.exp);
            player.ins.character.Add_Exp(1000);
            Assert.Equal(0f, (float)player.ins.character.exp);
        });
    }
}
