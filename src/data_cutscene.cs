/*
 * Loads cutscene assets from Resources/SO/cutscene and finds them by asset name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class data_cutscene
{
    public List<data_cutscene_element> elements;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/cutscene", typeof(data_cutscene_element)).Cast<data_cutscene_element>().ToList();
    }

    public data_cutscene_element Get_element(string name, bool withPrefix)
    {
        // When withPrefix is false, "cutscene_" is prepended.
        return withPrefix ? Get_element(name) : Get_element(string.Format("cutscene_{0}", name));
    }

    public data_cutscene_element Get_element(string name)
    {
        // Returns null for an unknown name, or if LoadAll has not been called.
        return elements.Where(l => l.name == name).FirstOrDefault();
    }
}
