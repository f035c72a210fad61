// Stand-in for Prime31's GooglePurchase: one Google Play purchase as the billing plug-in reports it.
public class GooglePurchase
{
	public string productId;

	// The purchase data as Google Play signed it, and its signature
	public string originalJson;
	public string signature;
}
