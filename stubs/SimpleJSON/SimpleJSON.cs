// Stand-in for SimpleJSON's JSON.Parse and JSONNode (Count, [index], [key], Value), handing the
// parsing on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonNode node;

		internal JSONNode(JsonNode node) { this.node = node; }

		public int Count => node is JsonArray array ? array.Count : node is JsonObject obj ? obj.Count : 0;
		/// <summary>
		/// A negative index throws here; SimpleJSON gives an empty node.
		/// </summary>
		public JSONNode this[int index] => new JSONNode(node is JsonArray array && index < array.Count ? array[index] : null);
		public JSONNode this[string key] => new JSONNode(node is JsonObject obj ? obj[key] : null);
		/// <summary>
		/// An object or array gives its JSON text here; SimpleJSON gives an empty string.
		/// </summary>
		public string Value => node == null ? "" : node is JsonValue value && value.TryGetValue(out string text) ? text : node.ToJsonString();
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));
	}
}
