// Stand-in for the SimpleJSON plug-in: a JSON tree with indexers by key and index, number and text
// access, and JSON text both ways (parsing and string escaping are handed to System.Text.Json).
// A missing key reads as a node equal to null; setting a value through it creates the path.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        enum Kind { Object, Array, Text, Number, Bool, Null, Missing }

        static readonly JsonSerializerOptions writing = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        Kind kind;
        string value = string.Empty;
        Dictionary<string, JSONNode> members;
        List<JSONNode> items;
        JSONNode missingParent;
        string missingKey;

        JSONNode(Kind kind) { this.kind = kind; }

        JSONNode(JSONNode parent, string key) : this(Kind.Missing)
        {
            missingParent = parent;
            missingKey = key;
        }

        public JSONNode this[string key]
        {
            get { return kind == Kind.Object && members.TryGetValue(key, out JSONNode n) ? n : new JSONNode(this, key); }
            set { Add(key, value ?? new JSONNode(Kind.Null)); }
        }

        /// <summary>
        /// Reading by index is all this stub offers; SimpleJSON's JSONNode also has a setter for
        /// this[int].
        /// </summary>
        public JSONNode this[int index]
        {
            get { return kind == Kind.Array && index >= 0 && index < items.Count ? items[index] : new JSONNode(this, index.ToString(CultureInfo.InvariantCulture)); }
        }

        void Add(string key, JSONNode child)
        {
            if (kind != Kind.Object)
            {
                if (kind == Kind.Missing) missingParent.Add(missingKey, this);
                kind = Kind.Object;
                members = new Dictionary<string, JSONNode>();
            }
            members[key] = child;
        }

        void Become(Kind newKind, string newValue)
        {
            if (kind == Kind.Missing) missingParent.Add(missingKey, this);
            kind = newKind;
            value = newValue;
        }

        public string Value
        {
            get { return kind == Kind.Text || kind == Kind.Number || kind == Kind.Bool ? value : string.Empty; }
            set { Become(Kind.Text, value); }
        }

        public int AsInt
        {
            get { return (int)AsDouble; }
            set { Become(Kind.Number, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
            set { Become(Kind.Number, value.ToString("R", CultureInfo.InvariantCulture)); }
        }

        double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0; }
        }

        public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
        public static implicit operator JSONNode(string text) { return new JSONNode(Kind.Text) { value = text }; }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = (object)a == null || a.kind == Kind.Missing || a.kind == Kind.Null;
            if (b == null) return aNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object o) { return this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>The node as JSON text; a missing node gives an empty string.</summary>
        public override string ToString()
        {
            switch (kind)
            {
                case Kind.Object: return "{" + string.Join(",", members.Select(m => JsonSerializer.Serialize(m.Key, writing) + ":" + m.Value.ToString())) + "}";
                case Kind.Array: return "[" + string.Join(",", items) + "]";
                case Kind.Text: return JsonSerializer.Serialize(value, writing);
                case Kind.Missing: return string.Empty;
                case Kind.Null: return "null";
                default: return value;
            }
        }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONNode o = new JSONNode(Kind.Object) { members = new Dictionary<string, JSONNode>() };
                    foreach (JsonProperty p in e.EnumerateObject()) o.members[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    return new JSONNode(Kind.Array) { items = e.EnumerateArray().Select(From).ToList() };
                case JsonValueKind.String: return new JSONNode(Kind.Text) { value = e.GetString() };
                case JsonValueKind.Number: return new JSONNode(Kind.Number) { value = e.GetRawText() };
                case JsonValueKind.True:
                case JsonValueKind.False: return new JSONNode(Kind.Bool) { value = e.GetRawText() };
                default: return new JSONNode(Kind.Null);
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON)) return JSONNode.From(doc.RootElement);
        }
    }
}
