/*
 * Sends the typed coupon code to addon.ins.ralvaren.Coupon_Request and clears the field; an empty
 * field sends nothing.
 */
using UnityEngine;

public class ui_win_coupon : ui_win_base
{
    public UnityEngine.UI.InputField inputfield_coupon;

    public void Submit()
    {
        var code = inputfield_coupon.text;

        if (string.IsNullOrEmpty(code))
        {
            return;
        }

        addon.ins.ralvaren.Coupon_Request(code, true);
        inputfield_coupon.text = string.Empty;
    }
}
