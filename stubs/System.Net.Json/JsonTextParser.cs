// Stand-in for System.Net.Json's JsonTextParser: JSON text to the object model
// (objects, arrays, numbers, strings; true/false/null as plain literal values).
using System.Text;
using System.Text.Json;

namespace System.Net.Json
{
	public class JsonTextParser
	{
		// Invalid text throws System.Text.Json.JsonException.
		public JsonObject Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return Convert(null, doc.RootElement);
		}

		static JsonObject Convert(string name, JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				JsonObjectCollection obj = new JsonObjectCollection(name);
				foreach (JsonProperty p in e.EnumerateObject())
					obj.Add(Convert(p.Name, p.Value));
				return obj;
			case JsonValueKind.Array:
				JsonArrayCollection arr = new JsonArrayCollection(name);
				foreach (JsonElement item in e.EnumerateArray())
					arr.Add(Convert(null, item));
				return arr;
			case JsonValueKind.Number:
				return new JsonNumericValue(name, e.GetDouble());
			case JsonValueKind.String:
				return new JsonStringValue(name, e.GetString());
			case JsonValueKind.True:
				return new LiteralValue(name, true);
			case JsonValueKind.False:
				return new LiteralValue(name, false);
			default:
				return new LiteralValue(name, null);
			}
		}

		sealed class LiteralValue : JsonObject
		{
			readonly object value;

			public LiteralValue(string name, object value) : base(name)
			{
				this.value = value;
			}

			public override object GetValue()
			{
				return value;
			}

			internal override void WriteTo(StringBuilder sb)
			{
				sb.Append(value == null ? "null" : ((bool)value ? "true" : "false"));
			}
		}
	}
}
