/// <summary>
/// Fire modes of the gun simulator; the fire button cycles them in this order.
/// </summary>
public enum FireRateMode
{
	ONE_SHOT,
	THREE_SHOT,
	AUTO_SHOT
}
