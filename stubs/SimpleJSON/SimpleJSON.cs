// Stand-in for SimpleJSON: a small JSON reader (parsing by System.Text.Json) with the members NWParser reads.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return new JSONNode(JsonDocument.Parse(aJSON).RootElement);
		}
	}

	// A missing key or index reads as an empty node: Value "", numbers 0, AsBool false, Count 0.
	public class JSONNode
	{
		readonly JsonElement e;

		public JSONNode(JsonElement element) { e = element; }

		public JSONNode this[string aKey]
		{
			get { return new JSONNode(e.ValueKind == JsonValueKind.Object && e.TryGetProperty(aKey, out JsonElement v) ? v : default); }
		}

		public JSONNode this[int aIndex]
		{
			get { return new JSONNode(aIndex >= 0 && aIndex < Count ? e[aIndex] : default); }
		}

		public int Count
		{
			get { return e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0; }
		}

		public string Value
		{
			get
			{
				switch (e.ValueKind)
				{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False: return e.GetRawText();
				default: return "";
				}
			}
		}

		public int AsInt
		{
			get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; }
		}

		public double AsDouble
		{
			get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0; }
		}

		public bool AsBool
		{
			get { return bool.TryParse(Value, out bool v) && v; }
		}
	}
}
