/*
 * Offers an amber reward for watching an ad while the legend bonus timer is running. Update shows
 * the remaining seconds each frame and moves to the next popup once the timer is zero or below.
 * Open calls Update at once, so the text is filled before the first frame, and an already expired
 * timer skips the popup right away.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ui_popup_legend : MonoBehaviour {

    double num_amber;
    public const int POTION_NUM = 2;
    Vector3 effect_pos;

    public Text text_popup_legend_amber;
    public Text text_popup_legend_time;
    public Text text_popup_legend_button;

    public void Open(double num_amber, Vector3 effect_pos) {
        gameObject.SetActive(true);

        this.num_amber = num_amber;
        this.effect_pos = effect_pos;

        text_popup_legend_button.text = stringFormat.get_language("popup_legend_button_ads");
        text_popup_legend_amber.text = stringFormat.get_language("popup_legend_amber", stringFormat.bigNum_toString(num_amber));
        Update();
    }

    void Update() {
        if (game.ins.fish.time_legend_bonus > 0f) {
            // "f0" shows the remaining time rounded to whole seconds.
            text_popup_legend_time.text = stringFormat.get_language("popup_legend_time", game.ins.fish.time_legend_bonus.ToString("f0"));
        } else {
            ui.ins.popup.Next();
            return;
        }
    }

    public void Click() {
        // The timer is checked again when the ad callback runs, so an expired offer pays nothing.
        // Zeroing the timer after paying makes the reward one-time and lets Update advance the
        // popup on its next frame.
        Action rwd = () => {
            if (game.ins.fish.time_legend_bonus > 0f) {
                player.ins.currency.amber.Add(num_amber, effect_pos);
                game.ins.fish.time_legend_bonus = 0f;
            }
        };
        addon.ins.ads.Show(rwd);
    }
}
