using UnityEngine;

/// <summary>
/// One currency (Resources/SO/currency/cur_*): balance limits, start value and the rank or event
/// that unlocks it. Balances live in player_currency_element.
/// </summary>
[System.Serializable]
public class data_currency_element : ScriptableObject
{
    public const string PREFIX = "cur_";

    public Sprite icon;
    public double min;
    public double max;
    public double init;
    /// <summary>
    /// Base rank that unlocks the currency; 0 means always available.
    /// </summary>
    public int rank;
    /// <summary>
    /// Set for an event currency, which is usable only while that event runs.
    /// </summary>
    public data_events_element event_need;
    public bool ignoreUnlockConditionOnAdd;

    public string name_withoutPrefix { get { return name.Replace(PREFIX, string.Empty); } }

    /// <summary>
    /// Inline icon markup for rich text, e.g. &lt;quad class="amber"&gt;.
    /// </summary>
    public string quad { get { return string.Format("<quad class=\"{0}\">", name_withoutPrefix); } }

    public bool check_currency_unlocked()
    {
        if ((int)player.ins.character.base_rank < rank)
            return false;
        return event_need == null || addon.ins.www.events.Contains(event_need);
    }

    /// <summary>
    /// The amount in the big-number format, after the icon when withIcon, with a plus sign when
    /// withPlus (reward lists).
    /// </summary>
    public string toStringFormat(double num, bool withIcon = true, bool withPlus = false)
    {
        string text = stringFormat.bigNum_toString(num);
        if (withPlus)
            text = "+" + text;
        return withIcon ? quad + text : text;
    }
}
