/*
 * Reply message holding two string-to-string maps, result and resultexec.
 */
using System.Collections.Generic;

public class NetGunLevelUp
{
	public class NetResGunLevelUpMessage
	{
		public Dictionary<string, string> result { get; set; }

		public Dictionary<string, string> resultexec { get; set; }
	}
}
