/// <summary>
/// The chat window of China builds: one shared channel, no room to type.
/// </summary>
public class ui_win_sendbird_china : ui_win_sendbird
{
    protected override bool isChina { get { return true; } }

    protected override void Connect()
    {
        addon.ins.sendbird.Connect(string.Empty, addon_sendbird.KOREAN_EVENT);
    }
}
