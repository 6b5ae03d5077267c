/*
 * Rolls the fish for each cast and applies the result when the cast ends. Set_Fish picks either a
 * hidden catch within sonar reach or a normal, rare, boss or legend fish from the ship's current
 * place. It then stores the fish's level, fight time, life and auto flag in the properties.
 * Finish_Fish reads those properties to pay rewards, advance rank, place charge, quests and
 * records, and update the tip counters, then calls Reset_Fish and refreshes the UI. Set_Fish must
 * therefore run before Finish_Fish for each catch, and Refresher.Initiate also clears the catch.
 */
using System.Linq;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class game_fish : MonoBehaviour
{
    /// <summary>
    /// True only when the boss roll at a place of the player's own rank succeeded; Finish_Fish then
    /// raises the character rank as well as spending the place charge.
    /// </summary>
    public ObscuredBool rank_add { get; private set; }
    /// <summary>
    /// Level of the current fish: the best record for hidden catches, 1 for legend and infinite,
    /// otherwise rolled from the charge as traced in Set_Fish.
    /// </summary>
    public ObscuredInt lv { get; private set; }
    public data_fish_element fish { get; private set; }
    /// <summary>
    /// Copied from the chosen fish's data and used as a factor of life; stays 0 for hidden catches.
    /// </summary>
    public ObscuredFloat time { get; private set; }
    /// <summary>
    /// Base life for the level times the dimension multiplier times time, raised to 1 if not
    /// positive on the normal path; left at 0 for hidden, legend and infinite fish.
    /// </summary>
    public ObscuredDouble life { get; private set; }
    /// <summary>
    /// Place the fish was rolled at; null for hidden catches. Finish_Fish looks up its charge entry
    /// after boss and rare successes.
    /// </summary>
    public data_place_element now_place { get; private set; }
    /// <summary>
    /// Hidden element chosen by the sonar; Finish_Fish spends it on a hidden success.
    /// </summary>
    public data_hidden_element now_hidden { get; private set; }
    /// <summary>
    /// Result of Auto_Success for the rolled fish; set to false for hidden, legend and infinite
    /// fish.
    /// </summary>
    public ObscuredBool canAuto { get; private set; }

    public const float TIME_LEGEND_BONUS_MAX = 60;
    /// <summary>
    /// Set to the 60-second maximum after a legend catch; Update subtracts frame time while it is
    /// positive, so it can end slightly below zero.
    /// </summary>
    public ObscuredFloat time_legend_bonus;

    private void Awake()
    {
        // Clears the catch whenever Refresher.Initiate fires, so no earlier fish carries over.
        Refresher.Initiate.AddListener(Refresh_Init);
    }

    private void Refresh_Init()
    {
        Reset_Fish();
    }

    private void Update()
    {
        if (time_legend_bonus > 0)
        {
            time_legend_bonus -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Rolls the catch for one cast; charge is used as a Lerp factor, which Mathf.Lerp clamps to
    /// 0..1. Clearing fish first lets the null check below tell whether the sonar path already
    /// chose a catch.
    /// </summary>
    public void Set_Fish(float charge)
    {
        fish = null;
        if (game.ins.sonar.isActive)
        {
            // With the sonar active, the first hidden element in reach takes priority over any
            // place fish; it gets the best-record level, and its time and life stay 0.
            var hidden = player.ins.hidden.Get_elements_inReach();
            if (hidden.Count > 0)
            {
                now_hidden = hidden.First();
                fish = now_hidden.fish;

                rank_add = false;
                lv = player.ins.fish.bestRecord;
                time = 0;
                life = 0;
                now_place = null;
                canAuto = false;
            }
        }
        if (fish == null)
        {
            // Type starts as normal, and only the branches below can change it.
            now_place = player.ins.ship.place_now;
            var type = data_fish.Type.nor;
            rank_add = false;

            if (now_place == null)
            {
                type = data_fish.Type.nor;
                rank_add = false;
            }
            else
            {
                if (now_place.type == data_place.Type.field)
                {
                    data_place_element_field now_placef = now_place as data_place_element_field;
                    // At a place of the player's own rank, values 0..79 out of 0..99 give a boss
                    // 80% of the time and mark the catch as rank-raising.
                    if (now_place.rank == player.ins.character.rank)
                    {
                        int rand = Random.Range(0, 100);
                        if (rand < 80)
                        {
                            type = data_fish.Type.boss;
                            rank_add = true;
                        }
                    }
                    else
                    {
                        // At other ranks, a rare or boss needs the place charge to be ready. An
                        // open task for this place's boss or rare forces that type first, and a
                        // boss_once place always gives rare.
                        if (player.ins.place.Get_dic(now_place).charge_isReady)
                        {
                            bool boolG = false;
                            // A task counts only when Has_Task returns true and its out flag is
                            // false.
                            if (player.ins.quest.Has_Task(now_placef.fish_boss.name, out boolG) && !boolG)
                            {
                                type = data_fish.Type.boss;
                            }
                            else if (player.ins.quest.Has_Task(now_placef.fish_rare.name, out boolG) && !boolG)
                            {
                                type = data_fish.Type.rare;
                            }
                            else if (now_placef.boss_once)
                            {
                                type = data_fish.Type.rare;
                            }
                            else
                            {
                                // The body skin stat widens both chances. Example: multSum 0.5
                                // gives add 1.5, so num up to 45 out of 100 qualifies; the place's
                                // stored rand must then be at least 85 for a boss, otherwise the
                                // fish is rare.
                                float add = 1 + player.ins.skin.Get_Stat(data_skin.Type.body).multSum;

                                float num = Random.Range(0.0f, 100.0f);
                                MyDebug.Log(string.Format("num:{0} / place:{1}", num, player.ins.place.Get_dic(now_place).rand));
                                if (num <= 30f * add)
                                {
                                    if (player.ins.place.Get_dic(now_place).rand >= 100f - 10f * add)
                                    {
                                        type = data_fish.Type.boss;
                                    }
                                    else
                                    {
                                        type = data_fish.Type.rare;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a ready charge, a place with another available boss takes
                            // that boss's own type.
                            if (now_placef.multiple_boss && now_placef.another_avaliable_boss != null)
                            {
                                type = now_placef.another_avaliable_boss.type;
                            }
                        }
                    }
                }
                else if (now_place.type == data_place.Type.legend)
                {
                    // A legend fish appears only when the current place is the player's legend
                    // place.
                    if (player.ins.place.place_legend == now_place)
                    {
                        type = data_fish.Type.legend;
                    }
                }
            }

            // The base level interpolates the rank's level range by charge. Example: min 10, max
            // 30 and charge 0.25 give 15. lvmin2 is the floor used further down.
            lv = Mathf.RoundToInt(Mathf.Lerp(data.ins.setting.Get_lvMin((int)player.ins.character.rank), data.ins.setting.Get_lvMax((int)player.ins.character.rank), charge));
            int lvmin2 = data.ins.setting.Get_lvMin((int)player.ins.character.rank);
            switch (type)
            {
                case data_fish.Type.nor:
                    // Normal pool: normal fish whose minimum rank the player has reached and that
                    // reside in the right dimension. Int Random.Range excludes Count, so the index
                    // is in range only if the pool is not empty.
                    var normal_list = data.ins.fish.list.Where(normals => normals.rank_min <= player.ins.character.rank && normals.type == data_fish.Type.nor && normals.resides_in_right_dimension).ToList();
                    fish = normal_list[Random.Range(0, normal_list.Count)];
                    break;
                case data_fish.Type.rare:
                    var place = now_place as data_place_element_field;
                    fish = place.fish_rare;
                    // Rare and boss fish get a floor of at least the top level of the place's
                    // rank.
                    lvmin2 = Mathf.Max(data.ins.setting.Get_lvMax((int)place.rank), lvmin2);
                    break;
                case data_fish.Type.boss:
                    var place2 = now_place as data_place_element_field;
                    if (place2.multiple_boss && place2.another_avaliable_boss != null)
                    {
                        fish = place2.another_avaliable_boss;
                    }
                    else
                    {
                        fish = place2.fish_boss;
                    }

                    lvmin2 = Mathf.Max(data.ins.setting.Get_lvMax((int)now_place.rank), lvmin2);
                    break;
                case data_fish.Type.legend:
                    // The legend upgrade flag chooses between the two fixed legend entries by key.
                    if (player.ins.place.place_legend_upgrade)
                    {
                        fish = data.ins.fish.dic["fish_legend_essence"];
                    }
                    else
                    {
                        fish = data.ins.fish.dic["fish_legend_mermaid"];
                    }
                    break;
                // Infinite picks its boss the same way as the boss case but leaves the level floor
                // unchanged.
                case data_fish.Type.infinite:
                    var place3 = now_place as data_place_element_field;
                    if (place3.multiple_boss && place3.another_avaliable_boss != null)
                    {
                        fish = place3.another_avaliable_boss;
                    }
                    else
                    {
                        fish = place3.fish_boss;
                    }

                    break;
                default:
                    break;
            }

            // Fight time comes from the chosen fish on every non-hidden path.
            time = fish.time;
            {
                // Legend and infinite fish skip the rolled level: lv is 1, life is 0, and auto is
                // off.
                if (type == data_fish.Type.legend || type == data_fish.Type.infinite)
                {
                    lv = 1;
                    life = 0;
                    canAuto = false;
                }
                else
                {
                    // Clamping first keeps lv - lvmin2 non-negative, so the result lies between
                    // lvmin2 and lv.
                    if (lv < lvmin2) { lv = lvmin2; }
                    // The rod skin stat skews the random draw toward the upper level. Example:
                    // lvmin2 10, lv 20 and draw 0.5 give a factor of 0.5 and a level of 15 when
                    // multSum is 0. When multSum is 1 the factor is 1 - 0.25 = 0.75, giving 17.5,
                    // which Mathf.Round takes to 18.
                    lv = (int)Mathf.Round(lvmin2 + (lv - lvmin2) * (1 - Mathf.Pow(1 - Random.Range(0, 1f), 1f + player.ins.skin.Get_Stat(data_skin.Type.rod).multSum)));
                    if (lv < 1){ lv = 1; }

                    life = data.ins.setting.Get_fish_life_base((int)lv) * player.ins.dimension.get_fish_hp_mult((int)lv) * time;
                    if (life <= 0) { life = 1; }

                    // Auto_Success receives only the fish and its level; the type discount after
                    // it changes life alone, by 8% for normal and 4% for rare.
                    canAuto = player.ins.fish.Auto_Success(fish, lv);

                    switch (fish.type)
                    {
                        case data_fish.Type.nor:
                            life *= 0.92f;
                            break;
                        case data_fish.Type.rare:
                            life *= 0.96f;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        // Passes the chosen fish to the animation once all properties are set.
        anim.ins.fish.Set_Fish(fish);
    }

    /// <summary>
    /// Applies the result of the current cast and then clears it; with no fish set it returns
    /// before any reward, counter or reset. It branches on the fish's type: hidden, legend,
    /// infinite, and all other types.
    /// </summary>
    public void Finish_Fish(bool success)
    {
        if(fish == null)
        {
            return;
        }

        if (fish.type == data_fish.Type.hidden)
        {
            if (success)
            {
                player.ins.hidden.Use_element(now_hidden);
                // The rampage multiplier is read before Add_rampage, so the rewards below use the
                // value held before that call.
                var mult = player.ins.status.rampage_mult_now;

                game.ins.character.Add_rampage();

                //  exp
                player.ins.character.Add_Exp(data.ins.setting.Get_exp(lv, player.ins.character.lv) * player.ins.status.exp_mult
                    * mult);
                player.ins.pet.Add_Exp(data.ins.setting.Get_exp(lv, player.ins.pet.lv) * player.ins.status.exp_mult
                    * mult);

                //  gold
                var gold = data.ins.setting.Get_gold(lv) * player.ins.status.gold_mult * mult;

                player.ins.currency.gold.Add(gold, anim.ins.fish.prefab.pos_rod.position);

                //  essence
                if(player.ins.currency.essence.num < player.ins.currency.essence.element.max)
                {
                    // Essence and trace are each granted as 1 times trace_mult, and only while
                    // below their caps; trace also requires the amber rank.
                    double essence = 1 * player.ins.status.trace_mult;
                    player.ins.currency.essence.Add(essence, anim.ins.fish.prefab.pos_rod.position);
                }

                //  trace
                if (player.ins.character.base_rank >= data.ins.setting.amber_need_rank && player.ins.currency.trace.num < player.ins.currency.trace.element.max)
                {
                    double trace = 1 * player.ins.status.trace_mult;
                    player.ins.currency.trace.Add(trace, anim.ins.fish.prefab.pos_rod.position);

                    // Holding any trace adds the legend sub-quest, and reaching the trace cap
                    // plays a vibration and a bell.
                    if (player.ins.currency.trace.num > 0)
                    {
                        player.ins.quest.Add_Quest(data.ins.quest.Get_Quest_Element("quest_sub_legend_000"));
                    }

                    if (player.ins.currency.trace.num >= player.ins.currency.trace.element.max)
                    {
                        addon.ins.setting.Vibrate_Play();
                        sound.ins.Play_Sfx("sfx_fx_bell");
                    }
                }

                //  skin
                var skin_events = addon.ins.www.events_skin;
                if (skin_events != null)
                {
                    var cur = skin_events.currency;
                    if (cur != null)
                    {
                        // Int Random.Range(1, 3) gives 1 or 2 of the event currency.
                        player.ins.currency.Get_dic(cur.name).Add(Random.Range(1, 3), anim.ins.fish.prefab.pos_rod.position);
                    }
                }

                //  Quest
                if (player.ins.character.rank > 1)
                {
                    // Event quests are offered only above rank 1.
                    var quest_events = addon.ins.www.events_quest;
                    if (quest_events != null)
                    {
                        player.ins.quest.Add_Quest(quest_events);
                    }
                }

                player.ins.record.Add_num("record_fish_hidden_success", 1);

                if (fish.reward_item != null)
                {
                    player.ins.inven.Add(fish.reward_item, anim.ins.fish.prefab.pos_rod.position);
                }

                player.ins.quest.Add_Quest(data.ins.quest.Get_Quest_Element("quest_sub_farm_000"));
            }
            else
            {
                ui.ins.alert.alert("alert_hidden_noauto", true);
            }
        }
        else if (fish.type == data_fish.Type.legend)
        {
            if (success)
            {
                // A legend catch spends the whole trace balance.
                player.ins.currency.trace.Use(player.ins.currency.trace.num);

                game.ins.character.Add_rampage();

                // Legend rewards use ten times the usual exp and gold for the legend level, in
                // place of the rampage multiplier.
                float add = 10;

                //  exp
                player.ins.character.Add_Exp(data.ins.setting.Get_exp(game.ins.fish_legend.lv_now, player.ins.character.lv) * player.ins.status.exp_mult * add);
                player.ins.pet.Add_Exp(data.ins.setting.Get_exp(game.ins.fish_legend.lv_now, player.ins.pet.lv) * player.ins.status.exp_mult * add);

                //  gold
                double gold = data.ins.setting.Get_gold(game.ins.fish_legend.lv_now) * player.ins.status.gold_mult * add;

                player.ins.currency.gold.Add(gold, anim.ins.fish.prefab.pos_rod.position);

                //  amber
                double amber = game.ins.fish_legend.amber_num;
                // Amber comes from the legend encounter's amber_num and is announced before it is
                // added.
                ui.ins.alert.alert("alert_currency_get", true, data.ins.currecny.amber.toStringFormat(amber));
                player.ins.currency.amber.Add(amber, anim.ins.fish.prefab.pos_rod.position);

                //  skin
                var skin_events = addon.ins.www.events_skin;
                if (skin_events != null)
                {
                    var cur = skin_events.currency;
                    if (cur != null)
                    {
                        player.ins.currency.Get_dic(cur.name).Add(Random.Range(1, 3), anim.ins.fish.prefab.pos_rod.position);
                    }
                }

                //  Quest
                if (player.ins.character.rank > 1)
                {
                    var quest_events = addon.ins.www.events_quest;
                    if (quest_events != null)
                    {
                        player.ins.quest.Add_Quest(quest_events);
                    }
                }

                player.ins.record.Add_num("record_fish_legend_success", 1);

                // Starts the bonus timer that Update counts down.
                time_legend_bonus = TIME_LEGEND_BONUS_MAX;

                ui.ins.popup.Add_legend(amber, anim.ins.fish.prefab.pos_rod.position);

                // With autosave on, every legend success is followed by a cloud save.
                if (addon.ins.setting.autosave)
                {
                    addon.ins.ralvaren.Cloud_Save_Auto();
                }
            }
            else
            {
                ui.ins.alert.alert("alert_legend_noauto", true);
            }
        }
        else if (fish.type == data_fish.Type.infinite)
        {
            if (success)
            {
                var inf = fish as data_fish_infinite_element;

                game.ins.character.Add_rampage();

                //  Quest
                if (player.ins.character.rank > 1)
                {
                    var quest_events = addon.ins.www.events_quest;
                    if (quest_events != null)
                    {
                        player.ins.quest.Add_Quest(quest_events);
                    }
                }

                // The popup reads the stored best record before Add_fish records the new level.
                ui.ins.popup.Add_infinite(player.ins.fish.get_fish_bestrecord(fish.name), game.ins.fish_infinite.lv_now);

                inf.check_reward();
                player.ins.fish.Add_fish(inf, game.ins.fish_infinite.lv_now, false);
            }
            else
            {
                ui.ins.alert.alert("alert_infinite_noauto", true);
            }
        }
        else
        {
            if (success)
            {
                // A rank-raising boss adds a rank, grants dimension currency outside the base
                // dimension, and calls Use_charge(true). Other bosses and rares call Use_charge().
                // Each case rerolls the place's 0..100 rand that Set_Fish compares for the boss
                // chance.
                if (fish.type == data_fish.Type.boss)
                {
                    if (rank_add)
                    {
                        player.ins.character.Add_Rank();

                        if(!player.ins.dimension.is_base_dimension(false))
                        {
                            player.ins.currency.dimension.Add(1 * player.ins.dimension.get_dimension_currency_mult(lv), anim.ins.fish.prefab.pos_rod.position);
                        }

                        player.ins.place.Get_dic(now_place).Use_charge(true);

                        player.ins.place.Get_dic(now_place).Set_Rand_int(0, 100);
                    }
                    else
                    {
                        player.ins.place.Get_dic(now_place).Use_charge();

                        player.ins.place.Get_dic(now_place).Set_Rand_int(0, 100);
                    }
                }
                else if (fish.type == data_fish.Type.rare)
                {
                    player.ins.place.Get_dic(now_place).Use_charge();

                    player.ins.place.Get_dic(now_place).Set_Rand_int(0, 100);
                }

                if (addon.ins.setting.tip == 1)
                {
                    if (!game.ins.auto)
                    {
                        ui.ins.alert.alert("alert_tip_fish_success", 7, false);
                    }
                    else
                    {
                        ui.ins.alert.alert("alert_tip_fish_success_auto", 4, false);
                    }
                }

                var rampage_mult = player.ins.status.rampage_mult_now;

                // Rampage grows on every manual catch, and on auto catches only at auto mastery 3
                // or more; rewards still use the multiplier read just above.
                if (!game.ins.auto || (game.ins.auto && player.ins.mastery.dic["mastery_auto"] >= 3))
                {
                    game.ins.character.Add_rampage();
                }

                //  exp
                player.ins.character.Add_Exp(data.ins.setting.Get_exp(lv, player.ins.character.lv) * player.ins.status.exp_mult * rampage_mult);
                player.ins.pet.Add_Exp(data.ins.setting.Get_exp(lv, player.ins.pet.lv) * player.ins.status.exp_mult * rampage_mult);

                //  gold
                double gold = data.ins.setting.Get_gold(lv) * player.ins.status.gold_mult * rampage_mult;

                player.ins.currency.gold.Add(gold, anim.ins.fish.prefab.pos_rod.position);

                if (fish.reward_item != null)
                {
                    player.ins.inven.Add(fish.reward_item, anim.ins.fish.prefab.pos_rod.position);
                }

                //  trace
                if (player.ins.character.base_rank >= data.ins.setting.amber_need_rank && player.ins.currency.trace.num < player.ins.currency.trace.element.max)
                {
                    // Trace gain is 0, 1 or 2 times trace_mult, so some catches add nothing.
                    double trace = (double)Random.Range(0, 3) * player.ins.status.trace_mult;
                    player.ins.currency.trace.Add(trace, anim.ins.fish.prefab.pos_rod.position);

                    if (player.ins.currency.trace.num > 0)
                    {
                        player.ins.quest.Add_Quest(data.ins.quest.Get_Quest_Element("quest_sub_legend_000"));
                    }

                    if (player.ins.currency.trace.num >= player.ins.currency.trace.element.max)
                    {
                        addon.ins.setting.Vibrate_Play();
                        sound.ins.Play_Sfx("sfx_fx_bell");
                    }
                }

                //  essence
                if (Random.Range(0, 3) == 0)
                {
                    if (player.ins.currency.essence.num < player.ins.currency.essence.element.max)
                    {
                        double essence = 1 * player.ins.status.trace_mult;
                        player.ins.currency.essence.Add(essence, anim.ins.fish.prefab.pos_rod.position);
                    }
                }

                //  skin
                var skin_events = addon.ins.www.events_skin;
                if (skin_events != null)
                {
                    var cur = skin_events.currency;
                    if (cur != null)
                    {
                        player.ins.currency.Get_dic(cur.name).Add(Random.Range(1, 3), anim.ins.fish.prefab.pos_rod.position);
                    }
                }

                //  Quest
                if (player.ins.character.rank > 1)
                {
                    var quest_events = addon.ins.www.events_quest;
                    if (quest_events != null)
                    {
                        player.ins.quest.Add_Quest(quest_events);
                    }
                }

                // The level is cast to int for the fish record.
                player.ins.fish.Add_fish(fish, (int)lv, true);

                player.ins.quest.Add_Quest(data.ins.quest.Get_Quest_Element("quest_main_000"));

                player.ins.quest_group.tryInitialize();

                // One success in twenty (0 out of 0..19) adds an encounter quest.
                if (Random.Range(0, 20) < 1)
                {
                    player.ins.quest.Add_Encount_Quest();
                }

                // The success record is checked before it is incremented below, so this fires only
                // while no manual success is counted and the ship is at its start position.
                if (player.ins.record.Get_Dic("record_fish_success").isZero)
                {
                    if (player.ins.ship.isStartPos)
                    {
                        ui.ins.popup.Add_tutorial("tutorial_move");
                        addon.ins.social.Achievement_progress("ACHIEVEMENT_MOVE_ID", "IOS", 100);
                    }
                }

                if (!game.ins.auto)
                {
                    player.ins.record.Add_num("record_fish_success", 1);
                }
                else
                {
                    player.ins.record.Add_num("record_fish_success_auto", 1);
                }

                // Per-type key; a boss, for example, adds to record_fish_boss_success.
                player.ins.record.Add_num("record_fish_" + fish.type.ToString() + "_success", 1);

                if (!string.IsNullOrEmpty(fish.gpgs_acheivement))
                {
                    addon.ins.social.Achievement_progress(fish.gpgs_acheivement, fish.gc_acheivement, 100);
                }

                addon.ins.review.Show();

                player.ins.cutscene.Show(fish.cutscene);
            }
            else
            {
                // Only manual failures are counted.
                if (!game.ins.auto)
                {
                    player.ins.record.Add_num("record_fish_fail", 1);
                }

                if (addon.ins.setting.tip == 1)
                {
                    if (!game.ins.auto)
                    {
                        // Manual tips check boss failures first, then fish above the character
                        // level, and fall back to the tap tip.
                        if (fish.type == data_fish.Type.boss)
                        {
                            ui.ins.alert.alert("alert_tip_fish_fail_boss", 7, false);
                        }
                        else if (lv > player.ins.character.lv)
                        {
                            ui.ins.alert.alert("alert_tip_fish_fail_lv", 7, false);
                        }
                        else
                        {
                            ui.ins.alert.alert("alert_tip_fish_fail_tap", 7, false);
                        }
                    }
                    else
                    {
                        // Auto failures point to mastery when it is below the level each type
                        // needs (1 for normal, 4 for rare, 5 for boss), and otherwise to the fish
                        // level.
                        if ((fish.type == data_fish.Type.nor && player.ins.mastery.dic["mastery_auto"] < 1)
                            || (fish.type == data_fish.Type.rare && player.ins.mastery.dic["mastery_auto"] < 4)
                            || (fish.type == data_fish.Type.boss && player.ins.mastery.dic["mastery_auto"] < 5)
                            )
                        {
                            ui.ins.alert.alert("alert_tip_fish_fail_auto_rare", 7, false);
                        }
                        else
                        {
                            ui.ins.alert.alert("alert_tip_fish_fail_auto_lv", 7, false);
                        }
                    }
                }
            }
        }

        //  tip
        if (addon.ins.setting.tip == 1)
        {
            // Each helper counter tracks a streak: it rises on every qualifying catch and drops to
            // 0 on the first one that does not qualify. Low charge means below 0.08 while the fish
            // is under the character level.
            if (game.ins.charge_now < 0.08f && lv < player.ins.character.lv)
            {
                game.ins.helper.stat_charge_low++;
            }
            else
            {
                game.ins.helper.stat_charge_low = 0;
            }
            if (!success && game.ins.auto)
            {
                game.ins.helper.stat_autoFail++;
            }
            else
            {
                game.ins.helper.stat_autoFail = 0;
            }
            if (!success && !game.ins.auto)
            {
                game.ins.helper.stat_hard++;
            }
            else
            {
                game.ins.helper.stat_hard = 0;
            }
            if (!player.ins.ship.isUseful)
            {
                game.ins.helper.stat_needMove++;
            }
            else
            {
                game.ins.helper.stat_needMove = 0;
            }
        }

        // Every outcome that gets past the null check is counted here, then the catch is cleared
        // and the UI refreshed so it reads the cleared state.
        addon.ins.gc.fish_num++;

        Reset_Fish();
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Zeroes the catch properties; now_hidden, canAuto and the legend timer keep their values
    /// until they are next set.
    /// </summary>
    void Reset_Fish()
    {
        rank_add = false;
        lv = 0;
        fish = null;
        time = 0;
        life = 0;
        now_place = null;
    }
}
