/*
 * One fish slot: shows the icon and the caught level when the player's count for that fish is
 * above zero. Otherwise it shows a lock and disables the button. Clicking opens the fish popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_win_rewards_fish_cell : MonoBehaviour {

    data_fish_element fish;

    public HyperText text_lv;
    public Image img_icon;
    public GameObject img_locked;
	
    public void Refresh(data_fish_element fish)
    {
        this.fish = fish;
        img_icon.sprite = data.ins.fish.dic[fish.name].icon;

        // A missing key and a zero count both show as locked.
        if (player.ins.fish.dic.ContainsKey(fish) && player.ins.fish.dic[fish] > 0)
        {
            img_icon.gameObject.SetActive(true);
            img_locked.SetActive(false);
            GetComponent<ui_button>().interactable = true;
            text_lv.text = string.Format("<quad class=\"lv\"> {0}", player.ins.fish.dic[fish]);
        }
        else
        {
            img_icon.gameObject.SetActive(false);
            img_locked.SetActive(true);
            GetComponent<ui_button>().interactable = false;
            text_lv.text = string.Empty;
        }

    }

    public void OnClick()
    {
        // Reads the count by direct key; locked cells have their button disabled.
        ui.ins.popup.Add_Fish(fish, ui_popup.State.none, player.ins.fish.dic[fish]);
    }
}
