/*
 * Updates the skill button from the mana currency on every Refresher.UI broadcast. The button is
 * usable only once mana is unlocked, the label shows mana rounded down, and img_noice shows when
 * mana is full.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ui_bottom_button_skill : MonoBehaviour
{
    public ui_button_selectable button;
    public Text text_skill_mana;
    public Image img_noice;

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
        button.interactable = data.ins.currecny.mana.check_currency_unlocked();
        text_skill_mana.text = System.Math.Floor(player.ins.currency.mana.num).ToString();

        // Full means num at or above element.max: with a max of 50, a num of 50 shows the marker
        // and 49.9 does not.
        if (player.ins.currency.mana.num >= player.ins.currency.mana.element.max)
        {
            img_noice.gameObject.SetActive(true);
        }
        else
        {
            img_noice.gameObject.SetActive(false);
        }
    }
}
