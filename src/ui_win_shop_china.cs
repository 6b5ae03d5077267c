/*
 * Button hook that starts a purchase with a null product.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_shop_china : MonoBehaviour
{
    public void open_xsolla()
    {
        addon.ins.iap.Purchase(null);
    }
}
