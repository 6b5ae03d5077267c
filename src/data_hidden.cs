/*
 * Loads hidden elements and hidden groups from the same Resources/SO/hidden folder. The type
 * filter separates them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class data_hidden
{
    public List<data_hidden_element> elements;
    public List<data_hidden_group> groups;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/hidden", typeof(data_hidden_element)).Cast<data_hidden_element>().ToList();
        groups = Resources.LoadAll("SO/hidden", typeof(data_hidden_group)).Cast<data_hidden_group>().ToList();
    }

    public data_hidden_element Get_element(string name, bool withPrefix)
    {
        // When withPrefix is false, "hidden_" is prepended.
        return withPrefix ? Get_element(name) : Get_element("hidden_" + name);
    }

    public data_hidden_element Get_element(string name)
    {
        // Unknown names give null. Only elements are searched, never groups.
        return elements.Where(l => l.name == name).FirstOrDefault();
    }
}
