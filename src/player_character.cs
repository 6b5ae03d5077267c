using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Level, exp and rank, kept apart for the base and the parallel dimension like player_pet
/// (Fake_Base counts as base); the rod is bought with gold and multiplies the damage.
/// </summary>
public class player_character : MonoBehaviour
{
    public const int ROD_LV_MAX = 100;
    public const int ROD_COST_BASE = 100;
    public const float ROD_COST_MULT = 1.5f;
    public const float ROD_DPS_MULT = 0.1f;
    /// <summary>
    /// A level takes as much exp as this many catches at the character's own level.
    /// </summary>
    public const int EXP_NEED_FISH = 10;

    /// <summary>
    /// Rank loggers; addon_unity_analytics is reached only through this scene reference.
    /// </summary>
    public addon_unity_analytics analytics;

    ObscuredInt lv_base;
    ObscuredInt lv_parallel;
    ObscuredFloat exp_base;
    ObscuredFloat exp_parallel;
    ObscuredInt rank_base;
    ObscuredInt rank_parallel;
    ObscuredInt rod_lv;

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        var json = player.ins.json["character"];
        // Missing keys start at level 1, rank 1, no exp and the first rod level.
        lv_base = json["base"]["lv"] != null ? json["base"]["lv"].AsInt : 1;
        exp_base = json["base"]["exp"].AsFloat;
        rank_base = json["base"]["rank"] != null ? json["base"]["rank"].AsInt : 1;
        lv_parallel = json["parallel"]["lv"] != null ? json["parallel"]["lv"].AsInt : 1;
        exp_parallel = json["parallel"]["exp"].AsFloat;
        rank_parallel = json["parallel"]["rank"] != null ? json["parallel"]["rank"].AsInt : 1;
        rod_lv = json["rod"].AsInt;
    }

    public void Save()
    {
        player.ins.json["character"]["base"]["lv"].AsInt = lv_base;
        player.ins.json["character"]["base"]["exp"].AsFloat = exp_base;
        player.ins.json["character"]["base"]["rank"].AsInt = rank_base;
        player.ins.json["character"]["parallel"]["lv"].AsInt = lv_parallel;
        player.ins.json["character"]["parallel"]["exp"].AsFloat = exp_parallel;
        player.ins.json["character"]["parallel"]["rank"].AsInt = rank_parallel;
        player.ins.json["character"]["rod"].AsInt = rod_lv;
    }

    bool isParallel
    {
        get { return player.ins.dimension.dimension_state == player_dimension.Dimension_State.Parallel; }
    }

    public ObscuredInt lv
    {
        get { return isParallel ? lv_parallel : lv_base; }
        private set { if (isParallel) lv_parallel = value; else lv_base = value; }
    }
    public ObscuredFloat exp
    {
        get { return isParallel ? exp_parallel : exp_base; }
        private set { if (isParallel) exp_parallel = value; else exp_base = value; }
    }
    public ObscuredInt rank
    {
        get { return isParallel ? rank_parallel : rank_base; }
        private set { if (isParallel) rank_parallel = value; else rank_base = value; }
    }
    public int base_lv { get { return lv_base; } }
    public ObscuredInt base_rank { get { return rank_base; } }
    public ObscuredInt parallel_rank { get { return rank_parallel; } }

    public float exp_need
    {
        get { return data.ins.setting.Get_exp(lv, lv) * EXP_NEED_FISH; }
    }

    /// <summary>
    /// Tap damage per second: the level's base damage, raised by the rod and the status multipliers.
    /// </summary>
    public double dps_total
    {
        get { return data.ins.setting.Get_dps_base(lv) * (1 + ROD_DPS_MULT * (int)rod_lv) * player.ins.status.dps_mult; }
    }

    public CurNumPair rod_upgrade_need
    {
        get { return new UpgradeCostFormular(data.ins.currecny.gold, ROD_COST_BASE, ROD_COST_MULT, false, 0).getUpgradeCost(rod_lv); }
    }
    public bool rod_canUpgrade
    {
        get { return rod_lv < ROD_LV_MAX && player.ins.currency.Can_Use(rod_upgrade_need); }
    }

    /// <summary>
    /// The gold page's rod button: one level for its gold, up to the cap.
    /// </summary>
    public void Upgrade_Rod()
    {
        if (rod_lv >= ROD_LV_MAX) return;
        if (!player.ins.currency.Try_Use(rod_upgrade_need)) return;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        rod_lv++;
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Levels up as often as the exp covers, each with its popup; at the over-level cap the rest is
    /// dropped.
    /// </summary>
    public void Add_Exp(float exp_input)
    {
        float exp_temp = exp + exp_input * player.ins.status.exp_overLv_penalty;
        if (exp_temp < 0) exp_temp = 0;
        while (exp_temp >= exp_need && exp_need > 0)
        {
            if (lv >= player.ins.status.overLv_max_now())
            {
                exp_temp = 0;
                break;
            }
            exp_temp -= exp_need;
            lv++;
            ui.ins.popup.Add_lv(lv);
        }
        exp = exp_temp;
    }

    /// <summary>
    /// One rank up in the current dimension, after the rank boss; shows the rank popup after the
    /// rank's tutorials (the popup list is a stack) and logs the rank.
    /// </summary>
    public void Add_Rank()
    {
        rank++;
        ui.ins.popup.Add_Rankup_Tutorial(rank);
        ui.ins.popup.Add_Rank(rank);

        addon.ins.facebook.LogRank();
        if (!isParallel)
        {
            addon.ins.facebook.LogRank(rank);
            analytics.LogRank(rank);
        }
        player.ins.dimension.Check_Clear();
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// A newly opened parallel door starts the parallel run from level 1, rank 1.
    /// </summary>
    public void Reset_Parallel()
    {
        lv_parallel = 1;
        exp_parallel = 0;
        rank_parallel = 1;
    }

    public void Godmod_Rod_Max()
    {
        if (!godmod.ins.isGodmod) return;
        rod_lv = ROD_LV_MAX;
    }
    public void Godmod_Set_Lv_Max()
    {
        if (!godmod.ins.isGodmod) return;
        lv = player.ins.status.overLv_max_now();
        exp = 0;
    }
    public void Godmod_Set_Rank(int rank)
    {
        if (!godmod.ins.isGodmod) return;
        this.rank = rank;
        Refresher.UI.Invoke();
    }
}
