// Stand-in for SimpleJSON (the "_Ex" copy): a plain value (string, number, true/false or null).
using System.Text;

namespace SimpleJSON_Ex
{
    internal class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool, Null }

        private string text;
        private Kind kind;

        internal JSONData(string value)
        {
            text = value ?? "";
            kind = value == null ? Kind.Null : Kind.String;
        }

        internal JSONData(string text, Kind kind)
        {
            this.text = text;
            this.kind = kind;
        }

        public override string Value { get { return text; } }

        internal override void SetData(string text, Kind kind)
        {
            this.text = text;
            this.kind = kind;
        }

        internal override void Write(StringBuilder sb)
        {
            switch (kind)
            {
                case Kind.String: WriteString(sb, text); break;
                case Kind.Null: sb.Append("null"); break;
                default: sb.Append(text); break;
            }
        }
    }
}
