using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

/// <summary>
/// Skin popup: shows a skin, and lets the player buy it (buy: its price; events: the event
/// currency), equip it once owned, or preview it. Closing moves the popup queue on.
/// </summary>
public class ui_popup_skin : MonoBehaviour
{
    public enum State { none, buy, events }

    public HyperText text_name;
    public HyperText text_info;
    public HyperText text_price;
    public Image img_icon;

    public GameObject button_buy;
    public GameObject button_equip;
    public GameObject img_equipped;

    data_skin_element skin;
    State state;

    public void Open(data_skin_element skin, State state)
    {
        gameObject.SetActive(true);

        this.skin = skin;
        this.state = state;

        Refresh_UI();
    }

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    /// <summary>
    /// Event skins are paid in their event's currency at its skin price; the others at their own
    /// price.
    /// </summary>
    CurNumPair price
    {
        get
        {
            if (state == State.events)
            {
                return new CurNumPair(skin.events.currency, skin.events.skin_price);
            }
            return skin.price;
        }
    }

    bool isOwned
    {
        get { return player.ins.skin.list.Contains(skin); }
    }

    void Refresh_UI()
    {
        if (skin == null) return;

        text_name.text = stringFormat.get_language(skin.name);
        text_info.text = player.ins.skin.stats_toString(skin);
        img_icon.sprite = skin.icon;

        bool canBuy = state != State.none && !isOwned;
        button_buy.SetActive(canBuy);
        if (canBuy)
        {
            text_price.text = price.toStringFormat(true);
        }

        bool equipped = isOwned && player.ins.skin.selected[skin.type] == skin;
        button_equip.SetActive(isOwned && !equipped);
        img_equipped.SetActive(equipped);
    }

    /// <summary>
    /// Asks first; the balance is checked when the player agrees.
    /// </summary>
    public void Click_Buy()
    {
        if (state == State.none || isOwned) return;

        var pair = price;
        ui.ins.warning.Add("warning_buy", "continue", "cancel", () =>
        {
            if (!player.ins.currency.Try_Use(pair)) return;
            player.ins.skin.Add(skin);
            Refresher.UI.Invoke();
        }, pair.toStringFormat(true));
    }

    public void Click_Equip()
    {
        if (!isOwned) return;

        player.ins.skin.selected[skin.type] = skin;
        Refresher.Skin.Invoke();
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// The preview goes on top of the queue; closing it comes back to this popup.
    /// </summary>
    public void Click_Preview()
    {
        ui.ins.popup.Add_Previes(skin);
    }

    public void Close()
    {
        ui.ins.popup.Next();
    }
}
