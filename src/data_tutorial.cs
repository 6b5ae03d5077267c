/*
 * Loads tutorial assets from Resources/SO/tutorial into a name-keyed dictionary and answers prefab
 * and rank-trigger queries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class data_tutorial
{
    public Dictionary<string, data_tutorial_element> dic { get; private set; }

    public void Set_Dic()
    {
        List<Object> objs = Resources.LoadAll("SO/tutorial", typeof(data_tutorial_element)).ToList();
        dic = new Dictionary<string, data_tutorial_element>();

        data_tutorial_element obj;
        foreach (Object _obj in objs)
        {
            obj = (data_tutorial_element)_obj;
            if (!dic.ContainsKey(obj.name))
            {
                dic.Add(obj.name, obj);
            }
        }

        // Rebuilds the dictionary, inserting entries in ascending order of their order field.
        dic = dic.OrderBy(item => item.Value.order).ToDictionary(v => v.Key, v => v.Value);
    }

    public GameObject Get_Dic(string name)
    {
        if (!dic.ContainsKey(name)) { return null; }

        // Returns the tutorial's prefab rather than the asset itself. Unknown names give null.
        return dic[name].prefab;
    }

    public List<data_tutorial_element> Get_Reached_Rank_Tutorial(int rank_reached)
    {
        // Matches tutorials set to trigger on reaching exactly this rank and flagged
        // popup_in_right_dimension. Every match shares the same popup_rank, so the stable sort
        // keeps them in dictionary enumeration order.
        List<data_tutorial_element> tutorial_activate_list = dic.Values
            .Where(item => item.activate_on_rank_reached && item.popup_rank == rank_reached && item.popup_in_right_dimension)
            .OrderBy(item => item.popup_rank)
            .ToList();

        return tutorial_activate_list;
    }
}
