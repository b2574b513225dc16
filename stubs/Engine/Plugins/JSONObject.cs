// Stand-in for the socket.io plug-in's JSONObject: a small real JSON object model (objects keep
// their keys in order) with a parser and a writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SocketIO
{
    /// <summary>
    /// Holds any JSON value as one node: an object keeps its keys and values in the parallel keys
    /// and list, an array uses list alone, and a scalar sits in str, b or the private number.
    /// AddField appends to both lists, turning a NULL node into an object and ignoring any other
    /// non-object; the indexer answers null for a missing key or a non-object. Parse walks the text
    /// with one shared cursor that each helper advances and rejects trailing text, and ToString
    /// writes the tree back, floats added as single in float round-trip form and NaN or infinity as
    /// null.
    /// </summary>
    public class JSONObject
    {
        public enum Type
        {
            NULL,
            STRING,
            NUMBER,
            OBJECT,
            ARRAY,
            BOOL
        }

        public Type type;
        internal readonly List<JSONObject> list = new List<JSONObject>();
        double number;
        bool single;

        public List<string> keys = new List<string>();
        public string str;
        public bool b;

        public JSONObject(Type t)
        {
            type = t;
        }

        public JSONObject(Dictionary<string, string> dic)
        {
            type = Type.OBJECT;
            foreach (KeyValuePair<string, string> kv in dic)
            {
                AddField(kv.Key, kv.Value);
            }
        }

        public float n => (float)number;

        public float f => (float)number;

        public JSONObject this[string key]
        {
            get
            {
                int at = keys.IndexOf(key);
                return at >= 0 && type == Type.OBJECT ? list[at] : null;
            }
        }

        public bool HasField(string name)
        {
            return type == Type.OBJECT && keys.Contains(name);
        }

        public void AddField(string name, string val)
        {
            AddField(name, val == null ? new JSONObject(Type.NULL) : new JSONObject(Type.STRING) { str = val });
        }

        public void AddField(string name, int val)
        {
            AddField(name, new JSONObject(Type.NUMBER) { number = val });
        }

        public void AddField(string name, float val)
        {
            AddField(name, new JSONObject(Type.NUMBER) { number = val, single = true });
        }

        public void AddField(string name, bool val)
        {
            AddField(name, new JSONObject(Type.BOOL) { b = val });
        }

        public void AddField(string name, JSONObject obj)
        {
            if (type == Type.NULL)
            {
                type = Type.OBJECT;
            }
            if (type != Type.OBJECT)
            {
                return;
            }
            keys.Add(name);
            list.Add(obj ?? new JSONObject(Type.NULL));
        }

        public override string ToString()
        {
            var s = new StringBuilder();
            Write(s);
            return s.ToString();
        }

        void Write(StringBuilder s)
        {
            switch (type)
            {
                case Type.STRING:
                    WriteString(s, str);
                    break;
                case Type.NUMBER:
                    if (double.IsNaN(number) || double.IsInfinity(number))
                    {
                        s.Append("null");
                    }
                    else
                    {
                        s.Append(single ? ((float)number).ToString("R", CultureInfo.InvariantCulture) : number.ToString("R", CultureInfo.InvariantCulture));
                    }
                    break;
                case Type.BOOL:
                    s.Append(b ? "true" : "false");
                    break;
                case Type.OBJECT:
                    s.Append('{');
                    for (int k = 0; k < list.Count; k++)
                    {
                        if (k > 0)
                        {
                            s.Append(',');
                        }
                        WriteString(s, keys[k]);
                        s.Append(':');
                        list[k].Write(s);
                    }
                    s.Append('}');
                    break;
                case Type.ARRAY:
                    s.Append('[');
                    for (int k = 0; k < list.Count; k++)
                    {
                        if (k > 0)
                        {
                            s.Append(',');
                        }
                        list[k].Write(s);
                    }
                    s.Append(']');
                    break;
                default:
                    s.Append("null");
                    break;
            }
        }

        static void WriteString(StringBuilder s, string v)
        {
            s.Append('"');
            foreach (char c in v)
            {
                switch (c)
                {
                    case '"': s.Append("\\\""); break;
                    case '\\': s.Append("\\\\"); break;
                    case '\n': s.Append("\\n"); break;
                    case '\r': s.Append("\\r"); break;
                    case '\t': s.Append("\\t"); break;
                    case '\b': s.Append("\\b"); break;
                    case '\f': s.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            s.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            s.Append(c);
                        }
                        break;
                }
            }
            s.Append('"');
        }

        // Parses JSON text; throws FormatException on anything that is not JSON.
        internal static JSONObject Parse(string json)
        {
            int at = 0;
            JSONObject v = ParseValue(json, ref at);
            SkipSpace(json, ref at);
            if (at != json.Length)
            {
                throw new FormatException("JSON: unexpected text at " + at);
            }
            return v;
        }

        static void SkipSpace(string j, ref int at)
        {
            while (at < j.Length && char.IsWhiteSpace(j[at]))
            {
                at++;
            }
        }

        static JSONObject ParseValue(string j, ref int at)
        {
            SkipSpace(j, ref at);
            if (at >= j.Length)
            {
                throw new FormatException("JSON: unexpected end");
            }
            char c = j[at];
            if (c == '{')
            {
                var o = new JSONObject(Type.OBJECT);
                at++;
                SkipSpace(j, ref at);
                if (at < j.Length && j[at] == '}')
                {
                    at++;
                    return o;
                }
                while (true)
                {
                    SkipSpace(j, ref at);
                    string key = ParseString(j, ref at);
                    SkipSpace(j, ref at);
                    Expect(j, ref at, ':');
                    o.keys.Add(key);
                    o.list.Add(ParseValue(j, ref at));
                    SkipSpace(j, ref at);
                    if (at < j.Length && j[at] == ',')
                    {
                        at++;
                        continue;
                    }
                    Expect(j, ref at, '}');
                    return o;
                }
            }
            if (c == '[')
            {
                var a = new JSONObject(Type.ARRAY);
                at++;
                SkipSpace(j, ref at);
                if (at < j.Length && j[at] == ']')
                {
                    at++;
                    return a;
                }
                while (true)
                {
                    a.list.Add(ParseValue(j, ref at));
                    SkipSpace(j, ref at);
                    if (at < j.Length && j[at] == ',')
                    {
                        at++;
                        continue;
                    }
                    Expect(j, ref at, ']');
                    return a;
                }
            }
            if (c == '"')
            {
                return new JSONObject(Type.STRING) { str = ParseString(j, ref at) };
            }
            if (Word(j, ref at, "true"))
            {
                return new JSONObject(Type.BOOL) { b = true };
            }
            if (Word(j, ref at, "false"))
            {
                return new JSONObject(Type.BOOL) { b = false };
            }
            if (Word(j, ref at, "null"))
            {
                return new JSONObject(Type.NULL);
            }
            int start = at;
            while (at < j.Length && "+-0123456789.eE".IndexOf(j[at]) >= 0)
            {
                at++;
            }
            if (!double.TryParse(j.Substring(start, at - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
            {
                throw new FormatException("JSON: bad value at " + start);
            }
            return new JSONObject(Type.NUMBER) { number = d };
        }

        static bool Word(string j, ref int at, string w)
        {
            if (string.CompareOrdinal(j, at, w, 0, w.Length) != 0)
            {
                return false;
            }
            at += w.Length;
            return true;
        }

        static void Expect(string j, ref int at, char c)
        {
            if (at >= j.Length || j[at] != c)
            {
                throw new FormatException("JSON: expected '" + c + "' at " + at);
            }
            at++;
        }

        static string ParseString(string j, ref int at)
        {
            Expect(j, ref at, '"');
            var s = new StringBuilder();
            while (true)
            {
                if (at >= j.Length)
                {
                    throw new FormatException("JSON: unterminated string");
                }
                char c = j[at++];
                if (c == '"')
                {
                    return s.ToString();
                }
                if (c != '\\')
                {
                    s.Append(c);
                    continue;
                }
                if (at >= j.Length)
                {
                    throw new FormatException("JSON: unterminated string");
                }
                char e = j[at++];
                switch (e)
                {
                    case 'n': s.Append('\n'); break;
                    case 'r': s.Append('\r'); break;
                    case 't': s.Append('\t'); break;
                    case 'b': s.Append('\b'); break;
                    case 'f': s.Append('\f'); break;
                    case 'u':
                        if (at + 4 > j.Length)
                        {
                            throw new FormatException("JSON: bad escape");
                        }
                        s.Append((char)Convert.ToInt32(j.Substring(at, 4), 16));
                        at += 4;
                        break;
                    default: s.Append(e); break;
                }
            }
        }
    }
}
