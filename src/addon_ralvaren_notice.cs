using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class addon_ralvaren_notice
{
    public addon_ralvaren_notice()
    {
    }
    public void Connect()
    {
        addon.ins.ralvaren.Get_Notice(parse_notice, null);
    }
    public void parse_notice(JSONNode notice_root)
    {
        JSONNode notice = this[notice_root];

        receive_gift(notice);

    }
    [System.Runtime.CompilerServices.IndexerName("platform_notice")]
    JSONNode this[JSONNode notice_root]
    {
        get
        {
            // Tester mode takes priority over god mode. Otherwise the live branch is used.
            if (Main.ins.BuildOptions.TesterMod)
            {
                return notice_root["testermod"];
            }
            else if (godmod.ins.isGodmod)
            {
                return notice_root["godmod"];
            }
            else
            {
                return notice_root["live"];
            }
        }
    }
    void receive_gift(JSONNode notice)
    {
        JSONNode gifts = notice["gift"];
        int last_gift_number = player.ins.www.last_gift_received;
        // Each gift number is compared with the marker as it was before the loop. Example: marker
        // 5 with keys 4, 7, 6 mails 7 and 6, and leaves the marker at the highest, 7.
        foreach (string str in gifts.Keys)
        {
            // A non-numeric key throws here and stops the remaining gifts.
            int gift_number = int.Parse(str);
            if (gift_number > last_gift_number)
            {
                string title = gifts[str]["info"][addon_setting.lang_type_string];
                foreach (string str_key in gifts[str]["reward"].Keys)
                {
                    int num = gifts[str]["reward"][str_key].AsInt;
                    player.ins.mail.Add(new CurNumPair(data.ins.currecny.Get_Dic(str_key), num), title);
                }
                player.ins.www.last_gift_received = Mathf.Max(player.ins.www.last_gift_received, gift_number);
                Refresher.UI.Invoke();
            }
        }
    }



}
