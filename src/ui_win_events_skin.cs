/*
 * Event shop panel for one data_events_element: Awake fills a pooled grid with the event's skins,
 * and Refresh_UI shows the time left, the player's event currency and a bundle offer for skins not
 * yet owned. Click_potion trades event currency for a potion after a confirmation. Click_IAP buys
 * the bundle that the last refresh stored in iap_now.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class ui_win_events_skin : MonoBehaviour {

    /// <summary>
    /// Event currency spent per potion; it is shown as the price and checked before spending.
    /// </summary>
    public const int POTION_EVENTS_PRICE = 500;
    public data_events_element events;

    public Image img_currency;
    public Text text_currency;
    public Transform cell_parent;
    public GameObject cell_prefab;
    SimplePool<data_skin_element> cells;

    public Transform cell_potion;
    public Text text_potion_price;

    public Text text_iap;
    data_iap_element iap_now = null;
    public GameObject obj_iap;

    public Text text_iap_price_unSale;
    public Text text_iap_price;
    public Text text_iap_info;

    public Text text_date;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    player_currency_element currency_player
    {
        get
        {
            // Looked up on each access by the name of the event currency.
            return player.ins.currency.Get_dic(events.currency.name);
        }
    }


    void Awake()
    {
        cells = new SimplePool<data_skin_element>(cell_prefab, cell_parent, false);
        // Needs events to be assigned before Awake; the grid is built once, not on each refresh.
        cells.Use_withList(events.skins);

        // Keeps the potion cell after all of the spawned skin cells.
        cell_potion.SetAsLastSibling();
    }

    void Refresh_UI()
    {
        text_potion_price.text = events.currency.toStringFormat(POTION_EVENTS_PRICE, true);
        var now = System.DateTime.Now.ToUniversalTime();
        var finish_time = events.date_end.Get_DateTime(now.Year);
        // The extra minute rounds the shown minutes up: 2 days, 3 h, 4 min 30 s left displays as
        // 2, 3 and 5.
        var left_time = finish_time - now + new System.TimeSpan(0, 1, 0);
        text_date.text = stringFormat.get_language("events_date", left_time.Days, left_time.Hours, left_time.Minutes);
        text_iap.text = stringFormat.get_language(events.name + "_iap");
        img_currency.sprite = events.currency.icon;
        text_currency.text = string.Format("{0}<size=12> / {1}</size>", currency_player.num, events.currency.max);

        // Skins of this event that the player does not own; their count picks the product, so 3
        // gives iap_event_003.
        var iap_skins = events.skins.Except(player.ins.skin.list).ToList();
        var iap_count = iap_skins.Count;
        if (iap_count > 0)
        {
            iap_now = data.ins.iap.Get_element(string.Format("iap_event_{0:000}", iap_count));
            // Shows the price scaled by 10/6 as the undiscounted figure, so a price of 6 shows 10;
            // n0 rounds to a whole number with group separators.
            text_iap_price_unSale.text = ((iap_now.localizedPrice / 6) * 10m).ToString("n0");
            text_iap_price.text = iap_now.localizedPriceString;
            obj_iap.SetActive(true);
            text_iap_info.text = stringFormat.get_language("events_iap_num", iap_count);
        }
        else
        {
            // Everything is owned: no offer is shown and Click_IAP does nothing.
            iap_now = null;
            obj_iap.SetActive(false);
        }
    }

    public void Click_potion()
    {
        var action = (System.Action)(() =>
        {
            // Both checks run inside the confirmed action, so they see the balances at the time of
            // confirmation.
            if (!currency_player.Can_Use(POTION_EVENTS_PRICE))
            {
                ui.ins.alert.alert("alert_no_currency", true);
                return;
            }
            if (!player.ins.currency.potion.Can_Add(1))
            {
                ui.ins.alert.alert("alert_max_potion_consume", true);
                return;
            }
            currency_player.Use(POTION_EVENTS_PRICE);
            player.ins.currency.potion.Add(1, Vector3.zero, true);
            Refresher.UI.Invoke();
        });
        ui.ins.warning.Add("warning_buy", "continue", "cancel", action, events.currency.toStringFormat(POTION_EVENTS_PRICE, true));
    }

    public void Click_tutorial()
    {
        ui.ins.popup.Add_tutorial("tutorial_events");
    }

    public void Click_IAP() {
		Click_IAP_NonChina ();
	}
	void Click_IAP_China() {

		var email = player.ins.loadEmail ();
		if (string.IsNullOrEmpty (email)) {
			ui.ins.window.paymentwall_email.GetComponent<ui_win_shopEmail> ().onSubmitAction = () =>  {
				if (iap_now != null) {
					addon.ins.iap.Purchase (iap_now);
				}
			};
			ui.ins.window.paymentwall_email.gameObject.SetActive (true);
		} else {
			if (iap_now != null) {
				addon.ins.iap.Purchase (iap_now);
			}
		}

	}
	void Click_IAP_NonChina() {
		if (iap_now != null) {
			addon.ins.iap.Purchase (iap_now);
		}
	}


}
