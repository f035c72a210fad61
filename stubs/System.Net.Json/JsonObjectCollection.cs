// Stand-in for System.Net.Json's JsonObjectCollection: a JSON object, its members kept in order.
using System.Collections.Generic;
using System.Text;

namespace System.Net.Json
{
	public class JsonObjectCollection : JsonObject
	{
		readonly List<JsonObject> items = new List<JsonObject>();

		public JsonObjectCollection() : base(null)
		{
		}

		public JsonObjectCollection(string name) : base(name)
		{
		}

		public void Add(JsonObject item)
		{
			items.Add(item);
		}

		// The member of that name, or null.
		public JsonObject this[string name]
		{
			get
			{
				foreach (JsonObject item in items)
					if (item.Name == name)
						return item;
				return null;
			}
		}

		public override object GetValue()
		{
			return items;
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				WriteString(sb, items[i].Name);
				sb.Append(':');
				items[i].WriteTo(sb);
			}
			sb.Append('}');
		}
	}
}
