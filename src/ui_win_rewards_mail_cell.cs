/*
 * One mail entry showing its reward icon, amount, text and date; clicking hands it to
 * player.ins.mail.Use along with this cell's position.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class ui_win_rewards_mail_cell : SimplePool_element<player_mail_element> {

    public Image img_icon;
    public Text text_num;
    public Text text_info;
    public Text text_date;

    public override void Instantiate()
    {
        img_icon.sprite = Data.reward.currency.icon;
        text_num.text = Data.reward.currency.toStringFormat(Data.reward.num, false, true);
        text_info.text = Data.text;
        // Month/day, then a four-digit year.
        text_date.text = Data.time.ToString("M/d, yyyy");
    }

    public void Click()
    {
        player.ins.mail.Use(Data, transform.position);
    }


}
