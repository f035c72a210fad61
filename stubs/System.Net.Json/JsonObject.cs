// Stand-in for System.Net.Json (the small JSON object-model library used by Packet/Ranking.cs and
// Packet/Score.cs): the base of every JSON value, with its member name inside an object.
using System.Text;

namespace System.Net.Json
{
	public abstract class JsonObject
	{
		public string Name { get; set; }

		protected JsonObject(string name)
		{
			Name = name;
		}

		public abstract object GetValue();

		internal abstract void WriteTo(StringBuilder sb);

		// The value as JSON text (the name is written by the enclosing object).
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			WriteTo(sb);
			return sb.ToString();
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append(System.Text.Json.JsonSerializer.Serialize(s ?? string.Empty));
		}
	}
}
