/// <summary>
/// One row of Scripts/FacebookMessage: the picture address posted for a feed type (FEEDMESSAGE) and
/// count.
/// </summary>
public struct FacebookMessage
{
	public int Type;
	public string Address;
	public string Count;
}
