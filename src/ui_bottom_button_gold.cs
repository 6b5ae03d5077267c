/*
 * Shows the img_noice marker on the gold button while any upgrade is available, checking the rod
 * first and then each turret in order. It refreshes on every Refresher.UI broadcast, and on enable
 * once the player is loaded.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ui_bottom_button_gold : MonoBehaviour
{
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
        if (player.ins.character.rod_canUpgrade)
        {
            img_noice.gameObject.SetActive(true);
        }
        else
        {
            int size = player.ins.turret.Length;
            for (int i = 0; i < size; i++)
            {
                if (player.ins.turret[i].canUpgrade)
                {
                    img_noice.gameObject.SetActive(true);
                    // Stops at the first turret that can upgrade, so the hide step below is
                    // skipped.
                    return;
                }
            }

            img_noice.gameObject.SetActive(false);
        }
    }
}
