/*
 * Starts a cloud load warning for a typed user id, which is prefilled with the current social id
 * on each enable; an empty field is ignored.
 */
using UnityEngine;

public class ui_win_daerisave_testerLoad : ui_win_base {

    public UnityEngine.UI.InputField inputfield_userid;

    void OnEnable()
    {
		inputfield_userid.text = addon.ins.social.id;
    }


    public void Submit()
    {
        if (string.IsNullOrEmpty(inputfield_userid.text))
        {
            return;
        }

        addon.ins.ralvaren.Cloud_Load_Warn(inputfield_userid.text);
    }
}
