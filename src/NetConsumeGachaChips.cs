/*
 * Reply message whose only member is a string-to-string result map.
 */
using System.Collections.Generic;

public class NetConsumeGachaChips
{
	public class NetResConsumeGachaChipsMessage
	{
		public Dictionary<string, string> result { get; set; }
	}
}
