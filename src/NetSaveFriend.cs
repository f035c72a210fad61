/*
 * Reply message carrying data and result as plain strings plus a contents string map.
 */
using System.Collections.Generic;

public class NetSaveFriend
{
	public class NetResSaveFriendMessage
	{
		public string data { get; set; }

		public string result { get; set; }

		public Dictionary<string, string> contents { get; set; }
	}
}
