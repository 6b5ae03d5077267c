// Stand-in for SimpleJSON (the "_Ex" copy): a JSON object, keys kept in the order they were added.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON_Ex
{
    public class JSONClass : JSONNode
    {
        private readonly List<string> order = new List<string>();
        private readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                return items.TryGetValue(key, out node) ? node : new JSONLazyCreator(this, key);
            }
            set
            {
                if (!ReferenceEquals(value, null) && value.IsMissing)
                {
                    // Storing a missing node means storing nothing.
                    if (items.Remove(key)) order.Remove(key);
                    return;
                }
                if (!items.ContainsKey(key)) order.Add(key);
                items[key] = ReferenceEquals(value, null) ? new JSONData(null) : value;
            }
        }

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= order.Count) return new JSONLazyCreator(null, null);
                return items[order[index]];
            }
            set
            {
                if (index >= 0 && index < order.Count) this[order[index]] = value;
            }
        }

        public override int Count { get { return order.Count; } }

        public override IEnumerable<string> Keys { get { return new List<string>(order); } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < order.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, order[i]);
                sb.Append(':');
                items[order[i]].Write(sb);
            }
            sb.Append('}');
        }
    }
}
