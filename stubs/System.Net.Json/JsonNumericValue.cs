// Stand-in for System.Net.Json's JsonNumericValue: a named JSON number.
using System.Globalization;
using System.Text;

namespace System.Net.Json
{
	public class JsonNumericValue : JsonObject
	{
		public double Value { get; set; }

		public JsonNumericValue(string name, double value) : base(name)
		{
			Value = value;
		}

		public override object GetValue()
		{
			return Value;
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append(Value.ToString("R", CultureInfo.InvariantCulture));
		}
	}
}
