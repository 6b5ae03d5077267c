/*
 * Lets the player choose how many potions to spend. Open stores the play callback and reward
 * calculator, limits the slider, and resets it to zero. Each slider change updates the count text
 * and previews the first reward entry. Play asks for confirmation before calling the callback with
 * the chosen count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class ui_win_alchemy : ui_win_base
{
    // From External
    Action<int> action;
    Func<int, List<CurNumPair>> reward_calculator;

    // From Internal
    public Slider slider_potion;
    public Button button_play;

    public Text text_num;

    public Image img_reward;
    public Text text_reward;

    int potion_max = 50;

    // From External
    public data_tutorial_element tutorial;

    public void Open(Action<int> action, Func<int, List<CurNumPair>> reward_calculator)
    {
        gameObject.SetActive(true);

        this.action = action;
        this.reward_calculator = reward_calculator;

        // The cap is the smaller of potions owned and 50: 120 owned gives 50, 7 gives 7, 0 gives
        // 0.
        slider_potion.maxValue = Mathf.Min((int)player.ins.currency.potion.num, potion_max);
        slider_potion.value = 0;

        OnSlider_potion();
    }

    public void OnSlider_potion()
    {
        // Play stays disabled at zero potions.
        button_play.interactable = slider_potion.value > 0;

        text_num.text = slider_potion.value.ToString();

        List<CurNumPair> list = reward_calculator((int)slider_potion.value);
        reward_text = list;
    }

    List<CurNumPair> reward_text
    {
        set
        {
            // Shows the first entry's icon and its amount rounded down.
            img_reward.sprite = value[0].currency.icon;
            text_reward.text = stringFormat.get_language("alert_currency_get", Math.Floor(value[0].num));
        }
    }

    public void OnClick_play()
    {
        if (action != null)
        {
            // The count is copied before the windows close, so the confirmation callback uses the
            // amount chosen here.
            int num = (int)slider_potion.value;
            ui.ins.warning.Add(
                "warning_place_special_alchemy",
                "continue",
                "cancel",
                () => { action(num); },
                num, (int)player.ins.currency.potion.num
                );

            ui.ins.window.CloseAll();
        }
    }

    public void OnClick_Tutorial()
    {
        ui.ins.popup.Add_tutorial(tutorial.name);
    }
}
