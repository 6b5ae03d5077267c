/*
 * Editor view that loads all place and hidden assets once on Awake. On Refresh, it shows through
 * two pools only those whose rank does not exceed the slider's value. Save asks child components
 * to handle Save_Map.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;



public class editor_map : MonoBehaviour {
    public SimplePool<data_place_element>  pool_place;
    public SimplePool<data_hidden_element> pool_hidden;

    public GameObject prefab_place;
    public GameObject prefab_hidden;

    public Transform parent_place;
    public Transform parent_hidden;

    List<data_place_element>  place;
    List<data_hidden_element> hidden;



    public  Slider slider_rank;
    public  Text   text_rank;

    public void Awake() {
        place  = Resources.LoadAll("SO/place" , typeof(data_place_element)).Cast<data_place_element>().ToList();
        hidden = Resources.LoadAll("SO/hidden", typeof(data_hidden_element)).Cast<data_hidden_element>().ToList();

        pool_place  = new SimplePool<data_place_element>(prefab_place, parent_place,true);
        pool_hidden = new SimplePool<data_hidden_element>(prefab_hidden, parent_hidden,true);
    }

    public void   Refresh() {
        // The slider value is truncated to an int, so 3.7 becomes 3; rank 3 entries are then shown
        // and rank 4 entries are not.
        var rank = (int)slider_rank.value;
        text_rank.text = rank.ToString();

        var place_filtered  = place.Where(p=> (int)p.rank <= rank).ToList();
        var hidden_filtered = hidden.Where(p=> (int)p.rank <= rank).ToList();

        pool_place.Use_withList(place_filtered);
        pool_hidden.Use_withList(hidden_filtered);

    }

    public void Save() {
        // BroadcastMessage reaches this object and all its descendants that have a Save_Map
        // method.
        this.BroadcastMessage("Save_Map");
    }

}
