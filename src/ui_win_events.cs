using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class ui_win_events : ui_win_base {

    public Transform event_parent;

    data_events_element events;
    GameObject event_prefab;


    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        var now = addon.ins.www.events_skin;
        // Compares by reference: an unchanged event keeps its instance, and a change to null
        // destroys the old one and shows nothing.
        if (events != now)
        {
            events = now;
            if(event_prefab != null)
            {
                Destroy(event_prefab);
            }
            if(events != null)
            {
                event_prefab = Instantiate(events.prefab_ui);
                event_prefab.transform.SetParent(event_parent, false);
            }
        }
    }

}
