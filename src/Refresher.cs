using UnityEngine.Events;

/// <summary>
/// Game-wide events: Save/Load ask every player part to write/read its section of player.ins.json,
/// UI redraws, Skin re-applies skins, Initiate resets run-time state after a load, Sec ticks once a
/// game second (player_time).
/// </summary>
public static class Refresher
{
    public static UnityEvent Save = new UnityEvent();
    public static UnityEvent Load = new UnityEvent();
    public static UnityEvent UI = new UnityEvent();
    public static UnityEvent Skin = new UnityEvent();
    public static UnityEvent Initiate = new UnityEvent();
    public static UnityEvent Sec = new UnityEvent();
}
