// Stand-in for Prime31's Google Play In-App Billing plug-in (GoogleIAB). Billing answers unpaid:
// billing is supported, the inventory holds nothing, a purchase ends in
// GoogleIABManager.purchaseFailedEvent and a consume in consumePurchaseFailedEvent.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public static void init( string publicKey )
	{
		Debug.Log( "GoogleIAB.init" );
		GoogleIABManager.RaiseBillingSupported();
	}

	/// <summary>
	/// Nothing is owned, so the inventory comes back with no purchases and no sku details.
	/// </summary>
	public static void queryInventory( string[] skus )
	{
		Debug.Log( "GoogleIAB.queryInventory: " + skus.Length + " skus" );
		GoogleIABManager.RaiseQueryInventorySucceeded( new List<GooglePurchase>(), new List<GoogleSkuInfo>() );
	}

	public static void purchaseProduct( string sku, string developerPayload = "" )
	{
		Debug.Log( "GoogleIAB.purchaseProduct: " + sku + " (unpaid)" );
		GoogleIABManager.RaisePurchaseFailed( "Purchase of " + sku + " was not paid" );
	}

	public static void consumeProduct( string sku )
	{
		Debug.Log( "GoogleIAB.consumeProduct: " + sku + " (not owned)" );
		GoogleIABManager.RaiseConsumePurchaseFailed( "Item " + sku + " is not owned" );
	}
}
