// Stand-in for the SendBird chat SDK: a small chat kept in memory; each message sent comes back at once through the handler.
using System;
using System.Collections.Generic;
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
        // The "server": every channel's messages, by channel url.
        private static readonly Dictionary<string, List<MessageModel>> channels = new Dictionary<string, List<MessageModel>>();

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
            if (!channels.ContainsKey(joined.url)) channels[joined.url] = new List<MessageModel>();
            connected = true;
            handler?.OnConnect?.Invoke(null, new ChannelEventArgs(joined));
        }

        public static void Disconnect() { connected = false; }

        /// <summary>Posts to the joined channel; the message comes back through OnMessageReceived at once.</summary>
        public static void SendMessage(string message)
        {
            if (!connected) return;
            Message m = new Message(user, message);
            channels[joined.url].Add(m);
            handler?.OnMessageReceived?.Invoke(null, new MessageModelEventArgs(m));
        }
    }
}
