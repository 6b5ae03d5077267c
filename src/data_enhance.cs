/*
 * Loads every enhance asset under SO/enhance in Resources and keeps them sorted by order.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class data_enhance
{
    public List<data_enhance_element> list { get; private set; }
    public void LoadAll()
    {
        list = Resources.LoadAll("SO/enhance", typeof(data_enhance_element)).Cast<data_enhance_element>().ToList();
        // OrderBy is stable, so equal order values keep their load order.
        list = list.OrderBy(x => x.order).ToList();
    }
}
