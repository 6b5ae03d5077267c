// Stand-in for the SendBird SDK's message model: channels, senders and the kinds of message.
namespace SendBird.Model
{
    public class Channel
    {
        internal Channel(string url) { this.url = url; name = url; }

        public string url { get; }
        public string name { get; }
    }

    public class Sender
    {
        internal Sender(string id, string name) { this.id = id; this.name = name; }

        internal string id { get; }
        public string name { get; }
    }

    public abstract class MessageModel
    {
        public string message { get; internal set; }
    }

    /// <summary>A user's message.</summary>
    public class Message : MessageModel
    {
        internal Message(Sender sender, string text) { this.sender = sender; message = text; }

        public Sender sender { get; }

        public string GetSenderId() { return sender.id; }
    }

    public class BroadcastMessage : MessageModel
    {
    }

    public class SystemMessage : MessageModel
    {
    }
}
