/*
 * Drives the amber page, a ui_win_base window. The essence object follows its unlock state on each
 * Refresher.UI broadcast, while the farm gauge and glow are set every frame in Update, apart from
 * the broadcast.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class ui_bottom_page_amber : ui_win_base
{
    public GameObject obj_essence;

    public Image img_farm;
    public Image img_farm_glow;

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
        obj_essence.SetActive(player.ins.currency.essence.element.check_currency_unlocked());
    }

    void Update()
    {
        img_farm.fillAmount = (float)(player.ins.farm.reward_time_need / player.ins.farm.reward_time_max);
        img_farm_glow.gameObject.SetActive(player.ins.farm.reward_isFull);
    }

    public void Click_Amber()
    {
        // The n0 format prints the amount rounded, with group separators and no decimals, so
        // 12345.6 shows as 12,346 under an English culture.
        ui.ins.alert.alert("alert_print", true, string.Format("<quad class=\"amber\"> {0:n0}", player.ins.currency.amber.num));
    }
}
