/*
 * Runs an in-game chat on the SendBird SDK. Connect logs in with the social id and nickname, joins
 * a channel and installs handlers that turn incoming, broadcast and system messages into formatted
 * lines in a bounded message list. Chat text packs room, sender name and body into one string
 * separated by '<'. A per-user ban list filters received messages; it is kept as a JSON array in
 * PlayerPrefs, loaded on Start and saved on pause and quit. A coroutine polls reachability and
 * drops the connection when it changes, until a connection has succeeded once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SendBird.Model;
using UnityEngine;
using SendBird;

public class addon_sendbird : MonoBehaviour
{

    const string APP_ID = "YOUR_SENDBIRD_APP_ID";

    public const string KOREAN = "korean_android";
    public const string KOREAN_EVENT = "korean_event";
    public const string GMONLY = "<GMONLY>";

    const string QNA = "#QNA";
    /// <summary>
    /// Anonymous sender tag sent instead of the nickname in the QNA room. It is redrawn in the
    /// range 0 to 999999 on each Connect to that room and sent zero-padded, so 42 is sent as
    /// 000042.
    /// </summary>
    public int randomId = 0;

    public List<addon_sendbird_ban> list_ban = new List<addon_sendbird_ban>();
    int list_ban_max = 100;
    /// <summary>
    /// Upper bound for list_message; Add_Text trims the oldest entries beyond it. A value of 0
    /// removes every line as soon as it is added.
    /// </summary>
    public int list_message_max;
    [HideInInspector]
    public List<addon_sendbird_message> list_message = new List<addon_sendbird_message>();

    [HideInInspector]
    public string id { get { return addon.ins.social.id; } }
    /// <summary>
    /// Stays null until OnConnect fires, and Disconnect sets it back to null.
    /// </summary>
    public Channel channel { get; private set; } = null;
    public string room { get; private set; } = null;


    void Start()
    {
        Load();
        StartCoroutine(checkNetworkConnection());
    }

    void OnApplicationQuit()
    {
        Save();
        Disconnect();
    }

    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            Save();
        }
    }

    void Load()
    {
        // A missing key returns an empty string, which leaves the ban list empty. Otherwise each
        // array element becomes one ban entry.
        var json = PlayerPrefs.GetString("sendbird_ban");
        list_ban = new List<addon_sendbird_ban>();
        if (string.IsNullOrEmpty(json) == false)
        {
            var node = SimpleJSON_Ex.JSONNode.Parse(json);
            for (int i = 0, count = node.Count; i < count; i++)
            {
                list_ban.Add(new addon_sendbird_ban(node[i]));
            }
        }
    }

    void Save()
    {
        SimpleJSON_Ex.JSONNode node = new SimpleJSON_Ex.JSONArray();
        for (int i = 0, count = list_ban.Count; i < count; i++)
        {
            // On a SimpleJSON array, index -1 appends, so the saved entries keep their list order.
            node[-1] = list_ban[i].toJson;
        }
        PlayerPrefs.SetString("sendbird_ban", node.ToString());
    }

    public bool isConnecting { get; private set; }
    public bool isConnected { get; private set; }
    public void Connect(string room, string channel)
    {
		// The KOREAN channel carries several rooms, told apart by a room prefix, so joining it
		// without a room is refused. A missing id or nickname also returns before any state
		// changes.
		if (channel == KOREAN && string.IsNullOrEmpty(room))
			return;
		if (string.IsNullOrEmpty(id))
			return;

		if (string.IsNullOrEmpty(addon.ins.social.nickname))
			return;

		this.room = room;

		if (room == QNA)
		{
			randomId = UnityEngine.Random.Range(0, 1000000);
		}

		// The handler is installed after Init, Login and Join but before Connect, so the OnConnect
		// callback is already in place when the connection completes.
		SendBirdSDK.Init(APP_ID);
		SendBirdSDK.Login(id, addon.ins.social.nickname);
		SendBirdSDK.Join(channel);

		SendBirdEventHandler handler = new SendBirdEventHandler();

		handler.OnConnect = (sender, e) =>
		{
			list_message.Clear();
			this.channel = e.Channel;
			MyDebug.print(this.channel.url);
			// GMONLY and event channels announce the channel name. Every other channel announces
			// the room string passed to Connect.
			if (this.channel.url == GMONLY || this.channel.url == KOREAN_EVENT)
			{
				Add_Text("<blue>" + this.channel.name + "</blue> " + stringFormat.get_language("connected"));
			}
			else
			{
				Add_Text("<blue>" + room + "</blue> " + stringFormat.get_language("connected"));
			}
			isConnected = true;
			isConnecting = false;
			// After the first successful connect, the reachability coroutine no longer disconnects
			// on network changes.
			networkState_passCheck = true;
		};

		handler.OnError = (sender, e) =>
		{
			if (e.Exception != null)
			{
				Add_Text(e.Exception.StackTrace);
			}
			// An error resets both flags without calling the SDK's Disconnect.
			isConnected = false;
			isConnecting = false;
		};

		handler.OnChannelLeft = (sender, e) =>
		{
			Disconnect();
		};

		handler.OnMessageReceived = OnMessageRecieved;

		handler.OnBroadcastMessageReceived = (sender, e) =>
		{
			var message = e.Message as BroadcastMessage;
			Add_Text("<green>" + message.message + "</green>");
		};

		handler.OnSystemMessageReceived = (sender, e) =>
		{
			if (this.channel.url == addon_sendbird.KOREAN_EVENT)
			{
				var message = e.Message as SystemMessage;
				Add_Text("<green>" + message.message + "</green>");
			}
		};

		handler.OnAllDataReceived = (sender, e) =>
		{
		};

		handler.OnMessageDelivery = (sender, e) =>
		{
		};

		SendBirdSDK.SetEventHandler(handler);
		isConnecting = true;
		SendBirdSDK.Connect();
    }
    public void Disconnect()
    {
        // The SDK is called and a line is logged only when a connection was made or is pending.
        // The flags and room are reset either way, so repeated calls do no harm.
        if (isConnected || isConnecting)
        {
            SendBirdSDK.Disconnect();
            Add_Text("Disconnected");
        }
        isConnecting = false;
        isConnected = false;
        room = string.Empty;
        channel = null;
    }

    public void Send(string message)
    {
        // Replacing '<' stops user text from adding fields to the delimited format: 'a<b' is sent
        // as 'a b'.
        message = message.Replace('<', ' ');
        // GM 채널이면, randomID를, 일반(ota채널) 이면 nickname을 보냄.
        string nnOrRnid = addon.ins.social.nickname;

        if (room == QNA)
        {
            nnOrRnid = randomId.ToString("000000");
        }

        // The event channel sends sender<text. KOREAN sends room<sender<text, so room R, nickname
        // N and text hi give R<N<hi. Any other channel sends nothing.
        if (channel.url == KOREAN_EVENT)
        {
            SendBirdSDK.SendMessage(string.Format("{0}<{1}", nnOrRnid, message));
        }
        else if (channel.url == KOREAN)
        {
            SendBirdSDK.SendMessage(string.Format("{0}<{1}<{2}", room, nnOrRnid, message));
        }
    }
    public void OnMessageRecieved(object sender, MessageModelEventArgs e)
    {

        var message = e.Message as Message;
        var sender_id = message.GetSenderId();
        // Messages from banned senders are dropped before any parsing.
        if (Has_Ban(sender_id) == false)
        {
            if (channel.url == KOREAN)
            {
                var message_array = message.message.Split('<');
                // A message with three or more fields is shown only when its first field matches
                // the joined room. The GMONLY sender name marks operator text, which is shown in
                // green without a name. Shorter messages are shown only when they come from
                // GMONLY.
                if (message_array.Length > 2)
                {
					if (room == message_array[0])
                    {
						if(message.sender.name == GMONLY)
						{
							Add_Text("<green>" + message_array[2] + "</green>");
						}
						else
						{
							var nickname_str = message_array[1];
							Add_Text("<blue>" + nickname_str + ":</blue> " + message_array[2], sender_id, nickname_str);
						}
                    }
                }
                else
                {
					if (message.sender.name == GMONLY)
					{
						Add_Text("<green>" + message.message + "</green>");
					}
                }
            }
            else if (channel.url == KOREAN_EVENT)
            {
				if (message.sender.name == GMONLY)
				{
					Add_Text("<green>" + message.message + "</green>");
				}
				else
				{
					var message_array = message.message.Split('<');
					// On the event channel, field 0 is the sender name and field 1 is the text.
					Add_Text("<blue>" + message_array[0] + ":</blue> " + message_array[1], sender_id, message_array[0]);
				}
            }
        }
    }

    /// <summary>
    /// Incremented for each stored line, so a change in this value signals that list_message
    /// changed.
    /// </summary>
    public int ver { get; private set; }
    public void Add_Text(string text)
    {
        Add_Text(text, string.Empty, string.Empty);
    }
    public void Add_Text(string text, string id, string nickname)
    {
        // Empty or null text is ignored, and ver does not change.
        if (string.IsNullOrEmpty(text))
            return;

        list_message.Add(new addon_sendbird_message(id, nickname, text));
        // With a maximum of 50 and 51 stored lines, remove is 1, so the single oldest line is
        // dropped.
        var remove = list_message.Count - list_message_max;
        if (remove > 0)
            list_message.RemoveRange(0, remove);
        ver++;
    }


    bool networkState_passCheck = false;
    NetworkReachability networkState;
    IEnumerator checkNetworkConnection()
    {
        this.networkState = Application.internetReachability;

        while (true)
        {
            if (networkState_passCheck == false)
            {
                var nw_current = Application.internetReachability;
                if (this.networkState != nw_current)
                {
                    Disconnect();
                }
                this.networkState = nw_current;
            }
            else
            {
                networkState = Application.internetReachability;
            }

            // Polls every 10 seconds for as long as the coroutine runs.
            yield return new WaitForSeconds(10f);
        }
    }

    public void Add_Ban(string id, string nickname)
    {
        if (string.IsNullOrEmpty(id))
            return;

        if (Has_Ban(id))
            return;

        // The ban list is capped at 100 entries. Empty ids and duplicates return without any
        // alert.
        if (list_ban.Count >= list_ban_max)
        {
            ui.ins.alert.alert("alert_addon_sendbird_ban_max");
            return;
        }
        list_ban.Add(new addon_sendbird_ban(id, nickname));
        ui.ins.alert.alert("alert_addon_sendbird_ban");
    }
    public void Remove_Ban(string id)
    {
        // Only the first match is removed; the break also stops the foreach right after the list
        // is modified.
        foreach (var item in list_ban)
        {
            if (item.id == id)
            {
                list_ban.Remove(item);
                ui.ins.alert.alert("alert_addon_sendbird_ban_cancel");
                Refresher.UI.Invoke();
                break;
            }
        }
    }
    public bool Has_Ban(string id)
    {
        // An empty id never counts as banned, so system lines added without a sender are never
        // filtered.
        if (id == string.Empty)
            return false;
        foreach (var item in list_ban)
        {
            if (item.id == id)
            {
                return true;
            }
        }
        return false;
    }

}
