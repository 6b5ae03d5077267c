/*
 * Loads every currency definition asset from the Resources folder "SO/currency" into a dictionary
 * keyed by asset name, and exposes each currency through a named property. Set_Dic must run before
 * Get_Dic or any property, because dic stays null until then. The named properties index dic
 * directly, so a missing asset throws a KeyNotFoundException, while Get_Dic returns null instead.
 * CurNumPair pairs one of these currencies with an amount and leaves formatting to the currency
 * itself.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;



[System.Serializable]
public class CurNumPair
{
    public data_currency_element currency;
    /// <summary>
    /// Stored as an ObscuredDouble; the constructors assign plain doubles to it through the type's
    /// implicit conversion.
    /// </summary>
    public ObscuredDouble num;

    public CurNumPair()
    {
        currency = null;
        num = 0;
    }

    public CurNumPair(data_currency_element currency, double num)
    {
        this.currency = currency;
        this.num = num;
    }

    /// <summary>
    /// Needs a non-null currency, which the parameterless constructor does not provide.
    /// </summary>
    public string toStringFormat(bool withIcon)
    {
        return currency.toStringFormat(num, withIcon);
    }
}

public class data_currency
{
    public data_currency()
    {
    }

    /// <summary>
    /// Null until Set_Dic runs; each Set_Dic call replaces the whole dictionary.
    /// </summary>
    public Dictionary<string, data_currency_element> dic { get; private set; }

    public void Set_Dic()
    {
        // Loads every asset of this type found under the path, in no guaranteed order.
        Object[] ddd = Resources.LoadAll("SO/currency", typeof(data_currency_element));
        dic = new Dictionary<string, data_currency_element>();
        foreach (Object d in ddd)
        {
            data_currency_element d1 = (data_currency_element)d;
            // When two assets share a name, the first one loaded is kept and later ones are
            // skipped, so the result depends on load order.
            if (!dic.ContainsKey(d1.name))
                dic.Add(d1.name, d1);
        }

    }


    public data_currency_element Get_Dic(string name)
    {
        // Unlike the named properties, an unknown name gives null here rather than an exception.
        if (!dic.ContainsKey(name))
            return null;

        return dic[name];
    }

    public data_currency_element diamond
    {
        get
        {
            // Each property expects an asset with exactly this name to have been loaded by
            // Set_Dic.
            return dic["cur_diamond"];
        }
    }
    public data_currency_element potion
    {
        get
        {
            return dic["cur_potion"];
        }
    }
    public data_currency_element autosell
    {
        get
        {
            return dic["cur_autosell"];
        }
    }
    public data_currency_element gem
    {
        get
        {
            return dic["cur_gem"];
        }
    }
    public data_currency_element gold
    {
        get
        {
            return dic["cur_gold"];
        }
    }
    public data_currency_element buff
    {
        get
        {
            return dic["cur_buff"];
        }
    }
    public data_currency_element amber
    {
        get
        {
            return dic["cur_amber"];
        }
    }
    public data_currency_element dimension
    {
        get
        {
            return dic["cur_dimension"];
        }
    }
    public data_currency_element mastery
    {
        get
        {
            return dic["cur_mastery"];
        }
    }
    public data_currency_element mana
    {
        get
        {
            return dic["cur_mana"];
        }
    }
    public data_currency_element essence
    {
        get
        {
            return dic["cur_essence"];
        }
    }
    public data_currency_element trace
    {
        get
        {
            return dic["cur_trace"];
        }
    }
    public data_currency_element vip
    {
        get
        {
            return dic["cur_vip"];
        }
    }
}
