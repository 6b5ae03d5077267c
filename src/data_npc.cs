/*
 * Loads NPC assets from Resources/SO/npc into both a list and a name-keyed dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class data_npc
{
    public Dictionary<string, data_npc_element> dic { get; protected set; }
    public List<data_npc_element> list;

    public void Set_Dic()
    {
        Object[] objs = Resources.LoadAll("SO/npc", typeof(data_npc_element));
        list = new List<data_npc_element>();
        dic = new Dictionary<string, data_npc_element>();

        data_npc_element obj;
        foreach (Object _obj in objs)
        {
            obj = (data_npc_element)_obj;
            // The list keeps every asset, including duplicates. The dictionary keeps only the
            // first asset for each name.
            list.Add(obj);
            if (!dic.ContainsKey(obj.name))
            {
                dic.Add(obj.name, obj);
            }
        }
    }

    public data_npc_element Get_Dic(string name)
    {
        // Unknown names return null instead of throwing.
        if (dic.ContainsKey(name)) { return dic[name]; }
        return null;
    }

    /// <summary>
    /// Looks up the asset named "npc_default", or gets null if there is none.
    /// </summary>
    public data_npc_element Get_Default { get { return Get_Dic("npc_default"); } }
}
