/*
 * One reward row in the infinite popup. It shows the reward's target level and skin icon. When the
 * reward is reached, the row dims to 0.3 alpha and shows the done mark. Rewards already at or
 * below the origin level start done and play no effects. Update watches the popup's rising lv_now,
 * and the first time it reaches this row's level, it marks the row done, plays a sound and flies
 * the skin and currency effects.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_infinite_reward_cell : SimplePool_element<data_fish_infinite_element.LvRewardPair>{

    public Text text_lv;
    public Image img_skin;
    public Image img_done;

    public CanvasGroup canvasGroup;

    public AudioClip sfx_done;

    bool _isDone;
    public bool isDone {
        get {
            return _isDone;
        }
        set {
            if (!value) {
                canvasGroup.alpha = 1f;
                img_done.gameObject.SetActive(false);
            } else {
                canvasGroup.alpha = 0.3f;
                img_done.gameObject.SetActive(true);
            }
            _isDone = value;
        }
    }

    public override void Instantiate() {
        text_lv.text = Data.target_level.ToString();
        if (Data.reward != null) {
            img_skin.sprite = Data.reward.icon;
        }

        int lv_origin = ui.ins.popup.infinite.lv_origin;
        // Marking already-reached rewards done here keeps Update from replaying their effects.
        isDone = Data.target_level <= lv_origin;
    }

    void Update() {

        // Once done, the row stops checking, so its effects fire only once until it is
        // instantiated again.
        if (isDone) {
            return;
        }

        if (Data.target_level <= ui.ins.popup.infinite.lv_now) {
            isDone = true;

            sound.ins.Play_Sfx(sfx_done);

            ui.ins.effect.Play(img_skin.sprite, img_skin.transform.position, ui.ins.effect.pos_skin.position, false);
            // One currency effect is played for each currency reward, starting from the skin
            // icon's position.
            for (int i = 0; i < Data.reward_currency.Count; i++) {
                ui.ins.effect.Play(Data.reward_currency[i].currency, Data.reward_currency[i].num, img_skin.transform.position, false);
            }
        }
    }
}
