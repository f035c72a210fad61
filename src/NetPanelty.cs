/*
 * Reply message, NetResPandatyMessage, holding only a string-to-string result map.
 */
using System.Collections.Generic;

public class NetPanelty
{
	public class NetResPandatyMessage
	{
		public Dictionary<string, string> result { get; set; }
	}
}
