/*
 * One chat message row that shows the text and offers a ban button for messages from other
 * identified users.
 */
using UnityEngine;
using UnityEngine.UI;
using SendBird;
using System;

public class ui_win_sendbird_cell : MonoBehaviour
{
    public Text text_message;
    public GameObject button_ban;

    private string id;
    private string nickname;
    private string text;

    public void Refresh(string text, string id, string nickname)
    {
        this.text = text;
        this.id = id;
        this.nickname = nickname;

        this.text_message.text = text;
        // The ban button is visible only for a non-empty sender id that differs from the local id.
        this.button_ban.SetActive(!String.IsNullOrEmpty(id) && id != addon.ins.sendbird.id);
    }

    public void Click_Ban()
    {
        // The same two checks guard the click itself. The ban is added only from the
        // confirmation's continue callback.
        if(String.IsNullOrEmpty(id))
        {
            return;
        }
        if(id == addon.ins.sendbird.id)
        {
            return;
        }
        

        ui.ins.warning.Add("warning_sendbird_ban", "continue", "cancel", delegate()
        {
            addon.ins.sendbird.Add_Ban(id, nickname);
        }, nickname);
    }
}
