/*
 * Keeps the player's enhancement progress, one element per enhancement defined in data. It copies
 * that progress in and out of the shared player JSON when the Refresher load and save events fire.
 * Lookups by data object or by name supply current stat values to other systems.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using SimpleJSON_Ex;

public class player_enhance : MonoBehaviour
{


    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public List<player_enhance_element> list { get; private set; }

    public void Load()
    {
        // Rebuilt from the data definitions on every load, with each element's saved subtree
        // looked up by the name without prefix.
        list = new List<player_enhance_element>();
        foreach (data_enhance_element el in data.ins.enhance.list)
        {
            list.Add(new player_enhance_element(el, player.ins.json["enhance"][el.name_withoutPrefix]));
        }
    }
    public void Save()
    {
        // Replaces the whole enhance object, so keys from earlier saves that have no element are
        // not kept.
        player.ins.json["enhance"] = new JSONClass();
        foreach (player_enhance_element el in list)
        {
            player.ins.json["enhance"][el.element.name_withoutPrefix] = el.toJson();
        }
    }

    public float Get_stat_now(data_enhance_element element)
    {
        return Get_element(element).Get_stat_now();
    }
    public float Get_stat_now(string element)
    {
        return Get_element(element).Get_stat_now();
    }

    public player_enhance_element Get_element(data_enhance_element element)
    {
        // FirstOrDefault returns null when nothing matches, while the string overload uses First,
        // which throws InvalidOperationException instead.
        return list.Where(el => el.element == element).FirstOrDefault();
    }
    public player_enhance_element Get_element(string name)
    {
        return list.Where(el => el.element.name == name).First();
    }


    public void Godmod_AllMax()
    {
        // Does nothing unless godmode is on; otherwise it sets each level to the upgrade manager's
        // current max.
        if (!godmod.ins.isGodmod) return;
        foreach(var el in list)
        {
            el.lv = el.element.upgrade_manager.lv_max_now;
        }
    }

}
