/*
 * Offers a fixed trade of one currency amount for another behind a confirmation dialog. Start
 * fills only the labels and the icon that are assigned. Click_Button queues a warning whose action
 * performs the trade once it is confirmed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_currency_exchange : MonoBehaviour
{
    public CurNumPair currency_from;
    public CurNumPair currency_target;
    public Text text_currency_from;
    public Image img_currency_target;
    public Text text_currency_target;

    // Use this for initialization
    void Start()
    {
        if (text_currency_from != null) { text_currency_from.text = currency_from.toStringFormat(true); }
        if (img_currency_target != null) { img_currency_target.sprite = currency_target.currency.icon; }
        if (text_currency_target != null) { text_currency_target.text = currency_target.toStringFormat(false); }
    }

    public void Click_Button()
    {
        System.Action warning_action = () =>
        {
            // Balances are looked up when the player confirms, not when the dialog opens, so the
            // checks see the current amounts.
            player_currency_element cur_from = player.ins.currency.Get_dic(currency_from.currency.name);
            player_currency_element cur_target = player.ins.currency.Get_dic(currency_target.currency.name);

            if (!cur_from.Can_Use(currency_from.num)) { ui.ins.alert.alert("alert_no_currency", true); return; }
            if (!cur_target.Can_Add(currency_target.num)) { ui.ins.alert.alert("alert_max", true); return; }

            // Both checks pass before either balance changes, so a failed check leaves both
            // currencies untouched.
            cur_from.Use(currency_from.num);
            cur_target.Add(currency_target.num, transform.position);

            Refresher.UI.Invoke();
        };

        ui.ins.warning.Add("warning_buy_simple", "continue", "cancel", warning_action, currency_from.toStringFormat(true), currency_target.toStringFormat(true));
    }
}
