// Stand-in for SimpleJSON (the "_Ex" copy): the reader of JSON text.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON_Ex
{
    internal class JSONParser
    {
        private readonly string s;
        private int pos;

        private JSONParser(string s) { this.s = s; }

        internal static JSONNode Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return new JSONLazyCreator(null, null);
            JSONParser p = new JSONParser(json);
            JSONNode node = p.ReadValue();
            p.SkipSpace();
            if (p.pos < p.s.Length) throw p.Error("unexpected text after the end");
            return node;
        }

        private FormatException Error(string what)
        {
            return new FormatException("JSON parse: " + what + " at " + pos);
        }

        private void SkipSpace()
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        private char Peek()
        {
            SkipSpace();
            if (pos >= s.Length) throw Error("unexpected end");
            return s[pos];
        }

        private void Expect(char c)
        {
            if (Peek() != c) throw Error("expected '" + c + "'");
            pos++;
        }

        private JSONNode ReadValue()
        {
            char c = Peek();
            if (c == '{') return ReadObject();
            if (c == '[') return ReadArray();
            if (c == '"') return new JSONData(ReadString());
            return ReadBare();
        }

        private JSONNode ReadObject()
        {
            JSONClass obj = new JSONClass();
            Expect('{');
            if (Peek() == '}') { pos++; return obj; }
            while (true)
            {
                if (Peek() != '"') throw Error("expected a key");
                string key = ReadString();
                Expect(':');
                obj[key] = ReadValue();
                char c = Peek();
                pos++;
                if (c == '}') return obj;
                if (c != ',') throw Error("expected ',' or '}'");
            }
        }

        private JSONNode ReadArray()
        {
            JSONArray arr = new JSONArray();
            Expect('[');
            if (Peek() == ']') { pos++; return arr; }
            while (true)
            {
                arr.Add(ReadValue());
                char c = Peek();
                pos++;
                if (c == ']') return arr;
                if (c != ',') throw Error("expected ',' or ']'");
            }
        }

        private string ReadString()
        {
            pos++; // opening quote
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (pos >= s.Length) throw Error("unterminated string");
                char c = s[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (pos >= s.Length) throw Error("unterminated string");
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length) throw Error("bad \\u escape");
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                        break;
                    default: sb.Append(e); break; // \" \\ \/
                }
            }
        }

        // Numbers, true, false and null.
        private JSONNode ReadBare()
        {
            int start = pos;
            while (pos < s.Length && ",:]}".IndexOf(s[pos]) < 0 && !char.IsWhiteSpace(s[pos])) pos++;
            string token = s.Substring(start, pos - start);
            if (token == "true" || token == "false") return new JSONData(token, JSONData.Kind.Bool);
            if (token == "null") return new JSONData(null);
            double d;
            if (token.Length > 0 && (token[0] == '-' || char.IsDigit(token[0])) && double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return new JSONData(token, JSONData.Kind.Number);
            pos = start;
            throw Error("unexpected '" + token + "'");
        }
    }
}
