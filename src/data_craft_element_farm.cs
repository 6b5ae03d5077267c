/*
 * Craft entry for a farm part: it finds the farm element named like the asset without "craft_" and
 * shows that element's icon.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;

[System.Serializable]
public class data_craft_element_farm : data_craft_element
{
    public override Sprite icon
    {
        get
        {
            return farm_element.icon;
        }
    }
    public data_farm_element farm_element
    {
        get
        {
            return data.ins.farm.Get_element( name_withoutPrefix, true );
        }
    }
}
