using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One store product (Resources/SO/iap/iap_*); the store id is the name without the prefix.
/// </summary>
[System.Serializable]
public class data_iap_element : ScriptableObject
{
    public const string PREFIX = "iap_";

    /// <summary>
    /// Price in KRW, sent to the game server and the purchase log.
    /// </summary>
    public int price;
    public List<CurNumPair> reward;
    /// <summary>
    /// A product that can be bought only once.
    /// </summary>
    public bool once;

    public string name_withoutPrefix { get { return name.Replace(PREFIX, string.Empty); } }

    public bool isPurchasable
    {
        get { return !once || !player.ins.iap.bought_item(this); }
    }

    public decimal localizedPrice
    {
        get { return addon.ins.iap.localizedPrice(name_withoutPrefix); }
    }

    public string localizedPriceString
    {
        get { return addon.ins.iap.localizedPriceString(name_withoutPrefix); }
    }
}
