using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One turret slot (its index in player.ins.turret = its slot in data.ins.setting.turret); bought
/// levels with gold, saved under "turret" by slot.
/// </summary>
public class player_turret : MonoBehaviour
{
    public const int LV_MAX = 100;
    public const int COST_BASE = 500;
    public const float COST_MULT = 1.5f;
    /// <summary>
    /// Each level hits for this share of the character's damage per volley.
    /// </summary>
    public const float DAMAGE_RATE = 0.1f;

    ObscuredInt lv;

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    string no
    {
        get { return Array.IndexOf(player.ins.turret, this).ToString(); }
    }

    public void Load()
    {
        var json = player.ins.json["turret"][no]["lv"];
        // A turret starts at level 1, so it fires as soon as its rank unlocks it.
        lv = json != null ? json.AsInt : 1;
    }

    public void Save()
    {
        player.ins.json["turret"][no]["lv"].AsInt = lv;
    }

    public bool canUse
    {
        get { return player.ins.character.base_rank >= data.ins.setting.turret[Array.IndexOf(player.ins.turret, this)].need_rank; }
    }

    public double damage
    {
        get { return player.ins.character.dps_total * DAMAGE_RATE * (int)lv; }
    }

    public CurNumPair upgrade_need
    {
        get { return new UpgradeCostFormular(data.ins.currecny.gold, COST_BASE, COST_MULT, false, 0).getUpgradeCost(lv); }
    }
    public bool canUpgrade
    {
        get { return canUse && lv < LV_MAX && player.ins.currency.Can_Use(upgrade_need); }
    }

    /// <summary>
    /// The gold page's turret button: one level for its gold, once the rank unlocks the turret.
    /// </summary>
    public void Upgrade()
    {
        if (!canUse || lv >= LV_MAX) return;
        if (!player.ins.currency.Try_Use(upgrade_need)) return;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        lv++;
        Refresher.UI.Invoke();
    }

    public void Godmod_LvMax()
    {
        if (!godmod.ins.isGodmod) return;
        lv = LV_MAX;
    }
}
