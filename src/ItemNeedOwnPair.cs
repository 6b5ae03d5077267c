/*
 * Links an item to a needed count and an owned count, both kept as ObscuredInt from the anti-cheat
 * library.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;




public struct ItemNeedOwnPair
{
    public data_item_element item;
    public ObscuredInt need;
    public ObscuredInt own;

    /// <summary>
    /// The int arguments convert implicitly to ObscuredInt on assignment.
    /// </summary>
    public ItemNeedOwnPair(data_item_element item, int need, int own)
    {
        this.item = item;
        this.need = need;
        this.own = own;
    }
}
