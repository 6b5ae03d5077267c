/*
 * Gives "place_special_003" its player record and an effect position, and Help opens its tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_special_003 : MonoBehaviour {
    public player_place_element myPlace {
        get {
            return player.ins.place.dic["place_special_003"];
        }
    }

    public Transform pos_effect;

    public void Help() {
        ui.ins.popup.Add_tutorial("tutorial_special_003");
    }
}
