/*
 * Loads item assets from Resources/SO/item. Load must run before Get_element.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class data_item
{
    public List<data_item_element> list { get; private set; }

    public void Load()
    {
        list = Resources.LoadAll("SO/item", typeof(data_item_element)).Cast<data_item_element>().ToList();
    }
    
    public data_item_element Get_element(string name, bool withPrefix)
    {
        // A null or empty name returns null without searching.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if (withPrefix)
        {
            return list.Where(item => item.name == name).FirstOrDefault();
        }

        // Without a prefix, matching uses name_noPrefix instead of the asset name.
        return list.Where(item => item.name_noPrefix == name).FirstOrDefault();
    }
}
