/*
 * Shows one place's upgrade card and handles its buttons. Refresh_UI runs on each Refresher.UI
 * broadcast and picks the normal or disabled panel from place.isInteractable. The click handlers
 * move the ship, refund the place's levels after a confirmation, or teleport. Of these, only the
 * refund confirmation fires Refresher.UI itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_amber_cell : MonoBehaviour
{
    public data_place_element place;

    public GameObject panel_normal;
    public GameObject panel_disabled;

    public Text text_name;
    public Text text_info;
    public Text text_lv;
    public Text text_need;
    public Text text_needRank;

    public ui_button button_refund;

    #region Unity function
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded) { Refresh_UI(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    #endregion

    void Refresh_UI()
    {
        if (place.isInteractable)
        {
            panel_normal.SetActive(true);
            panel_disabled.SetActive(false);

            player_place_element player_elmt = player.ins.place.Get_dic(place);

            text_name.text = stringFormat.get_language(place.name);
            text_lv.text = player_elmt.lv_now.ToString();
            text_info.text = player_elmt.Get_Stat_Info();

            // Below the current level cap, the next cost is computed from the current lv, so lv 3
            // gives Calculate(3). At the cap, the card shows the rank needed to raise it.
            if (player_elmt.lv < place.upgrade_manager.lv_max_now)
            {
                text_need.text = string.Format("{0} : {1}", stringFormat.get_language("next"), data.ins.currecny.amber.toStringFormat(place.upgrade_manager.upgrade_cost_formular.Calculate((int)player_elmt.lv), true));
            }
            else
            {
                text_need.text = string.Format("{0} {1}", stringFormat.get_quad("locked"), stringFormat.need_rank(place.upgrade_manager.next_rank_needed, text_need.fontSize));
            }

            // The refund button is hidden at lv 0.
            button_refund.gameObject.SetActive(player_elmt.lv > 0);
        }
        else
        {
            panel_normal.SetActive(false);
            panel_disabled.SetActive(true);
            text_needRank.text = string.Format("<size=11><green>等级</green></size> {0}", place.rank);
        }
    }

    public void Click_ShortCut()
    {
        if (place == null) { return; }
        // The guards run in order, and each one alerts and stops: first a place that isn't
        // interactable yet, then the place the ship is already at.
        if (!place.isInteractable) { ui.ins.alert.alert("alert_place_notyet", true); return; }
        if (player.ins.ship.isPlace(place)) { ui.ins.alert.alert("alert_place_ishere", true); return; }

        player.ins.ship.SmartMove(place);
    }

    public void Click_Refund()
    {
        // The refund amount is read before the dialog so that the dialog can show it; the refund
        // itself runs only if the player confirms.
        CurNumPair refund = player.ins.place.dic[place.name].Refund_need;

        ui.ins.warning.Add("warning_place_refund", "continue", "cancel",
            () =>
            {
                player.ins.place.dic[place.name].Refund();
                Refresher.UI.Invoke();
            },
            refund.toStringFormat(true));
    }

    public void Click_Portal()
    {
        player.ins.ship.Portal(place);
    }
}
