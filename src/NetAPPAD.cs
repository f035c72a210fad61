/*
 * Reply message whose only member is a string-to-string result map.
 */
using System.Collections.Generic;

public class NetAPPAD
{
	public class NetResMessage
	{
		public Dictionary<string, string> result { get; set; }
	}
}
