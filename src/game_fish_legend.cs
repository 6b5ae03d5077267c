/*
 * Recomputes, on every frame of a fight, how much amber the legendary fish is currently worth,
 * based on how much life the fish has left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class game_fish_legend : MonoBehaviour
{
    public const double LV_MULT = 1.0007;
    public int rate_now;
    public double life_target_rate_before;
    public double life_target_rate;
    public int lv_now;
    public double life_target_lv;
    public double amber_num;
    IEnumerator cor;

    public void Play()
    {
        if (cor != null)
        {
            StopCoroutine(cor);
            cor = null;
        }
        cor = IE_Play();
        StartCoroutine(cor);
    }

    IEnumerator IE_Play()
    {
        // Play restarts the coroutine, so these counters start from zero on each call.
        rate_now = 0;
        life_target_rate = 1;
        lv_now = 0;
        life_target_lv = 1;

        while (game.ins.state_now == game.state.fight)
        {
            // rate_now rises until its threshold reaches life_left, where the threshold is the
            // base life for rate_now times 10 scaled by the fish's time. The previous threshold is
            // kept in life_target_rate_before, and within one run the counters only go up.
            while (life_target_rate < game.ins.life_left)
            {
                rate_now++;
                life_target_rate_before = life_target_rate;
                life_target_rate = data.ins.setting.Get_fish_life_base(rate_now * 10) * game.ins.fish.fish.time;
            }

            while (life_target_lv < game.ins.life_left)
            {
                lv_now++;
                life_target_lv = data.ins.setting.Get_fish_life_base(lv_now) * game.ins.fish.fish.time;
            }

            // Example: rate_now 2, lv_now 0, place stat sum 0.5, no legend upgrade and highest
            // cleared dimension 0 give 2 × 1 × 1.5 × 1 × 1 = 3.
            amber_num = rate_now * Math.Pow(LV_MULT, lv_now) * (1 + player.ins.place.Get_dic(game.ins.fish.now_place).Get_Stat_Sum()) * (player.ins.place.place_legend_upgrade ? 3 : 1);
            var multi = player.ins.dimension.highest_cleared_dimension + 1;
            amber_num *= multi;

            yield return null;
        }

        cor = null;
    }
}
