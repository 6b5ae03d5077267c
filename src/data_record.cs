/*
 * Loads record assets from Resources/SO/record into a name-keyed dictionary. For duplicate names,
 * the first asset is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class data_record
{
    public Dictionary<string, data_record_element> dic { get; private set; }

    public void Set_Dic()
    {
        UnityEngine.Object[] objs = Resources.LoadAll("SO/record", typeof(data_record_element));
        dic = new Dictionary<string, data_record_element>();

        data_record_element obj;
        foreach (UnityEngine.Object _obj in objs)
        {
            obj = (data_record_element)_obj;
            if (!dic.ContainsKey(obj.name))
            {
                dic.Add(obj.name, obj);
            }
        }
    }

    public data_record_element Get_Dic(string name)
    {
        // Unknown names return null. Set_Dic must have run first, or dic is null.
        if (!dic.ContainsKey(name)) { return null; }

        return dic[name];
    }
}
