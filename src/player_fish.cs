using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Best level caught per fish (0 = never caught), saved under "fish" by fish name.
/// </summary>
public class player_fish : MonoBehaviour
{
    public Dictionary<data_fish_element, ObscuredInt> dic { get; private set; }
    public ObscuredInt bestRecord { get; private set; }

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        // Every fish gets an entry, since some readers index dic unguarded.
        dic = new Dictionary<data_fish_element, ObscuredInt>();
        foreach (var fish in data.ins.fish.dic.Values)
        {
            dic[fish] = player.ins.json["fish"]["dic"][fish.name].AsInt;
        }
        bestRecord = player.ins.json["fish"]["best"].AsInt;
    }

    public void Save()
    {
        foreach (var pair in dic)
        {
            if (pair.Value > 0)
                player.ins.json["fish"]["dic"][pair.Key.name].AsInt = pair.Value;
        }
        player.ins.json["fish"]["best"].AsInt = bestRecord;
    }

    public int get_fish_bestrecord(string name)
    {
        foreach (var pair in dic)
        {
            if (pair.Key.name == name) return pair.Value;
        }
        return 0;
    }

    /// <summary>
    /// Records a catch; a first catch or a new best for that fish shows its popup when asked.
    /// </summary>
    public void Add_fish(data_fish_element fish, int lv, bool showPopup)
    {
        int old = dic.ContainsKey(fish) ? (int)dic[fish] : 0;
        if (lv > bestRecord) bestRecord = lv;
        if (lv <= old) return;
        dic[fish] = lv;
        if (showPopup)
            ui.ins.popup.Add_Fish(fish, old == 0 ? ui_popup.State.isNew : ui_popup.State.isUp, lv);
    }

    /// <summary>
    /// An auto catch needs mastery_auto 1, 4 or 5 for normal, rare or boss fish and a fish level
    /// no higher than the character's; other kinds never succeed automatically.
    /// </summary>
    public bool Auto_Success(data_fish_element fish, int lv)
    {
        int need;
        switch (fish.type)
        {
            case data_fish.Type.nor: need = 1; break;
            case data_fish.Type.rare: need = 4; break;
            case data_fish.Type.boss: need = 5; break;
            default: return false;
        }
        return player.ins.mastery.dic["mastery_auto"] >= need && lv <= player.ins.character.lv;
    }

    public void Godmod_AllFish()
    {
        if (!godmod.ins.isGodmod) return;
        var fishes = new List<data_fish_element>(dic.Keys);
        foreach (var fish in fishes)
        {
            if (dic[fish] <= 0) dic[fish] = 1;
        }
    }
}
