/*
 * Reply message whose only member is a string-to-string data map.
 */
using System.Collections.Generic;

public class NetPushFriend
{
	public class NetResMessage
	{
		public Dictionary<string, string> data { get; set; }
	}
}
