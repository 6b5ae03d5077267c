/*
 * Loads craft assets from Resources/SO/craft and finds them by asset name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class data_craft
{
    public List<data_craft_element> elements;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/craft", typeof(data_craft_element)).Cast<data_craft_element>().ToList();
    }

    public data_craft_element Get_element(string name, bool withPrefix)
    {
        // When withPrefix is false, "craft_" is prepended.
        return withPrefix ? Get_element(name) : Get_element(string.Format("craft_{0}", name));
    }

    public data_craft_element Get_element(string name)
    {
        // First throws when no asset has this name.
        return elements.Where(l => l.name == name).First();
    }
}
