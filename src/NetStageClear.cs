/*
 * Reply message with a result map and two lists of string maps, user_gun and user_gun_info, one
 * dictionary per row.
 */
using System.Collections.Generic;

public class NetStageClear
{
	public class NetResStageClearMessage
	{
		public Dictionary<string, string> result { get; set; }

		public List<Dictionary<string, string>> user_gun { get; set; }

		public List<Dictionary<string, string>> user_gun_info { get; set; }
	}
}
