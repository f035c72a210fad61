using System;
using UnityEngine;

public class TstoreManager : MonoBehaviour
{
	// Fired when the store reports an authenticated item
	public static event Action<string> AuthSucceededEvent;
	
	// Fired when the store reports a purchased item
	public static event Action<string> purchaseSucceededEvent;
	
	/// <summary>
	/// The object is renamed to the type name and kept across scene loads, so native messages
	/// addressed to that name still arrive.
	/// </summary>
	void Awake()
	{
		// so the native side can send us messages
		name = this.GetType().ToString();
		DontDestroyOnLoad(this);
	}
	
	//
	// All native Android callbacks are sent through these methods
	//
	public void ItemRecieved( string strItem )
	{
		// With no subscriber, the item string is dropped without error.
		if( AuthSucceededEvent != null )
			AuthSucceededEvent( strItem );
	}
	
	public void ItemPurchase( string strItem )
	{
		if( purchaseSucceededEvent != null )
		{
			purchaseSucceededEvent( strItem );
		}
	}
}
