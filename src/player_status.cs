/*
 * Derives the player's gameplay multipliers on demand from other player systems and settings.
 * Nothing is cached, so every getter reflects the current state. Experience and gold each multiply
 * six factors: most are 1 plus a bonus, the monument factor is the stat sum taken directly, and
 * the buff factor is 1.5 or 1. The class also computes the over-level allowance and experience
 * penalty, sonar ranges, mana regeneration and rampage scaling.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_status
{

    /// <summary>
    /// BUFF_MULT serves both as the active-buff multiplier and as the base critical damage
    /// multiplier.
    /// </summary>
    public const float BUFF_MULT = 1.5f;

    public const float OVERLV_MAX_RATE = 0.02f;
    public const int OVERLV_MIN = 5;
    public const int OVERLV_MAX = 36;

    public const float MANA_REGEN_BASE = 0.01f;

    public const int RAMPAGE_MAXLV_BASE = 5;
    public const float RAMPAGE_STAT_MULT = 0.05f;

    //player prop

    //stat
    public double dps_mult
    {
        get
        {
            // The monument stat sum times the pet multiplier, computed in double.
            return player.ins.place.Get_dic("place_monument_dps").Get_Stat_Sum()* player.ins.pet.dps_mult;
        }
    }


    public float crit_rate
    {
        get
        {
            return player.ins.place.Get_dic("place_monument_critrate").Get_Stat_Sum();
        }
    }
    public float crit_mult
    {
        get
        {
            return BUFF_MULT + player.ins.place.Get_dic("place_monument_critdmg").Get_Stat_Sum();
        }
    }
    public float buff_mult_now
    {
        get
        {
            if (player.ins.www.Check_Buff()) return BUFF_MULT;
            return 1f;
        }
    }

    public float exp_mult
    {
        get
        {
            // Example: skin 1.2, farm 1.1, monument 1.0, relic 1.05, quest group 1.0 and an active
            // buff give 1.2 × 1.1 × 1.0 × 1.05 × 1.0 × 1.5 ≈ 2.079.
            return exp_mult_skin
                  *exp_mult_farm
                  *exp_mult_monument
                  *exp_mult_relic
                  *exp_mult_questgroup
                  *buff_mult_now;
        }
    }
    public float exp_mult_skin
    {
        get
        {
            return 1 + player.ins.skin.Get_Stat(data_skin.Type.hat).multSum;
        }
    }

    public float exp_mult_farm
    {
        get
        {
            return 1 + player.ins.farm.Get_status_sum(data_farm.Type.dock);
        }
    }
    public float exp_mult_monument
    {
        get
        {
            return player.ins.place.Get_dic("place_monument_exp").Get_Stat_Sum();
        }
    }
    public float exp_mult_relic
    {
        get
        {
            return 1 + player.ins.relic.Get_stat_now("relic_000");
        }
    }

    public float exp_mult_questgroup
    {
        get
        {
            float multi = player.ins.quest_group.Get_Buff_Stat_Sum();
            return 1f + multi;
        }
    }
    /// <summary>
    /// The highest level allowed past the cap, which is max_lv plus the clamped allowance.
    /// </summary>
    public int overLv_max_now()
    {
        return overLv_maxDiff_now() + (data.ins.setting.max_lv);
    }
    public int overLv_maxDiff_now()
    {
        // Takes 2% of max_lv, floored, then clamps it to 5..36. So max_lv 1000 gives 20, max_lv
        // 100 gives 2 raised to 5, and max_lv 3000 gives 60 cut to 36.
        int dif = (int)System.Math.Floor(OVERLV_MAX_RATE * (data.ins.setting.max_lv));
        dif = Mathf.Clamp(dif, OVERLV_MIN, OVERLV_MAX);
        return dif;
    }
    public float exp_overLv_penalty
    {
        get
        {
            var max = data.ins.setting.max_lv;
            // At or below max_lv no penalty applies; above it the factor falls linearly to 0. With
            // max_lv 1000 and an allowance of 20, level 1005 gives (20 - 5) / 20 = 0.75, and level
            // 1020 or higher gives 0.
            if ((int)player.ins.character.lv > max)
            {
                //배율별 가능한 한계 오버렙
                var dif = overLv_maxDiff_now();
                float penalty = (float)(dif - ((int)player.ins.character.lv - max)) / dif;
                if (penalty < 0f) penalty = 0f;
                return penalty;
            }
            return 1f;
        }

    }


    //gold
    public float gold_mult
    {
        get
        {
            return  gold_mult_skin
                  * gold_mult_farm * gold_mult_monument * gold_mult_relic * gold_mult_questgroup * buff_mult_now;
        }
    }
    public float gold_mult_skin
    {
        get
        {
            return 1f + player.ins.skin.Get_Stat(data_skin.Type.hair).multSum;
        }
    }
    public float gold_mult_farm
    {
        get
        {
            return 1 + player.ins.farm.Get_status_sum(data_farm.Type.main);
        }
    }
    public float gold_mult_monument
    {
        get
        {
            return player.ins.place.Get_dic("place_monument_gold").Get_Stat_Sum();
        }
    }
    public float gold_mult_relic
    {
        get
        {
            return 1 + player.ins.relic.Get_stat_now("relic_001");
        }
    }

    public float gold_mult_questgroup
    {
        get
        {
            float multi = player.ins.quest_group.Get_Buff_Stat_Sum();
            return 1f + multi;
        }
    }


    /// <summary>
    /// trace_mult and events_mult both read the haste skill multiplier.
    /// </summary>
    public float trace_mult
    {
        get
        {
            return player.ins.skill.Get_mult_now(data.ins.skill.haste);
        }
    }
    public float events_mult
    {
        get
        {
            return player.ins.skill.Get_mult_now(data.ins.skill.haste);
        }
    }

    public float sonar_distance
    {
        get
        {
            // Scales the base by 1 plus sonar_distance_mult per mastery_sonar level, then by the
            // speed skill multiplier. For example, base 10, mult 0.1, mastery 3 and skill 1 give
            // 10 × 1.3 = 13. sonar_reach applies the same two factors to sonar_reach_base.
            return data.ins.setting.sonar_distance_base
                       * (1 + data.ins.setting.sonar_distance_mult * (int)player.ins.mastery.dic["mastery_sonar"])
                        * player.ins.skill.Get_mult_now(data.ins.skill.speed);
        }
    }
    public bool sonar_enabled
    {
        get
        {
            return player.ins.character.base_rank >= data.ins.setting.sonar_rank;
        }
    }
    public float sonar_reach
    {
        get
        {
            return data.ins.setting.sonar_reach_base
                     * (1 + data.ins.setting.sonar_distance_mult * (int)player.ins.mastery.dic["mastery_sonar"])
                      * player.ins.skill.Get_mult_now(data.ins.skill.speed);
        }
    }

    public float mana_regen
    {
        get
        {
            // With no relic_004 bonus this is 0.01, and a 0.5 bonus makes it 0.015.
            return MANA_REGEN_BASE * mana_regen_mult;
        }
    }
    public float mana_regen_mult
    {
        get
        {
            return 1 + player.ins.relic.Get_stat_now("relic_004");
        }
    }

    public int rampage_maxLv
    {
        get
        {
            // Five levels plus the mastery_rampage_max value.
            return RAMPAGE_MAXLV_BASE + (int)player.ins.mastery.dic["mastery_rampage_max"];
        }
    }
    public float rampage_mult_now
    {
        get
        {
            // Example: a relic_002 bonus of 0.2 gives 0.05 × 1.2 = 0.06 per level, so rampage
            // level 3 gives 1 + 0.18 = 1.18.
            return 1 + (rampage_mult_perLv * (int)game.ins.character.rampage_lv);
        }
    }
    public float rampage_mult_perLv
    {
        get
        {
            return     RAMPAGE_STAT_MULT
                       * (1+player.ins.relic.Get_stat_now("relic_002"));
        }
    }
    public float balloon_mult
    {
        get
        {
            return 1 + player.ins.skin.Get_Stat(data_skin.Type.inven).multSum;
        }
    }
}
