using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Farm parts from Resources/SO/farm; each farm craft craft_&lt;X&gt; upgrades the part named &lt;X&gt;.
/// </summary>
public class data_farm
{
    public const string PREFIX = "farm_";

    /// <summary>
    /// Farm part kinds; the farm prefab has one child named after each.
    /// </summary>
    public enum Type
    {
        main,
        dock
    }

    public List<data_farm_element> elements;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/farm", typeof(data_farm_element)).Cast<data_farm_element>().ToList();
    }

    /// <summary>
    /// By full asset name (every caller passes withPrefix true); an unknown name gives null.
    /// </summary>
    public data_farm_element Get_element(string name, bool withPrefix)
    {
        return elements.FirstOrDefault(l => l.name == name);
    }
}
