using System;

/// <summary>
/// An App Store purchase to check on the server: the product id and its receipt. onComplete gets
/// the product id once the server accepts it.
/// </summary>
public class IOSBillingCheckData
{
	public string productId;
	public string receiptData;
	public Action<string> onComplete;
}
