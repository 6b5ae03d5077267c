/*
 * Runs a spin-the-wheel minigame for "place_special_000". Run checks that the player data is
 * loaded and the place has a charge, then starts IE_Run. IE_Run spins circle to a landing angle
 * stored on the place, plus whole extra turns, and pays mastery currency for the slice it lands
 * on. The angle eases in with Lerp, with a minimum step per frame, and a tick sound plays every 30
 * degrees or so. On landing, the coroutine pays, records, uses the charge, rolls the next angle
 * and saves. While the object is enabled, Refresh_Sec runs each second and shows the charge
 * countdown or "Ready".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_special_000 : MonoBehaviour {
    public enum State {
        idle = 0,
        running = 1,
    }

    public Transform circle;
    public int[] scores;
    public float move_round_mult;
    public float move_speed_div;
    public float move_speed_min;
    private player_place_element _myplace;
    private player_place_element myPlace {
        get {
            if (this._myplace == null)
            {
                this._myplace = player.ins.place.dic["place_special_000"];
            }
            return this._myplace;
        }
    }

    /// <summary>
    /// Set for the whole spin so Run cannot start a second one on top of it.
    /// </summary>
    bool isRunning;

    public Candlelight.UI.HyperText text_time;

    int time_left;
    public void Run() {
        if (this.isRunning) return;
        if (!player.isLoaded) return;
        if (!this.myPlace.charge_isReady) {
            ui.ins.alert.alert("alert_no_charge", true);
            return;
        }

        // The landing angle is rolled ahead of time and kept on the place; it is truncated to an
        // int here.
        this.StartCoroutine(IE_Run((int)this.myPlace.rand));

    }

    IEnumerator IE_Run(float target) {
        this.isRunning = true;
        this.Refresh_Sec();

        Vector3 eu = this.circle.localEulerAngles;
        // The spin starts from the current angle taken modulo 360, so 370 becomes 10.
        float angle_now = eu.z % 360;

        // With a target of 90 and move_round_mult 3, the target becomes 1170: three full turns,
        // then 90.
        target += 360f * this.move_round_mult;

        sound.ins.Play_Sfx("sfx_swing_down");

        float mul_tic = 0;

        while (true) {
            // An exact match is reachable because the snap further down sets angle_now to target.
            if (angle_now == target) {
                sound.ins.Play_Sfx("sfx_fx_event");
                // The slice width uses integer division. With 4 scores, each slice is 90 degrees;
                // 1170 % 360 = 90, and 90 / 90 gives slice 1.
                int score_index = (int)(Mathf.Abs(target) % 360 / (360 / this.scores.Length));
                // A base score of 100 at craft_lv 2 with mult 0.5 pays 100 × 2 = 200.
                double value = this.scores[score_index] * (1f + this.myPlace.craft_lv * (this.myPlace.craft as data_craft_element_special).mult);
                ui.ins.alert.alert("alert_currency_get", false, data.ins.currecny.mastery.toStringFormat(value));

                player.ins.currency.mastery.Add(value, this.circle.position);
                player.ins.record.Add_num("record_place_special_000");
                this.myPlace.Use_charge();

                this.myPlace.Set_Rand_int(0, 360);

                player.ins.Save();
                Refresher.UI.Invoke();

                this.isRunning = false;
                break;
            }

            float angle_temp = Mathf.Lerp(angle_now, target, Time.deltaTime / this.move_speed_div);
            // When Lerp's step falls below move_speed_min, the angle moves by move_speed_min
            // instead, capped at the distance left so it never passes the target.
            if (angle_temp - angle_now < this.move_speed_min) {
                angle_temp = angle_now + Mathf.Min(target - angle_now, this.move_speed_min);
            }

            // The tick counter adds up the degrees turned and resets to zero after passing 30,
            // dropping any remainder.
            mul_tic += angle_temp - angle_now;
            if (mul_tic > 30f) {
                sound.ins.Play_Sfx("sfx_tic_pos");
                mul_tic = 0;
            }

            angle_now = angle_temp;
            if (Mathf.Abs(angle_now - target) < this.move_speed_min) {
                angle_now = target;
            }

            eu.z = angle_now;
            this.circle.localEulerAngles = eu;
            yield return null;
        }
    }

    private void OnEnable() {
        Refresher.Sec.AddListener(Refresh_Sec);
        Refresh_Sec();
    }
    private void OnDisable() {
        Refresher.Sec.RemoveListener(Refresh_Sec);
        // Deactivating stops a spin before it pays or uses the charge, so the wheel may spin again.
        this.isRunning = false;
    }

    void Refresh_Sec() {
        this.time_left = this.myPlace.charge_time_left;
        if (this.time_left > 0) {
            this.text_time.text = stringFormat.sec_toTime(this.time_left);
        }
        else if (this.isRunning) {
            this.text_time.text = string.Empty;
        }
        else {
            this.text_time.text = string.Empty;
            this.text_time.text = "Ready";
        }
    }

    public void Help() {
        ui.ins.popup.Add_tutorial("tutorial_special_000");
    }
}
