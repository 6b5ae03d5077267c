/*
 * Share window that offers a one-time reward of 200 diamonds for sharing. player.sharestate drives
 * it: while the state is not shared, the window shows the reward text, and once shared, any
 * refresh closes the window. Each share button schedules give_reward one second later, then opens
 * a link chosen by language.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_share : ui_win_base
{
    const string twitter_jp = "https://goo.gl/wci1jr";
    const string facebook_hanja = "https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fwww.facebook.com%2FSYNORIO%2Fvideos%2F1424602580967123%2F&quote=";
    const string facebook_eng = "https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fwww.facebook.com%2FSYNORIO%2Fvideos%2F1424604840966897%2F&quote=";

    public Text text_reward;

    public ui_button button_twitter;
    public ui_button button_facebook;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh);

        // Opening the window moves a player from before_share to share_cancelled; other states are kept.
        if (player.ins.sharestate == player.share_state.before_share)
        {
            player.ins.sharestate = player.share_state.share_cancelled;
        }

        this.Refresh();
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh);
    }

    void Refresh()
    {
        // Runs on enable and on each global refresh, so the refresh fired by give_reward closes
        // the window.
        if (player.ins.sharestate != player.share_state.shared)
        {
            this.text_reward.text = stringFormat.get_language("reward") + " : " + data.ins.currecny.diamond.toStringFormat(200, true);
        }
        else
        {
            ui.ins.window.Close();
        }
    }

    public void Onclick_Twitter()
    {
        stringFormat.lang_type lang = addon_setting.language;
        string url = string.Empty;

        switch (lang)
        {
            case stringFormat.lang_type.jp:
                url = twitter_jp;
                break;
        }

        if (player.ins.sharestate != player.share_state.shared)
        {
            // Unity's Invoke calls give_reward by its name string, so renaming that method stops
            // the reward.
            Invoke("give_reward", 1f);
        }

        addon.ins.url.Open(url);
    }

    public void Onclick_Facebook()
    {
        stringFormat.lang_type lang = addon_setting.language;
        string url = string.Empty;

        // jp, ch and tw share one link; en, kr and any other language use the other.
        switch (lang)
        {
            case stringFormat.lang_type.jp:
            case stringFormat.lang_type.ch:
            case stringFormat.lang_type.tw:
                url = facebook_hanja;
                break;

            case stringFormat.lang_type.en:
            case stringFormat.lang_type.kr:
            default:
                url = facebook_eng;
                break;
        }

        if (player.ins.sharestate != player.share_state.shared)
        {
            Invoke("give_reward", 1f);
        }

        addon.ins.url.Open(url);
    }

    void give_reward()
    {
        // Checked again so that two clicks within the delay grant only one reward. The state is
        // set to shared before the 200 diamonds are added and the global refresh fires.
        if (player.ins.sharestate != player.share_state.shared)
        {
            player.ins.sharestate = player.share_state.shared;
            player.ins.currency.Add(new CurNumPair(data.ins.currecny.diamond, 200), Vector3.zero, true);
            Refresher.UI.Invoke();
        }
    }
}
