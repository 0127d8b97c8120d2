// Stand-in for SimpleJSON: JSONNode over a System.Text.Json element (parse, index, Count, AsInt, Value, string conversion).
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement e; // default(JsonElement) = Undefined: a missing key or index

        JSONNode(JsonElement e) { this.e = e; }

        public static JSONNode Parse(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return new JSONNode(doc.RootElement.Clone());
        }

        public int Count => e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : e.ValueKind == JsonValueKind.Object ? e.EnumerateObject().Count() : 0;

        public JSONNode this[int i] => new JSONNode(e.ValueKind == JsonValueKind.Array && i >= 0 && i < e.GetArrayLength() ? e[i]
            : e.ValueKind == JsonValueKind.Object && i >= 0 && i < Count ? e.EnumerateObject().ElementAt(i).Value : default);

        public JSONNode this[string key] => new JSONNode(e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out var v) ? v : default);

        // Strings give their text, numbers and booleans their literal, containers and missing nodes "".
        public string Value => e.ValueKind switch
        {
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => e.GetRawText(),
            _ => "",
        };

        public int AsInt => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0;

        public static implicit operator string(JSONNode n) => n == null || n.e.ValueKind == JsonValueKind.Undefined ? null : n.Value;
    }
}
