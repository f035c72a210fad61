// Stand-in for System.Net.Json's JsonArrayCollection: a JSON array.
using System.Collections.Generic;
using System.Text;

namespace System.Net.Json
{
	public class JsonArrayCollection : JsonObject
	{
		readonly List<JsonObject> items = new List<JsonObject>();

		public JsonArrayCollection() : base(null)
		{
		}

		public JsonArrayCollection(string name) : base(name)
		{
		}

		public void Add(JsonObject item)
		{
			items.Add(item);
		}

		public JsonObject this[int index]
		{
			get { return items[index]; }
		}

		public override object GetValue()
		{
			return items;
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				items[i].WriteTo(sb);
			}
			sb.Append(']');
		}
	}
}
