// Stand-in for SimpleJSON (the "_Ex" copy): a JSON array; setting index -1 (or past the end) appends.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON_Ex
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= list.Count) return new JSONLazyCreator(this, null);
                return list[index];
            }
            set
            {
                if (!ReferenceEquals(value, null) && value.IsMissing) return;
                JSONNode node = ReferenceEquals(value, null) ? new JSONData(null) : value;
                if (index < 0 || index >= list.Count) list.Add(node);
                else list[index] = node;
            }
        }

        public override void Add(JSONNode item)
        {
            this[-1] = item;
        }

        public override int Count { get { return list.Count; } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }
}
