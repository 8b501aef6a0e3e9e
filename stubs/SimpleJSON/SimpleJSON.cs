// Replacement for the SimpleJSON library, handing on to System.Text.Json: the members the game's
// scripts call.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal JsonNode node;

        internal JSONNode(JsonNode node) { this.node = node; }

        /// <summary>The member named key; a missing one reads as "".</summary>
        public JSONNode this[string key] { get { return new JSONNode(node is JsonObject o ? o[key] : null); } }

        public string Value { get { return node == null ? "" : node is JsonValue ? node.ToString() : node.ToJsonString(); } }

        public int AsInt { get { int.TryParse(Value, out int v); return v; } }

        public override string ToString() { return node == null ? "null" : node.ToJsonString(); }
    }

    public class JSONClass : JSONNode
    {
        public JSONClass() : base(new JsonObject()) { }

        public void Add(string key, string value) { ((JsonObject)node)[key] = value; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) { return new JSONNode(JsonNode.Parse(json)); }
    }
}
