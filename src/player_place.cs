/*
 * Holds the player's per-place agents, keyed by place name, and the one-off legend essence event.
 * Awake hooks Load and Save to Refresher, and dic stays null until Load has run. Load rebuilds dic
 * from player.ins.json using the data.ins.place keys, and Save writes it back. The place_legend
 * getter picks a legend place once the trace currency is full, legend_canUpgrade checks the pick,
 * and Upgrade_Legend spends essence through a confirmation dialog to set place_legend_upgrade.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_place : MonoBehaviour
{
    public const int LEGEND_ESSENCE_NUM = 250;
    public const int LEGEND_ESSENCE_LV = 8;
    
    /// <summary>
    /// Cached legend pick; it is cleared whenever trace is below its max and picked again on the
    /// next read.
    /// </summary>
    data_place_element _place_legend;

    /// <summary>
    /// Seed for the next legend pick, rerolled after each pick and persisted so the choice survives
    /// a reload.
    /// </summary>
    ObscuredInt place_legend_next;
    public ObscuredBool place_legend_upgrade;

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    //플레이스 에이전트
    public Dictionary<string, player_place_element> dic { get; private set; }

    /// <summary>
    /// Returns null instead of throwing for an unknown name.
    /// </summary>
    public player_place_element Get_dic(string name)
    {
        if (dic.ContainsKey(name))
            return dic[name];
        else
            return null;
    }

    public player_place_element Get_dic(data_place_element place)
    {
        if (place == null)
            return null;

        return Get_dic(place.name);
    }



    //1회용 정수 이벤트
    public data_place_element place_legend
    {
        // Reading this property changes state: it caches a pick, rerolls the seed and clears the
        // upgrade flag, so each new pick starts un-upgraded.
        get
        {
            if (player.ins.currency.trace.num >= player.ins.currency.trace.element.max)
            {
                // With three eligible places and place_legend_next at 4, index 4 % 3 = 1 is chosen
                // and the seed is rerolled to 0–2; with none eligible the pick is null and
                // Random.Range(0, 0) returns 0.
                if (_place_legend == null)
                {
                    //가능한 정수지 목록
                    List<data_place_element> a = data.ins.place.list.Where(p => p.rank <= player.ins.character.base_rank 
                            && p.type == data_place.Type.legend).ToList();

                    //정수가 붙을 정수지
                    _place_legend = a.Count > 0 ? a[place_legend_next % a.Count] : null;

                    //정수지 리롤
                    place_legend_next = Random.Range(0, a.Count);

                    //버튼 셋팅
                    place_legend_upgrade = false;
                }

                return _place_legend;
            }
            else
            {
                // Dropping the cache here means the next full trace makes a fresh pick.
                _place_legend = null;

                return _place_legend;
            }
        }
    }

    public bool legend_canUpgrade
    {
        get
        {
            // Requires the chosen place's agent at level 8 or more, base rank at least the essence
            // unlock rank, and 250 essence; dic must already hold an entry for that place name.
            return place_legend != null &&
                   !place_legend_upgrade &&

                   dic[place_legend.name].lv >= LEGEND_ESSENCE_LV &&
                   player.ins.character.base_rank >= data.ins.currecny.essence.rank &&

                   player.ins.currency.essence.num >= LEGEND_ESSENCE_NUM;
        }
    }

    public void Upgrade_Legend()
    {
        if (!legend_canUpgrade)
            return;

        // Runs only when the warning dialog is confirmed, so each condition is checked again at
        // that moment, including a legend fight in progress, which legend_canUpgrade does not
        // test.
        var action = new System.Action(delegate
        {
                if (player.ins.place.place_legend_upgrade)
                    return;

                if (!player.ins.currency.essence.Can_Use(LEGEND_ESSENCE_NUM))
                {
                    ui.ins.alert.alert("alert_need_essence");
                    return;
                }

                if(game.ins.Is_Fighting_Legend)
                {
                    ui.ins.alert.alert("alert_legend_infight");
                    return;
                }

                player.ins.currency.essence.Use(LEGEND_ESSENCE_NUM);
                player.ins.place.place_legend_upgrade = true;

                ui.ins.alert.alert("alert_place_legend_upgrade");
                sound.ins.Play_Sfx("sfx_fx_skill");

                Refresher.UI.Invoke();
        });

        // The cost and current essence balance are handed to the dialog along with the action.
        ui.ins.warning.Add("warning_place_legend", "continue", "cancel", action,
                                       LEGEND_ESSENCE_NUM, player.ins.currency.essence.num);
    }


    void Load()
    {
        // Rebuilt from scratch on each load, so Add never meets a key left over from a previous
        // load.
        dic = new Dictionary<string, player_place_element>();

        foreach (string key in data.ins.place.dic.Keys)
        {
            load_by_key(key);

            if (!data.ins.place.dic[key].constant)
            {
                // Non-constant places get a second agent stored under the key plus _parallel.
                load_by_key_parallel(key);
            }
        }

        //정수 이벤트
        _place_legend = null;
        var p = player.ins.json["place_legend"].Value;

        // A saved name that is no longer in the place data is ignored, leaving no pick cached.
        if (!string.IsNullOrEmpty(p) && data.ins.place.dic.ContainsKey(p))
            _place_legend = data.ins.place.dic[p];

        place_legend_next = 0;
        // Missing keys fall back to seed 0 and an unset upgrade flag.
        if (player.ins.json["place_legend_next"] != null)
            place_legend_next = player.ins.json["place_legend_next"].AsInt;

        place_legend_upgrade = false;
        if (player.ins.json["place_legend_upgrade"] != null)
            place_legend_upgrade = player.ins.json["place_legend_upgrade"].AsBool;
    }

    void load_by_key(string key)
    {
        // A place with no saved entry starts at zero charge time, rand and level.
        if (player.ins.json["place"][key] != null)
        {
            dic.Add(key,
                    new player_place_element(
                        key,
                        player.ins.json["place"][key]["time_charge_next"].AsInt,
                        player.ins.json["place"][key]["rand"].AsInt,
                        player.ins.json["place"][key]["lv"].AsInt));
        }
        else
        {
            dic.Add(key,
                    new player_place_element(
                        key,
                        0,
                        0,
                        0));
        }
    }

    void load_by_key_parallel(string key)
    {
        string key_parallel = key + "_parallel";

        if (player.ins.json["place"][key_parallel] != null)
        {
            // The parallel agent is built with the base key as its name, but it is stored and
            // saved under the _parallel key.
            dic.Add(key_parallel,
                    new player_place_element(
                        key,
                        player.ins.json["place"][key_parallel]["time_charge_next"].AsInt,
                        player.ins.json["place"][key_parallel]["rand"].AsInt,
                        player.ins.json["place"][key_parallel]["lv"].AsInt));
        }
        else
        {
            dic.Add(key_parallel,
                    new player_place_element(
                        key,
                        0,
                        0,
                        0));
        }
    }


    void Save()
    {
        // Every entry, parallel ones included, is written under its dictionary key, matching what
        // load_by_key and load_by_key_parallel read back.
        foreach (var p in dic)
        {
            player.ins.json["place"][p.Key]["time_charge_next"].AsInt = p.Value.time_charge_next;
            player.ins.json["place"][p.Key]["rand"].AsInt = p.Value.rand;
            player.ins.json["place"][p.Key]["lv"].AsInt = p.Value.lv;
        }

        //정수 이벤트
        if (_place_legend != null)
            player.ins.json["place_legend"] = _place_legend.name;

        // The legend name above is written only while a pick is cached; the seed and flag are
        // always written.
        player.ins.json["place_legend_next"].AsInt = place_legend_next;
        player.ins.json["place_legend_upgrade"].AsBool = place_legend_upgrade;
    }

    //특수_002
    public player_place_element special_002
    {
        // Indexes dic directly, so it throws if this key is not among the place data keys.
        get{return dic["place_special_002"];}
    }

    //농장_000
    public player_place_element farm
    {
        get { return dic["place_farm_000"]; }
    }

    public void Godmod_LvAll()
    {
        // Does nothing unless god mode is active; otherwise it maxes the level of every agent,
        // parallel ones included.
        if (!godmod.ins.isGodmod )
            return;

        foreach (var p in dic)
        {
            p.Value.Godmod_LvMax();
        }
    }
}
