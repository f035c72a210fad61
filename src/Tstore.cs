using UnityEngine;

/// <summary>
/// Holds the current Android activity and forwards store calls to it; every call is skipped on
/// other platforms.
/// </summary>
public class Tstore
{
	private static AndroidJavaObject m_oJava;	
	
	// Get the Tstore started
	public static void init( string appid, string bp_ip, int bp_port )
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		using( AndroidJavaClass cls = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
		{
			m_oJava = cls.GetStatic<AndroidJavaObject>( "currentActivity" );
		}
		// Runs only after init has fetched the activity; the other methods need init to have run
		// first, or m_oJava is still null.
		m_oJava.Call( "initIAP", new object [] { appid, bp_ip, bp_port } );
	}
	
	// Start the Purchase Procedure for the Static Transaction Once ( normal , auth item )
	public static void purchaseProduct( string productId )
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		m_oJava.Call( "PurchaseDlg", new object [] { productId } );
	}
	
	// Start Authentication Check Procedure ( auth item )
	public static void purchaseAuth()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		m_oJava.Call( "AuthItem" );
	}
	
	// Start Authentication ID Check Procedure ( auth item )
	public static void purchaseAuthID( string productId )
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		m_oJava.Call( "PidAuthItem" , new object [] { productId });
	}
	
	/// <summary>
	/// Asks the native side to consume the given product so it can be used.
	/// </summary>
	public static void purchaseUse( string productId )
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		m_oJava.Call( "ItemUse", new object [] { productId });
	}
}
