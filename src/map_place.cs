using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A place's marker on the world map: its name, the rank it opens at while locked, and a click that
/// goes there as a shortcut does.
/// </summary>
public class map_place : SimplePool_element<data_place_element>
{
    public Text text_name;
    public Text text_lock;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public override void Instantiate()
    {
        gameObject.name = Data.name;
        transform.localPosition = new Vector3(Data.position.x, Data.position.y, transform.localPosition.z);
        Refresh_UI();
    }

    void Refresh_UI()
    {
        text_name.text = stringFormat.get_language(Data.name);
        text_lock.gameObject.SetActive(!Data.isInteractable);
        text_lock.text = stringFormat.need_rank(Data.rank, text_lock.fontSize);
    }

    /// <summary>
    /// A locked place, or the one the ship is at, answers with an alert.
    /// </summary>
    public void Click()
    {
        if (!Data.isInteractable) { ui.ins.alert.alert("alert_place_notyet", true); return; }
        if (player.ins.ship.isPlace(Data)) { ui.ins.alert.alert("alert_place_ishere", true); return; }
        player.ins.ship.SmartMove(Data);
    }
}
