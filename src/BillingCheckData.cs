using System;

/// <summary>
/// A receipt check of an order on the billing server (BillingManager.CheckValidation): the buyer's
/// e-mail and the order index as signature. onComplete gets whether the server accepted it.
/// </summary>
public class BillingCheckData
{
	public string email;
	public string signature;
	public Action<BillingCheckReturnData> onComplete;
}
