using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;

/// <summary>
/// One balance per currency of data.ins.currecny, saved under "currency" by currency name.
/// </summary>
public class player_currency : MonoBehaviour
{
    Dictionary<string, player_currency_element> dic = new Dictionary<string, player_currency_element>();

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        dic = new Dictionary<string, player_currency_element>();
        // Built from the data, so currencies missing from the save start at their init value and
        // saved names without data are dropped.
        foreach (var pair in data.ins.currecny.dic)
        {
            JSONNode json = player.ins.json["currency"][pair.Key];
            if (json != null)
                dic.Add(pair.Key, new player_currency_element(pair.Key, json["num"].AsDouble, json["num_used"].AsDouble));
            else
                dic.Add(pair.Key, new player_currency_element(pair.Key, pair.Value.init, 0));
        }
    }

    public void Save()
    {
        JSONNode json = new JSONClass();
        foreach (var pair in dic)
        {
            json[pair.Key]["num"].AsDouble = pair.Value.num;
            json[pair.Key]["num_used"].AsDouble = pair.Value.num_used;
        }
        player.ins.json["currency"] = json;
    }

    /// <summary>
    /// By asset name (cur_gold...); null for a name the data lacks.
    /// </summary>
    public player_currency_element Get_dic(string name)
    {
        player_currency_element element;
        dic.TryGetValue(name, out element);
        return element;
    }

    public player_currency_element gold { get { return Get_dic("cur_gold"); } }
    public player_currency_element gem { get { return Get_dic("cur_gem"); } }
    public player_currency_element mana { get { return Get_dic("cur_mana"); } }
    public player_currency_element potion { get { return Get_dic("cur_potion"); } }
    public player_currency_element trace { get { return Get_dic("cur_trace"); } }
    public player_currency_element essence { get { return Get_dic("cur_essence"); } }
    public player_currency_element amber { get { return Get_dic("cur_amber"); } }
    public player_currency_element mastery { get { return Get_dic("cur_mastery"); } }
    public player_currency_element diamond { get { return Get_dic("cur_diamond"); } }
    public player_currency_element vip { get { return Get_dic("cur_vip"); } }
    public player_currency_element autosell { get { return Get_dic("cur_autosell"); } }
    public player_currency_element dimension { get { return Get_dic("cur_dimension"); } }

    public bool Can_Use(CurNumPair pair)
    {
        return Get_dic(pair.currency.name).Can_Use(pair.num);
    }
    public void Use(CurNumPair pair)
    {
        Get_dic(pair.currency.name).Use(pair.num);
    }
    /// <summary>
    /// Spends the pair if it can, else alerts that the currency is short; says which.
    /// </summary>
    public bool Try_Use(CurNumPair pair)
    {
        if (!Can_Use(pair))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return false;
        }
        Use(pair);
        return true;
    }
    public bool Can_Add(CurNumPair pair)
    {
        return Get_dic(pair.currency.name).Can_Add(pair.num);
    }
    public void Add(CurNumPair pair, Vector3? effect_pos, bool isWorldPos)
    {
        Get_dic(pair.currency.name).Add(pair.num, effect_pos, isWorldPos);
    }
    public void Adds(List<CurNumPair> list, Vector3? effect_pos = null, bool isWorldPos = false)
    {
        // Data assets may leave a reward list out.
        if (list == null) return;
        foreach (var pair in list)
        {
            Add(pair, effect_pos, isWorldPos);
        }
    }

    /// <summary>
    /// What does not fit under the currency's cap is mailed with the given text.
    /// </summary>
    public void Add_Mail(CurNumPair pair, Vector3? effect_pos, bool isWorldPos, string overflow)
    {
        Get_dic(pair.currency.name).Add_Mail(pair.num, effect_pos, isWorldPos, overflow);
    }
    public void Adds_Mail(List<CurNumPair> list, Vector3? effect_pos, bool isWorldPos, string overflow)
    {
        if (list == null) return;
        foreach (var pair in list)
        {
            Add_Mail(pair, effect_pos, isWorldPos, overflow);
        }
    }
}
