/*
 * Manages the player's relic levels. Load and Save build one element per relic definition from the
 * player JSON and write them back under the name without prefix. Add_Randoms spends gems on a
 * batch of random relic points, each drawn from relics that are below max level and unlocked by
 * the character's base rank.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using SimpleJSON_Ex;
using Ex;

public class player_relic : MonoBehaviour
{
    /// <summary>
    /// A purchase gives RANDOM_NUM picks at RANDOM_PRICE gems each, so one purchase costs 30 × 10 =
    /// 300 gems.
    /// </summary>
    public const int RANDOM_NUM = 10;
    public const int RANDOM_PRICE = 30;

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    //랜덤 유무
    public bool is_all_relic_max
    {
        get
        {
            var list_avaliable = avaliable_relics();
            // True when no relic is both below max level and unlocked by base rank; this blocks
            // random purchases with a max-level alert.
            return list_avaliable == null || list_avaliable.Count == 0;
        }
    }


    //list
    public List<player_relic_element> list { get; private set; }

    //사당 불러오기 및 저장
    public void Load()
    {
        list = new List<player_relic_element>();
        foreach (data_relic_element el in data.ins.relic.list)
        {
            list.Add(new player_relic_element(el, player.ins.json["relic"][el.name_withoutPrefix]));
        }
    }
    public void Save()
    {
        player.ins.json["relic"] = new JSONClass();
        foreach (player_relic_element el in list)
        {
            player.ins.json["relic"][el.element.name_withoutPrefix] = el.toJson();
        }
    }

    //스탯치 불러오기
    public float Get_stat_now(data_relic_element element)
    {
        return Get_element(element).Get_stat_now();
    }
    public float Get_stat_now(string element)
    {
        return Get_element(element).Get_stat_now();
    }

    //요소 가져오기
    public player_relic_element Get_element(data_relic_element element)
    {
        return list.Where(el => el.element == element).FirstOrDefault();
    }
    public player_relic_element Get_element(string name)
    {
        return list.Where(el => el.element.name == name).First();
    }

    public void Add_Randoms(Vector3 pos_effect, bool isWorldPos)
    {
        if (is_all_relic_max)
        {
            ui.ins.alert.alert("alert_lvMax", true);
            return;
        }

        int price = RANDOM_PRICE*RANDOM_NUM;
        // The full price is taken once, before any pick is made.
        if(player.ins.currency.gem.Can_Use(RANDOM_PRICE * RANDOM_NUM))
        {
            player.ins.currency.gem.Use(price);

            for (int i = 0; i < RANDOM_NUM; i++)
            {
                // Rebuilt before every pick, so a relic that reaches max level during the batch is
                // no longer chosen.
                var list_avaliable = avaliable_relics();
                if (list_avaliable != null && list_avaliable.Count > 0)
                {
                    // Takes the first element of the Shuffle result as the random pick and adds
                    // one point to it.
                    var element = list_avaliable.Shuffle().FirstOrDefault();
                    element.Add(1, pos_effect, isWorldPos);
                }
            }
        }
        else
        {
            ui.ins.alert.alert("alert_no_currency", true);
        }


        
    }
    private List<player_relic_element> avaliable_relics()
    {
        var list_avaliable =
        list.Where(
            el => !el.isLvMax
            && el.element.need_rank <= player.ins.character.base_rank
        ).ToList();
        return list_avaliable;
    }
}
