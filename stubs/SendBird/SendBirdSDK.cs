// Stand-in for the SendBird chat SDK: a small chat whose lines are kept in GAME_SERVER_PATH; each message sent comes back at once through the handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using SendBird.Model;

namespace SendBird
{
    public class ChannelEventArgs : EventArgs
    {
        internal ChannelEventArgs(Channel channel) { Channel = channel; }

        public Channel Channel { get; }
    }

    public class MessageModelEventArgs : EventArgs
    {
        internal MessageModelEventArgs(MessageModel message) { Message = message; }

        public MessageModel Message { get; }
    }

    public class SendBirdExceptionEventArgs : EventArgs
    {
        internal SendBirdExceptionEventArgs(Exception exception) { Exception = exception; }

        public Exception Exception { get; }
    }

    /// Only OnConnect, OnError and OnMessageReceived are ever raised here.
    public class SendBirdEventHandler
    {
        public EventHandler<ChannelEventArgs> OnConnect, OnChannelLeft;
        public EventHandler<SendBirdExceptionEventArgs> OnError;
        public EventHandler<MessageModelEventArgs> OnMessageReceived, OnBroadcastMessageReceived, OnSystemMessageReceived;
        public EventHandler<EventArgs> OnAllDataReceived, OnMessageDelivery;
    }

    public static class SendBirdSDK
    {
        /// <summary>One kept line of a channel, with its sender.</summary>
        private class Line
        {
            public string id { get; set; }
            public string name { get; set; }
            public string message { get; set; }
        }

        private static string appId;
        private static Sender user;
        private static Channel joined;
        private static SendBirdEventHandler handler;
        private static bool connected;

        public static void Init(string appId) { SendBirdSDK.appId = appId; }

        public static void Login(string userId, string userName) { user = new Sender(userId, userName); }

        public static void Join(string channelUrl) { joined = new Channel(channelUrl); }

        public static void SetEventHandler(SendBirdEventHandler eventHandler) { handler = eventHandler; }

        /// <summary>Connects to the joined channel and reports OnConnect, or OnError when init, login or join is missing.</summary>
        public static void Connect()
        {
            if (appId == null || user == null || joined == null)
            {
                connected = false;
                handler?.OnError?.Invoke(null, new SendBirdExceptionEventArgs(new InvalidOperationException("SendBird: Init, Login and Join come before Connect")));
                return;
            }
            connected = true;
            handler?.OnConnect?.Invoke(null, new ChannelEventArgs(joined));
            // The channel's earlier lines, from whoever sent them, as the service delivers them on connect.
            List<Line> lines;
            if (Load().TryGetValue(joined.url, out lines))
                foreach (Line line in lines)
                    handler?.OnMessageReceived?.Invoke(null, new MessageModelEventArgs(new Message(new Sender(line.id, line.name), line.message)));
        }

        /// <summary>The "server": every channel's lines by channel url, in sendbird_state.json beside the game server's state.</summary>
        private static string StatePath() { return Path.Combine(Path.GetDirectoryName(Server.GameServer.StatePath()), "sendbird_state.json"); }

        private static Dictionary<string, List<Line>> Load()
        {
            return File.Exists(StatePath()) ? JsonSerializer.Deserialize<Dictionary<string, List<Line>>>(File.ReadAllText(StatePath())) : new Dictionary<string, List<Line>>();
        }

        public static void Disconnect() { connected = false; }

        /// <summary>Posts to the joined channel; the message comes back through OnMessageReceived at once.</summary>
        public static void SendMessage(string message)
        {
            if (!connected) return;
            Message m = new Message(user, message);
            // Kept for whoever connects to the channel later.
            var channels = Load();
            List<Line> lines;
            if (!channels.TryGetValue(joined.url, out lines)) channels[joined.url] = lines = new List<Line>();
            lines.Add(new Line { id = user.id, name = user.name, message = message });
            Directory.CreateDirectory(Path.GetDirectoryName(StatePath()));
            File.WriteAllText(StatePath(), JsonSerializer.Serialize(channels, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            handler?.OnMessageReceived?.Invoke(null, new MessageModelEventArgs(m));
        }
    }
}
