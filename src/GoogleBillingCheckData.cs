using System;

/// <summary>
/// A Google Play purchase to check on the server: the purchase's original JSON and its signature.
/// onComplete gets the product id once the server accepts it.
/// </summary>
public class GoogleBillingCheckData
{
	public string receiptData;
	public string Signature;
	public Action<string> onComplete;

	public GoogleBillingCheckData(string strReceiptData, string strSignature, Action<string> onCompleteCallback)
	{
		receiptData = strReceiptData;
		Signature = strSignature;
		onComplete = onCompleteCallback;
	}
}
