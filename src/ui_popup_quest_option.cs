using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line in the quest popup. It shows a done mark, or a shortcut button when the line is not
/// done and has a place. Click_shortcut sends the ship to that place and first handles a dimension
/// mismatch.
/// </summary>
public class ui_popup_quest_option : MonoBehaviour {

    public Text text_option;
    public GameObject obj_done;
    public GameObject button_shortcut;

    data_place_element place;
    bool player_at_target_dimension;

    public void Refresh(string info, bool isdone, data_place_element place, bool player_at_target_dimension) {

        this.place = place;
        this.player_at_target_dimension = player_at_target_dimension;

        text_option.text = "· " + info;

        obj_done.SetActive(isdone);
        button_shortcut.SetActive(!isdone && this.place != null);
    }

    public void Click_shortcut() {

        if (place == null) {
            return;
        }

        // If the player is in the base dimension, the trip is redirected to the special portal
        // place. Otherwise the ship portals back and stops there. The place field stays
        // overwritten with the portal until the next Refresh.
        if (!player_at_target_dimension) {

            if (player.ins.dimension.is_base_dimension()) {
                ui.ins.alert.alert("alert_need_to_go_parallel_dimension", true);
                place = data.ins.place.dic["place_special_portal"];
            } else {
                ui.ins.alert.alert("alert_need_to_go_base_dimension", true);
                player.ins.ship.Portal(player.ins.dimension.solid_other_dimension);
                return;
            }
        }

        // The move is refused when the place is not interactable yet or the ship is already there.
        if (!place.isInteractable) {
            ui.ins.alert.alert("alert_place_notyet", true);
            return;
        }
        if (player.ins.ship.isPlace(place)) {
            ui.ins.alert.alert("alert_place_ishere", true);
            return;
        }
        sound.ins.Play_Sfx("sfx_pop_neg");
        player.ins.ship.Set_Place(place, false);
    }
}
