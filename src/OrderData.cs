using System;

/// <summary>
/// An order to open on the billing server (BillingManager.GetValidation): who buys which item in
/// which market. onOrderComplete gets the server's answer, or null when the server could not be
/// reached.
/// </summary>
public class OrderData
{
	public string uid;
	public MARKET market;
	public string itemName;
	public Action<OrderReturnData> onOrderComplete;
}
