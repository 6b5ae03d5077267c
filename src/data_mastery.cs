/*
 * Builds a name-keyed dictionary of mastery assets from Resources/SO/mastery.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class data_mastery
{
    public Dictionary<string, data_mastery_element> dic { get; private set; }

    public void Set_Dic()
    {
        Object[] objs = Resources.LoadAll("SO/mastery", typeof(data_mastery_element));
        dic = new Dictionary<string, data_mastery_element>();

        data_mastery_element obj;
        foreach (Object _obj in objs)
        {
            obj = (data_mastery_element)_obj;
            // For duplicate names, only the first loaded asset is kept.
            if (!dic.ContainsKey(obj.name))
            {
                dic.Add(obj.name, obj);
            }
        }

        // Rebuilds the dictionary, inserting entries in ascending order of their order field.
        dic = dic.OrderBy(item => item.Value.order).ToDictionary(v => v.Key, v => v.Value);
    }
}
