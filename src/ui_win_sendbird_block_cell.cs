/*
 * One banned-user row: it keeps id and nickname for the unban action and shows the nickname in
 * blue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_sendbird_block_cell : MonoBehaviour
{
    public Text text_message;
    public GameObject button_ban;

    private string id;
    private string nickname;
    private string text;

    public void Refresh(string id, string nickname)
    {
        this.id = id;
        this.nickname = nickname;

        this.text_message.text = string.Format("<blue>{0}</blue>", nickname);
    }

    public void Click_UnBan()
    {
        // Only the continue callback removes the ban; the nickname is passed to the warning.
        ui.ins.warning.Add("warning_sendbird_ban_cancel", "continue", "cancel", delegate ()
        {
            addon.ins.sendbird.Remove_Ban(id);
        }, nickname);
    }
}
