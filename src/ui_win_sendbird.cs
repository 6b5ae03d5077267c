using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat window over addon_sendbird: a room typed by the player on the Korean channel, one cell a
/// message, the loading window while connecting. Closing disconnects. On a China build the China
/// chat window opens instead.
/// </summary>
public class ui_win_sendbird : ui_win_base
{
    public InputField inputfield_room;
    public InputField inputfield_message;
    public ui_win_sendbird_loading loading;

    public GameObject cell_prefab;
    public Transform cell_parent;

    List<ui_win_sendbird_cell> cells = new List<ui_win_sendbird_cell>();
    int ver_shown = -1;

    /// <summary>
    /// Which build this window is for; the other build's window hands over to its twin.
    /// </summary>
    protected virtual bool isChina { get { return false; } }

    void OnEnable()
    {
        ver_shown = -1;
        Connect();
    }

    void OnDisable()
    {
        addon.ins.sendbird.Disconnect();
        loading.gameObject.SetActive(false);
    }

    /// <summary>
    /// Polls the add-on: the loading window follows isConnecting, and the list redraws when ver
    /// moves on.
    /// </summary>
    void Update()
    {
        // Swapped here rather than in OnEnable, where Unity refuses to deactivate the object.
        if (Main.ins.BuildOptions.China_Build != isChina)
        {
            Close();
            if (isChina) ui.ins.window.sendbird_global.gameObject.SetActive(true);
            else ui.ins.window.sendbird_china.gameObject.SetActive(true);
            return;
        }

        loading.gameObject.SetActive(addon.ins.sendbird.isConnecting);

        if (ver_shown != addon.ins.sendbird.ver)
        {
            ver_shown = addon.ins.sendbird.ver;
            Refresh();
        }
    }

    /// <summary>
    /// The Korean channel needs a room; with none typed, addon_sendbird does nothing.
    /// </summary>
    protected virtual void Connect()
    {
        addon.ins.sendbird.Connect(inputfield_room.text, addon_sendbird.KOREAN);
    }

    /// <summary>
    /// Joins the room now in the room field, leaving the one before.
    /// </summary>
    public void Click_Connect()
    {
        addon.ins.sendbird.Disconnect();
        Connect();
    }

    /// <summary>
    /// Sends only while connected; an empty field does nothing.
    /// </summary>
    public void Click_Send()
    {
        var message = inputfield_message.text;
        if (string.IsNullOrEmpty(message)) return;
        if (!addon.ins.sendbird.isConnected) return;

        addon.ins.sendbird.Send(message);
        inputfield_message.text = string.Empty;
    }

    /// <summary>
    /// Cells only grow, as in ui_win_sendbird_block; those past the message count are hidden.
    /// </summary>
    void Refresh()
    {
        var messages = addon.ins.sendbird.list_message;
        int target_cells_count = messages.Count;

        while (cells.Count < target_cells_count)
        {
            GameObject instance = Instantiate(cell_prefab) as GameObject;
            instance.transform.SetParent(cell_parent, false);
            cells.Add(instance.GetComponent<ui_win_sendbird_cell>());
        }

        for (int i = 0; i < cells.Count; i++)
        {
            if (i < target_cells_count)
            {
                cells[i].gameObject.SetActive(true);
                cells[i].Refresh(messages[i].text, messages[i].id, messages[i].nickname);
            }
            else
            {
                cells[i].gameObject.SetActive(false);
            }
        }
    }
}
