/*
 * Shows the status of "place_special_002". Refresh runs on UI and per-second refresh events while
 * the object is enabled. It shows the charge countdown, or, once the charge is ready, the
 * configured rate as a percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_special_002 : MonoBehaviour {
    public player_place_element myPlace {
        get {
            return player.ins.place.dic["place_special_002"];
        }
    }

    public Transform pos_effect;

    public Candlelight.UI.HyperText text_time;
    public Candlelight.UI.HyperText text_ready;

    int time_left;

    private void OnEnable() {
        Refresher.UI.AddListener(Refresh);
        Refresher.Sec.AddListener(Refresh);
        this.Refresh();
    }

    private void OnDisable() {
        Refresher.UI.RemoveListener(Refresh);
        Refresher.Sec.RemoveListener(Refresh);
    }

    void Refresh() {
        this.time_left = this.myPlace.charge_time_left;
        if (this.time_left > 0) {
            this.text_time.gameObject.SetActive(true);
            this.text_ready.gameObject.SetActive(false);
            this.text_time.text = stringFormat.sec_toTime(this.time_left);
        }
        else {
            this.text_time.gameObject.SetActive(false);
            this.text_ready.gameObject.SetActive(true);
            
            float rate = data.ins.setting.place_special_002_rate;

            // A rate of 0.25 shows "25" followed by a smaller percent sign in rich-text size tags.
            this.text_ready.text = string.Format("{0}<size=30>%</size>", rate * 100f);
        }
    }

    public void Help() {
        ui.ins.popup.Add_tutorial("tutorial_special_002");
    }
}
