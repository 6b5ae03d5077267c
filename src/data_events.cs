/*
 * Loads event assets from the Resources path SO/events and drops any flagged prevent_load. It then
 * looks them up by name or by whether they are active on a given date. LoadAll must run before any
 * lookup, because the lookups read list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;



public class data_events
{
    public List<data_events_element> list;

    public void LoadAll()
    {
        list = Resources.LoadAll("SO/events", typeof(data_events_element)).Cast<data_events_element>().ToList();
        list = list.Where(element => element.prevent_load != true).ToList();
    }
    /// <summary>
    /// When withPrefix is true the name already carries the events_ prefix; otherwise the prefix is
    /// added, so fair becomes events_fair.
    /// </summary>
    public data_events_element Get_element(string name, bool withPrefix)
    {
        if (withPrefix)
            return Get_element(name);
        else
            return Get_element(string.Format("events_{0}", name));
    }
    public data_events_element Get_element(string name)
    {
        // First throws if no loaded element has this name.
        return list.Where(l => l.name == name).First();
    }
    public List<data_events_element> Get_element_byDate(System.DateTime datetime)
    {
        return list.Where(l => l.isOn(datetime)).ToList();
    }


}
