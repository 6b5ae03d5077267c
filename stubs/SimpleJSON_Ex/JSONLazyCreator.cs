// Stand-in for SimpleJSON (the "_Ex" copy): the placeholder for a key or index that is not there.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON_Ex
{
    /// <summary>
    /// Equals null and reads empty until something is assigned through it; then it puts a new
    /// object, array or value under its key in its owner (creating the owner too if that is missing)
    /// and from then on stands for that node. Without an owner nothing is ever created.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode owner;
        private readonly string key; // null: append to the owner as an array
        private JSONNode made;

        internal JSONLazyCreator(JSONNode owner, string key)
        {
            this.owner = owner;
            this.key = key;
        }

        private void Place(JSONNode node)
        {
            made = node;
            if (key != null) owner[key] = node;
            else owner[-1] = node;
        }

        // Without an owner the new node goes nowhere, and this stays missing.
        private JSONNode Make<T>() where T : JSONNode, new()
        {
            if (ReferenceEquals(owner, null)) return new T();
            if (ReferenceEquals(made, null)) Place(new T());
            return made;
        }

        public override JSONNode this[string k]
        {
            get { return ReferenceEquals(made, null) ? new JSONLazyCreator(this, k) : made[k]; }
            set { Make<JSONClass>()[k] = value; }
        }

        public override JSONNode this[int index]
        {
            get { return ReferenceEquals(made, null) ? new JSONLazyCreator(this, null) : made[index]; }
            set { Make<JSONArray>()[index] = value; }
        }

        public override void Add(JSONNode item)
        {
            Make<JSONArray>().Add(item);
        }

        public override int Count { get { return ReferenceEquals(made, null) ? 0 : made.Count; } }

        public override IEnumerable<string> Keys { get { return ReferenceEquals(made, null) ? new List<string>() : made.Keys; } }

        public override string Value { get { return ReferenceEquals(made, null) ? "" : made.Value; } }

        internal override bool IsMissing { get { return ReferenceEquals(made, null); } }

        internal override void SetData(string text, JSONData.Kind kind)
        {
            if (ReferenceEquals(owner, null)) return;
            if (ReferenceEquals(made, null)) Place(new JSONData(text, kind));
            else made.SetData(text, kind);
        }

        internal override void Write(StringBuilder sb)
        {
            if (ReferenceEquals(made, null)) sb.Append("null");
            else made.Write(sb);
        }
    }
}
