using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Owned skins with their ranks and the one worn per type, saved under "skin". Each type's stat
/// grows with the ranks of the skins owned of that type.
/// </summary>
public class player_skin : MonoBehaviour
{
    /// <summary>
    /// Stat per rank point when the scene gives no stat for a type.
    /// </summary>
    public const float STAT_MULT_DEFAULT = 0.01f;

    public List<player_skin_stat> stats = new List<player_skin_stat>();

    public List<data_skin_element> list { get; private set; }
    public Dictionary<data_skin.Type, List<data_skin_element>> dic { get; private set; }
    public Dictionary<data_skin.Type, data_skin_element> selected { get; private set; }
    Dictionary<data_skin_element, ObscuredInt> ranks;
    /// <summary>
    /// Worn for a look only while the preview popup is open.
    /// </summary>
    public data_skin_element preview;

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        list = new List<data_skin_element>();
        dic = new Dictionary<data_skin.Type, List<data_skin_element>>();
        selected = new Dictionary<data_skin.Type, data_skin_element>();
        ranks = new Dictionary<data_skin_element, ObscuredInt>();
        foreach (data_skin.Type type in Enum.GetValues(typeof(data_skin.Type)))
        {
            dic.Add(type, new List<data_skin_element>());
            selected.Add(type, null);
        }
        var json = player.ins.json["skin"];
        foreach (var skin in data.ins.skin.list)
        {
            if (json["rank"][skin.name] != null)
                Own(skin, json["rank"][skin.name].AsInt);
        }
        foreach (data_skin.Type type in Enum.GetValues(typeof(data_skin.Type)))
        {
            string name = json["selected"][type.ToString()].Value;
            selected[type] = dic[type].FirstOrDefault(s => s.name == name);
        }
    }

    public void Save()
    {
        foreach (var skin in list)
        {
            player.ins.json["skin"]["rank"][skin.name].AsInt = ranks[skin];
        }
        foreach (var pair in selected)
        {
            if (pair.Value != null)
                player.ins.json["skin"]["selected"][pair.Key.ToString()] = pair.Value.name;
        }
    }

    void Own(data_skin_element skin, int rank)
    {
        list.Add(skin);
        dic[skin.type].Add(skin);
        ranks[skin] = rank;
    }

    public int Get_Rank(data_skin_element skin)
    {
        return ranks.ContainsKey(skin) ? (int)ranks[skin] : 0;
    }

    /// <summary>
    /// Every owned skin of the type counts its rank plus one, so a new skin at rank 0 counts 1.
    /// </summary>
    public int Get_RankSum(data_skin.Type type)
    {
        return dic[type].Sum(s => Get_Rank(s) + 1);
    }

    public player_skin_stat Get_Stat(data_skin.Type type)
    {
        var stat = stats.FirstOrDefault(s => s.type == type);
        if (stat == null)
        {
            stat = new player_skin_stat(type, STAT_MULT_DEFAULT);
            stats.Add(stat);
        }
        return stat;
    }

    /// <summary>
    /// What this one skin adds to its type's stat at its rank, as a percentage.
    /// </summary>
    public string stats_toString(data_skin_element skin)
    {
        return stringFormat.get_language("info_stat_skin_" + skin.type.ToString(), (Get_Rank(skin) + 1) * Get_Stat(skin.type).mult * 100);
    }

    /// <summary>
    /// A skin already owned is not added again; a new one starts at its rank_min and is worn when
    /// nothing of its type is.
    /// </summary>
    public void Add(data_skin_element skin, Vector3? effect_pos = null, bool isWorldPos = false)
    {
        if (skin == null || list.Contains(skin)) return;
        Own(skin, skin.rank_min);
        if (selected[skin.type] == null)
            selected[skin.type] = skin;
        if (effect_pos.HasValue)
            ui.Effect(skin, effect_pos.Value, isWorldPos);
        Refresher.Skin.Invoke();
    }
    public void Adds(List<data_skin_element> skins, Vector3? effect_pos, bool isWorldPos)
    {
        // Data assets may leave a reward list out.
        if (skins == null) return;
        foreach (var skin in skins)
        {
            Add(skin, effect_pos, isWorldPos);
        }
    }

    /// <summary>
    /// Pays the next rank's price; refused at rank_max or for a skin not owned.
    /// </summary>
    public void Upgrade(data_skin_element skin)
    {
        int rank = Get_Rank(skin);
        if (!list.Contains(skin) || rank >= skin.rank_max)
        {
            ui.ins.alert.alert("alert_lvMax", true);
            return;
        }
        if (!player.ins.currency.Try_Use(skin.price_upgrade(rank))) return;
        ranks[skin] = rank + 1;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        Refresher.UI.Invoke();
        Refresher.Skin.Invoke();
    }

    public void Godmod_AllSkin()
    {
        if (!godmod.ins.isGodmod) return;
        foreach (var skin in data.ins.skin.list)
        {
            if (!list.Contains(skin)) Own(skin, skin.rank_max);
            else ranks[skin] = skin.rank_max;
        }
        Refresher.Skin.Invoke();
    }
}
