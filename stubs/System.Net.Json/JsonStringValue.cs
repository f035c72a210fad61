// Stand-in for System.Net.Json's JsonStringValue: a named JSON string.
using System.Text;

namespace System.Net.Json
{
	public class JsonStringValue : JsonObject
	{
		public string Value { get; set; }

		public JsonStringValue(string name, string value) : base(name)
		{
			Value = value;
		}

		public override object GetValue()
		{
			return Value;
		}

		internal override void WriteTo(StringBuilder sb)
		{
			WriteString(sb, Value);
		}
	}
}
