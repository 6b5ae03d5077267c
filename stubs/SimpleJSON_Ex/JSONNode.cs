// Stand-in for SimpleJSON (the "_Ex" copy): a JSON tree with a parser and a writer.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON_Ex
{
    /// <summary>
    /// A node of the tree. A key or index that is not there answers a missing node: it equals null,
    /// reads as "", 0 or false, and assigning through it creates the missing chain.
    /// </summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(null, null); }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(null, null); }
            set { }
        }

        public virtual void Add(JSONNode item) { }

        public virtual int Count { get { return 0; } }

        /// <summary>A copy of the keys, so the tree may be changed while they are walked.</summary>
        public virtual IEnumerable<string> Keys { get { return new List<string>(); } }

        public virtual string Value { get { return ""; } }

        /// <summary>True for a placeholder of a key or index that is not there.</summary>
        internal virtual bool IsMissing { get { return false; } }

        /// <summary>Puts a plain value in this node's place (values change in place, missing nodes get created).</summary>
        internal virtual void SetData(string text, JSONData.Kind kind) { }

        public int AsInt
        {
            get
            {
                int i;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                double d;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)d;
                return 0;
            }
            set { SetData(value.ToString(CultureInfo.InvariantCulture), JSONData.Kind.Number); }
        }

        public float AsFloat
        {
            get
            {
                float f;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
            }
            set { SetData(value.ToString("R", CultureInfo.InvariantCulture), NumberKind(value)); }
        }

        public double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0d;
            }
            set { SetData(value.ToString("R", CultureInfo.InvariantCulture), NumberKind(value)); }
        }

        public bool AsBool
        {
            get
            {
                bool b;
                if (bool.TryParse(Value, out b)) return b;
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0d;
            }
            set { SetData(value ? "true" : "false", JSONData.Kind.Bool); }
        }

        // Infinity and NaN have no JSON number form, so they are kept as strings (AsDouble still reads them).
        private static JSONData.Kind NumberKind(double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value) ? JSONData.Kind.String : JSONData.Kind.Number;
        }

        /// <summary>Reads JSON text; empty text gives a missing node.</summary>
        public static JSONNode Parse(string json)
        {
            return JSONParser.Parse(json);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal abstract void Write(StringBuilder sb);

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsMissing;
            JSONNode bn = b as JSONNode;
            bool bNull = b == null || (!ReferenceEquals(bn, null) && bn.IsMissing);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
