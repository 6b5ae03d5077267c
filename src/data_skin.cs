using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Skin table from Resources/SO/skin, as one list and per type by asset name.
/// </summary>
public class data_skin
{
    /// <summary>
    /// Order is the tab order of the skin window.
    /// </summary>
    public enum Type
    {
        hat,
        hair,
        body,
        rod,
        skill,
        inven
    }

    public List<data_skin_element> list { get; private set; }
    public Dictionary<Type, Dictionary<string, data_skin_element>> dic { get; private set; }

    public void Set_Dic()
    {
        list = Resources.LoadAll("SO/skin", typeof(data_skin_element)).Cast<data_skin_element>().ToList();

        dic = new Dictionary<Type, Dictionary<string, data_skin_element>>();
        foreach (Type type in System.Enum.GetValues(typeof(Type)))
            dic.Add(type, new Dictionary<string, data_skin_element>());
        foreach (var skin in list)
        {
            if (!dic[skin.type].ContainsKey(skin.name))
                dic[skin.type].Add(skin.name, skin);
        }
    }

    /// <summary>
    /// Looks a skin up by its full asset name; null when none has it.
    /// </summary>
    public data_skin_element Get_item(string name)
    {
        return list.Where(skin => skin.name == name).FirstOrDefault();
    }
}
