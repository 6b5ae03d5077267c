/*
 * Describes a craftable asset by its sets of needed items, plus a list type that keeps one count
 * per element, merges added counts, and converts to and from SimpleJSON objects keyed by element
 * name.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using SimpleJSON_Ex;
using System.Linq;

[System.Serializable]
public class data_craft_element : ScriptableObject
{
    /// <summary>
    /// One ItemNumPair_List per entry, so a craft can hold several separate requirement sets.
    /// </summary>
    public List<ItemNumPair_List> needs;

    public virtual Sprite icon
    {
        get
        {
            return Resources.Load(string.Format("Icon/craft", name), typeof(Sprite)) as Sprite;
        }
    }

    public string name_withoutPrefix
    {
        get
        {
            // Removes every "craft_" occurrence from the asset name, e.g. "craft_boat" becomes
            // "boat".
            return this.name.Replace("craft_", string.Empty);
        }
    }
}

[System.Serializable]
public class ItemNumPair_List
{
    public List<ItemNumPair> lists = new List<ItemNumPair>();

    public ItemNumPair_List()
    {
        lists = new List<ItemNumPair>();
    }
    public ItemNumPair_List( JSONNode json )
    {
        Set_Json( json );
    }


    public void Set_Json( JSONNode json )
    {
        // Appends without clearing existing pairs; each key becomes one pair holding that node's
        // integer value.
        List<string> names = json.Keys.ToList();
        foreach ( string key in names )
            lists.Add( new ItemNumPair( key, json[key].AsInt ) );
    }
    public JSONNode Get_Json()
    {
        JSONNode json = new JSONClass();
        foreach ( ItemNumPair pair in lists )
            json[pair.element.name_noPrefix].AsInt = pair.num;

        return json;
    }
    public void Add(ItemNumPair item)
    {
        // Matches by element reference: a match has its count raised in place, otherwise the item
        // is appended.
        foreach(ItemNumPair pair in lists)
        {
            if( pair.element == item.element )
            {
                pair.num = pair.num + item.num;
                return;
            }
        }
        lists.Add( item );
    }
    public int Get_num( data_item_element item )
    {
        foreach ( ItemNumPair pair in lists )
        {
            if ( pair.element == item )
                return pair.num;
        }
        // An item with no pair counts as 0.
        return 0;
    }

}
