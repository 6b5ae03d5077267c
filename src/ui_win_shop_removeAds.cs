/*
 * Hides its panel when the player setting removeAd is true. This is checked on enable once the
 * player is loaded, and on each global UI refresh.
 */
using UnityEngine;

public class ui_win_shop_removeAds : MonoBehaviour
{
    public GameObject panel;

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

    public void Refresh_UI()
    {
        panel.SetActive(!player.ins.setting.removeAd);
    }
}
