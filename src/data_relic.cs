/*
 * Loads every relic asset from Resources/SO/relic into list. There are no lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class data_relic
{
    public List<data_relic_element> list { get; private set; }

    public void LoadAll()
    {
        list = Resources.LoadAll("SO/relic", typeof(data_relic_element)).Cast<data_relic_element>().ToList();
    }
}
