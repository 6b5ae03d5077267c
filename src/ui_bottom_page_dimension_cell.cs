/*
 * Renders one enhance entry as a pooled cell and upgrades it on click. All drawing happens in
 * Refresh_UI, which is reached only through the Instantiate override, and it looks up the player's
 * matching element by Data each time. After an upgrade the cell fires Refresher.UI so the rest of
 * the UI updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_dimension_cell : SimplePool_element<data_enhance_element>
{
    public Image img_icon;

    public Text text_title;
    public Text text_info;

    public Text text_lv;

    public ui_button button_upgrade;
    public Text text_upgrade;

    public override void Instantiate()
    {
        Refresh_UI();
    }

    void Refresh_UI()
    {
        player_enhance_element player_elmt = player.ins.enhance.Get_element(Data);

        img_icon.sprite = Data.icon;

        text_title.text = stringFormat.get_language(Data.name);
        if (player_elmt.lv > 0)
        {
            text_lv.text = string.Format("<quad class=\"lv\"> {0}", player_elmt.lv);
        }
        else
        {
            text_lv.text = "<quad class=\"locked\">";
        }
        string key = string.Format("info_{0}", Data.name);
        // The language entry info_<name> gets the buff factor as a percentage, so a factor of 0.05
        // passes 5.
        text_info.text = stringFormat.get_language(key, (float)Data.upgrade_manager.buff_stat_formular.factor * 100);

        if (player_elmt.lv < Data.upgrade_manager.lv_max_now)
        {
            button_upgrade.interactable = true;
            // The cost is priced in the formula's own currency_type, with the current level as its
            // input.
            text_upgrade.text = Data.upgrade_manager.upgrade_cost_formular.currency_type.toStringFormat(Data.upgrade_manager.upgrade_cost_formular.Calculate((int)player_elmt.lv), true);
        }
        else
        {
            button_upgrade.interactable = false;
            text_upgrade.text = string.Format("{0} {1}", stringFormat.get_quad("locked"), stringFormat.need_rank(Data.upgrade_manager.next_rank_needed, text_upgrade.fontSize));
        }
    }

    public void OnClick_Upgrade()
    {
        player.ins.enhance.Get_element(Data).Upgrade();
        Refresher.UI.Invoke();
    }
}
