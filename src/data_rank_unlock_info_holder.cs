/*
 * Builds, each time Refresher.Initiate fires, a map of what unlocks at each rank: places, turrets,
 * skills, currencies and entries set by hand in the inspector. The private indexer creates an
 * empty list for a rank on first use, so every init step just appends. A SortedDictionary keeps
 * the ranks in ascending order.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;
using UnityEngine.Events;

public class data_rank_unlock_info_holder : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so it exists only at runtime; it is created in Awake and stays empty until
    /// Initiate fires.
    /// </summary>
    [System.NonSerialized]
    public SortedDictionary<int, List<RankUnlockObject>> rank_contents_pair;

    public List<ManualRankUnlockObject> unlockables_manual;

    private void Awake()
    {
        rank_contents_pair = new SortedDictionary<int, List<RankUnlockObject>>();

        // Filling is deferred to the Initiate event, so the data and player sources read below are
        // used only then.
        Refresher.Initiate.AddListener(initiate_datas);
    }

    private void initiate_datas()
    {
        MyDebug.Log("RankUnlockInfo Init");
        // Clears rather than replaces, so anyone holding this dictionary sees the new contents.
        if (rank_contents_pair != null)
            rank_contents_pair.Clear();
        // This call order sets the order within each rank's list: places, turrets, skills,
        // currencies, then manual entries.
        init_place_datas();
        init_turret_datas();
        init_skill_datas();
        init_currency_datas();
        init_manuals();
    }

    private void LogRankContentsData()
    {
        foreach (var pair in rank_contents_pair.Keys)
        {
            var value_arr = rank_contents_pair[pair];
            MyDebug.Log("Rank Key : " + pair);
            foreach (var rank_unlock_element in value_arr)
                MyDebug.Log("Obj : " + rank_unlock_element.type + " / " + ((rank_unlock_element.obj != null) ? rank_unlock_element.obj.name : rank_unlock_element.turret_no.ToString()));
        }
    }

    private void init_place_datas()
    {
        foreach (data_place_element element in data.ins.place.list)
        {
            // Field and legend places are left out.
            if (element.type == data_place.Type.field || element.type == data_place.Type.legend)
                continue;
            List<RankUnlockObject> element_list = this[(int)element.rank];
            element_list.Add(new RankUnlockObject(RankUnlockObject.Type.Place, element, element.icon));
        }
    }

    private void init_turret_datas()
    {
        for (int i = 0; i < data.ins.setting.turret.Length; i++)
        {
            data_setting_turret element = data.ins.setting.turret[i];
            List<RankUnlockObject> element_list = this[(int)element.need_rank];
            // Turrets are recorded by their index in the setting array, not by object.
            element_list.Add(new RankUnlockObject(RankUnlockObject.Type.Turret, i, element.icon));
        }
    }

    private void init_skill_datas()
    {
        // Reads the player's skill dictionary keys rather than a data list.
        foreach (data_skill_element element in player.ins.skill.dic.Keys)
        {
            int target_rank = (int)element.need_rank;
            List<RankUnlockObject> element_list = this[target_rank];
            element_list.Add(new RankUnlockObject(RankUnlockObject.Type.Skill, element, element.icon));
        }
    }

    private void init_currency_datas()
    {
        foreach (data_currency_element element in data.ins.currecny.dic.Values)
        {
            // Currencies gated by an event or with rank 0 are skipped.
            if (element.event_need != null || element.rank == 0)
                continue;

            int target_rank = (int)element.rank;
            List<RankUnlockObject> element_list = this[target_rank];
            element_list.Add(new RankUnlockObject(RankUnlockObject.Type.Currency, element, element.icon));
        }
    }

    private void init_manuals()
    {
        foreach (var element in unlockables_manual)
        {
            List<RankUnlockObject> element_list = this[element.target_rank];
            // Manual entries carry only an icon.
            element_list.Add(new RankUnlockObject(RankUnlockObject.Type.Manual, element.icon));
        }
    }

    /// <summary>
    /// Lookup that adds an empty list for a missing rank: the first call with 7 creates key 7,
    /// later calls return that same list.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("or_init_dict_by_rank")]
    List<RankUnlockObject> this[int rank_key]
    {
        get
        {
            if (!rank_contents_pair.ContainsKey(rank_key))
                rank_contents_pair[rank_key] = new List<RankUnlockObject>();

            return rank_contents_pair[rank_key];
        }
    }

    [System.Serializable]
    public class ManualRankUnlockObject
    {
        public int target_rank;
        public Sprite icon;
    }
}
