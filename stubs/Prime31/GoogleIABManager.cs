// Stand-in for Prime31's GoogleIABManager: the events the Google Play billing plug-in raises. The
// Raise methods fire them; GoogleIAB raises only the unpaid answers (billing is supported), a
// purchase success comes only from a test.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	// Fired after init when billing is available
	public static event Action billingSupportedEvent;

	// Fired after init when billing is not available, with the error
	public static event Action<string> billingNotSupportedEvent;

	// Fired with the owned purchases and the sku details after queryInventory
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	// Fired when a purchase is paid
	public static event Action<GooglePurchase> purchaseSucceededEvent;

	// Fired when a purchase fails or is cancelled, with the error
	public static event Action<string> purchaseFailedEvent;

	// Fired when a consume fails, with the error
	public static event Action<string> consumePurchaseFailedEvent;

	public static void RaiseBillingSupported()
	{
		if( billingSupportedEvent != null )
			billingSupportedEvent();
	}

	public static void RaiseQueryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		if( queryInventorySucceededEvent != null )
			queryInventorySucceededEvent( purchases, skus );
	}

	public static void RaisePurchaseSucceeded( GooglePurchase purchase )
	{
		if( purchaseSucceededEvent != null )
			purchaseSucceededEvent( purchase );
	}

	public static void RaisePurchaseFailed( string error )
	{
		if( purchaseFailedEvent != null )
			purchaseFailedEvent( error );
	}

	public static void RaiseConsumePurchaseFailed( string error )
	{
		if( consumePurchaseFailedEvent != null )
			consumePurchaseFailedEvent( error );
	}
}
