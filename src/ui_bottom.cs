/*
 * Keeps the bottom bar in step with player state. Refresh is subscribed to the shared Refresher.UI
 * event while the bar is enabled, and it also runs at once on enable when the player is loaded.
 * Each refresh rewrites the inventory count, the full and harbor icons, and whether the four
 * currency buttons are usable.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;

public class ui_bottom : MonoBehaviour
{
    public ui_button_selectable button_gem;
    public ui_button_selectable button_mastery;
    public ui_button_selectable button_amber;
    public ui_button_selectable button_dimension;

    public Text text_inven_size;
    public GameObject icon_harbor;
    public GameObject icon_invenFull;

    #region Unity function
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh);
        if (player.isLoaded) { Refresh(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh);
    }
    #endregion

    void Refresh()
    {
        text_inven_size.text = stringFormat.compare_now_max(player.ins.inven.item_list.Count, player.ins.inven.size_max, true);
        icon_invenFull.SetActive(player.ins.inven.isFull);
        // The harbor icon shows while the ship is at the harbor or at the place keyed
        // place_special_002.
        icon_harbor.SetActive(player.ins.ship.isHarbor || player.ins.ship.isPlace(data.ins.place.dic["place_special_002"]));

        button_gem.interactable = data.ins.currecny.gem.check_currency_unlocked();
        button_mastery.interactable = data.ins.currecny.mastery.check_currency_unlocked();
        button_amber.interactable = data.ins.currecny.amber.check_currency_unlocked();
        button_dimension.interactable = data.ins.currecny.dimension.check_currency_unlocked();
    }
}
