/*
 * Reply message with a list of string maps in data plus one contents map.
 */
using System.Collections.Generic;

public class NetLoadFriend
{
	public class NetResLoadFriendMessage
	{
		public List<Dictionary<string, string>> data { get; set; }

		public Dictionary<string, string> contents { get; set; }
	}
}
