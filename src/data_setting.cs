using System;
using UnityEngine;

/// <summary>
/// Global balance table (Resources/SO/setting/setting): fishing times, fish level range per rank,
/// life, damage, exp and gold curves, unlock ranks, sonar, portal and turret numbers.
/// </summary>
[Serializable]
public class data_setting : ScriptableObject
{
    public float time_wait_min;
    public float time_wait_max;
    public float time_found;
    public float time_done;

    /// <summary>
    /// Fish levels per rank: rank r spans (r - 1) * lv_per_rank + 1 to r * lv_per_rank, so rank 1
    /// (the start) gives levels 1 to lv_per_rank.
    /// </summary>
    public int lv_per_rank;
    public int max_lv;

    public double fish_life_base;
    public double fish_life_growth;
    public double dps_base;
    public double dps_growth;
    public float exp_base;
    public float exp_growth;
    public double gold_base;
    public double gold_growth;

    public int amber_need_rank;
    public int rampage_need_rank;
    public int sonar_rank;
    public float sonar_distance_base;
    public float sonar_distance_mult;
    public float sonar_reach_base;
    public float portal_need_mana_rate;
    public float place_special_002_rate;
    public double skill_potion_mana;
    public float skill_potion_correction;
    public float pet_dps_mult;
    public data_quest_element pet_need_quest;

    /// <summary>
    /// One entry per turret slot, in slot order.
    /// </summary>
    public data_setting_turret[] turret;

    public int Get_lvMin(int rank)
    {
        return (rank - 1) * lv_per_rank + 1;
    }

    public int Get_lvMax(int rank)
    {
        return rank * lv_per_rank;
    }

    /// <summary>
    /// Life per second of fight time of a fish at this level; game_fish multiplies it by the
    /// fish's time.
    /// </summary>
    public double Get_fish_life_base(int lv)
    {
        return fish_life_base * Math.Pow(fish_life_growth, lv - 1);
    }

    public double Get_dps_base(int lv)
    {
        return dps_base * Math.Pow(dps_growth, lv - 1);
    }

    public double Get_gold(int lv)
    {
        return gold_base * Math.Pow(gold_growth, lv - 1);
    }

    /// <summary>
    /// A fish below the owner's level gives exp in proportion, e.g. a level 5 fish for a level 10
    /// owner gives half.
    /// </summary>
    public float Get_exp(int fishLv, int ownerLv)
    {
        float exp = exp_base * Mathf.Pow(exp_growth, fishLv);
        if (ownerLv > fishLv && ownerLv > 0)
            exp *= Mathf.Max(fishLv, 1) / (float)ownerLv;
        return exp;
    }
}
