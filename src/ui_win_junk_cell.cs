/*
 * Shows one currency's icon and the player's amount against its maximum, redrawn on each UI
 * refresh.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_junk_cell : MonoBehaviour {

    public Image img_icon;
    public Text text_num;

    public data_currency_element currency;

    player_currency_element _element = null;
    player_currency_element element
    {
        get
        {
            // Looked up by name on first read and then cached for the life of the component.
            if (_element == null)
            {
                _element = player.ins.currency.Get_dic(currency.name);
            }
            return _element;
        }
    }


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

    void Refresh_UI()
    {
        img_icon.sprite = currency.icon;
        // Renders, for example, 5<size=12> / 20</size>, with the maximum in smaller text.
        text_num.text = string.Format("{0}<size=12> / {1}</size>", element.num, element.element.max);

    }


}
