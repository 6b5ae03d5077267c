using System;
using UnityEngine;

/// <summary>
/// One skin (Resources/SO/skin/skin_*): its slot, price and rank range; each rank above the
/// first costs price_upgrade in the price's currency.
/// </summary>
[Serializable]
public class data_skin_element : ScriptableObject
{
    public data_skin.Type type;
    public Sprite icon;
    public CurNumPair price;
    public int rank_min;
    public int rank_max;
    public double price_upgrade_base;
    public float price_upgrade_mult;
    /// <summary>
    /// The event whose shop sells this skin; null for other skins.
    /// </summary>
    public data_events_element events;
    public bool prevent_load;
    /// <summary>
    /// Kept out of the diamond skin store.
    /// </summary>
    public bool prevent_shop;

    /// <summary>
    /// Cost of going from rank to rank + 1, e.g. base 100 and mult 2 give 400 at rank 2.
    /// </summary>
    public CurNumPair price_upgrade(int rank)
    {
        return new CurNumPair(price.currency, Math.Ceiling(price_upgrade_base * Math.Pow(price_upgrade_mult, rank)));
    }
}
