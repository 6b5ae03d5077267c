using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One relic entry: icon, name, level and stat, with a level-up button that spends the relic's item.
/// </summary>
public class ui_bottom_page_gem_cell : SimplePool_element<data_relic_element>
{
    public Image img_icon;

    public Text text_title;
    public Text text_info;

    public Text text_lv;

    public ui_button button_upgrade;

    public override void Instantiate()
    {
        Refresh_UI();
    }

    void Refresh_UI()
    {
        player_relic_element player_elmt = player.ins.relic.Get_element(Data);

        img_icon.sprite = Data.icon;

        text_title.text = stringFormat.get_language(Data.name);
        text_lv.text = string.Format("<quad class=\"lv\"> {0}", player_elmt.lv);
        // The stat text gets the relic's stat as a percentage, e.g. 0.05 shows as 5.
        text_info.text = stringFormat.get_language(string.Format("stat_{0}", Data.name), player_elmt.Get_stat_now() * 100);

        button_upgrade.interactable = !player_elmt.isLvMax;
    }

    public void OnClick_Upgrade()
    {
        // A full UI refresh follows so the level, stat and item counts update.
        player.ins.relic.Get_element(Data).Add_withItem(transform.position, false);
        Refresher.UI.Invoke();
    }
}
