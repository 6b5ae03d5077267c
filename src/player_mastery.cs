/*
 * Keeps the player's level for each mastery defined in data, loads and saves these levels through
 * the player's JSON under the mastery key, and buys the next level with cur_mastery currency. Load
 * creates dic, so it must run before Save or Add.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class player_mastery : MonoBehaviour
{
    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public Dictionary<string, ObscuredInt> dic { get; protected set; }

    /// <summary>
    /// Only keys defined in the mastery data are read, and a missing entry starts at level 0.
    /// </summary>
    public void Load()
    {
        dic = new Dictionary<string, ObscuredInt>();
        foreach (string key in data.ins.mastery.dic.Keys)
        {
            if (player.ins.json["mastery"][key] != null)
            {
                dic.Add(key, (ObscuredInt)player.ins.json["mastery"][key].AsInt);
            }
            else
            {
                dic.Add(key, 0);
            }
        }
    }

    public void Save()
    {
        SimpleJSON_Ex.JSONNode json = new SimpleJSON_Ex.JSONClass();
        foreach (var i in dic)
        {
            json[i.Key].AsInt = i.Value;
        }
        // The mastery node is rebuilt from dic and replaces the stored one.
        player.ins.json["mastery"] = json;
    }

    public void Add(data_mastery_element element)
    {
        if (!dic.ContainsKey(element.name))
        {
            return;
        }

        // The current level is also the index of the next price, so with five levels a level of 5
        // is maxed.
        if (element.levels.Length <= dic[element.name])
        {
            ui.ins.alert.alert("alert_mastery_lv", true);
            return;
        }

        player_currency_element cost = player.ins.currency.Get_dic("cur_mastery");
        // The currency is spent and the level raised only when the full price can be paid.
        if (cost.Can_Use((int)element.levels[dic[element.name]].price))
        {
            cost.Use((int)element.levels[dic[element.name]].price);
            dic[element.name]++;

            sound.ins.Play_Sfx("sfx_fx_upgrade");

            Refresher.UI.Invoke();
        }
        else
        {
            ui.ins.alert.alert("alert_no_mastery", true);
        }
    }
}
