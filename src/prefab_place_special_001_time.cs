/*
 * Shows the round timer on a card that flips. Set_timer_text rewrites the label only when the
 * formatted time changes and decides whether the timer side should show. Update eases the Y
 * rotation toward 180 when the timer shows and toward zero otherwise.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_special_001_time : MonoBehaviour {
    public Candlelight.UI.HyperText text_time;

    string value_now;

    Vector3 rot_back = new Vector3(0, 180, 0);
    bool showTime;
    public void Set_timer_text(bool playing, int time) {
        // The timer hides only when no round is playing and no time is left; idle with 120 s left,
        // it still shows.
        this.showTime = !(!playing && time <= 0);

        string time_str = stringFormat.sec_toTime(time);
        if (this.value_now != time_str) {
            this.value_now = time_str;
            this.text_time.text = this.value_now;
        }
    }

    private void Update() {
        Vector3 target = Vector3.zero;
        if (this.showTime) {
            target = rot_back;
        }

        if (this.transform.localEulerAngles != target) {
            // Moves a share of the remaining angle each frame, at a rate of 3 per second.
            this.transform.localEulerAngles = Vector3.Lerp(this.transform.localEulerAngles, target, Time.deltaTime * 3);
        }
    }
}
