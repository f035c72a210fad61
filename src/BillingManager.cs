/*
 * Runs purchase ordering and receipt verification against two remote endpoints, as one persistent
 * singleton. GetValidation posts an encrypted JSON order and, on success, keeps the returned
 * order_idx in sign. The Google and iOS checks send that sign back with the store receipt, and
 * every verification clears sign once a response arrives. currentItemName is shared the same way:
 * each flow overwrites it, and callbacks report whichever name was set last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

using Encription;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using MiniJSON;

public class BillingManager : MonoBehaviour 
{
	static BillingManager _instance;
	
	public string currentItemName;
	
	string serverURL = "http://203.0.113.10:8080/billingProc.aspx";
	string checkServerURL = "http://203.0.113.10:8080/VerifyReceipt.aspx";
	public string sign = string.Empty;
	
	 /// <summary>
	 /// Searches the scene first and creates a new GameObject with the component only when none
	 /// exists, so callers never get null.
	 /// </summary>
	 public static BillingManager instance
	    {
        	get 
        	{
            	if (_instance == null)
            	{
                	_instance = FindObjectOfType(typeof(BillingManager)) as BillingManager;
     
                	if (_instance == null)
                	{
                    	_instance = new GameObject(typeof(BillingManager).Name).AddComponent<BillingManager>();
                	}
				}
     
            	return _instance;
        	}
    	}

	/// <summary>
	/// The first instance to wake keeps the slot and a later duplicate destroys its own GameObject,
	/// so sign and currentItemName have one owner across scenes.
	/// </summary>
	void Awake() {
    	if (_instance == null)
    	{
        	_instance = this;
    	}
    	else if (_instance != this)
    	{
        	DestroyImmediate(gameObject);  
    	}
     
    	DontDestroyOnLoad(this);
	}
	
	public void GetValidation(OrderData _billData)
	{
		currentItemName = _billData.itemName;
		// The string must match the coroutine method's name exactly, or the coroutine does not
		// start.
		StartCoroutine( "getValidation", _billData );
	}
	
	public void CheckValidation(BillingCheckData _billData)
	{
		StartCoroutine("checkValidation", _billData);
	}
	
	IEnumerator getValidation(OrderData _billData)
	{
		WWWForm wwwform = new WWWForm();
	
		wwwform.AddField("type", 0);
	
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("uid", _billData.uid);
		data.Add("market", (int)_billData.market);
		data.Add("pid",  GameManager.instance.GetIdItem(_billData.itemName).strProductID);
		// Sends the whole-currency part of strPrice. For example, "$4.99" loses '$' to give
		// "4.99", Split('.')[0] gives "4", and 4 is sent. Any other non-digit character makes
		// int.Parse throw before the request.
		data.Add("price", int.Parse(GameManager.instance.GetIdItem(_billData.itemName).strPrice.Replace("$", string.Empty).Split('.')[0]) );
		string _dataStr = Json.Serialize(data);
		_dataStr = CryptorEngine.Encrypt(_dataStr, true);
		
		wwwform.AddField("data", _dataStr);
		
		WWW www = new WWW(serverURL, wwwform);
		yield return www;
		
		if(www.error == null)
		{
			string _result = CryptorEngine.Decrypt(www.text, true);
			Dictionary<string, object> _dicResult = Json.Deserialize(_result) as Dictionary<string, object>;
			
			string order_idx = string.Empty;
			// Only result "0" yields an order_idx. Any other result still calls back, with an
			// empty order_idx, while a network error calls back with null.
			if(_dicResult.ContainsKey("result") && _dicResult["result"].ToString() == "0")
			{
				order_idx = _dicResult["order_idx"].ToString();
				sign = order_idx;
			}
		
			if(_billData.onOrderComplete != null)
				_billData.onOrderComplete(new OrderReturnData(order_idx, _billData.itemName) );
			
			yield break;
		}
		
		if(_billData.onOrderComplete != null)
			_billData.onOrderComplete( null );
	}

	IEnumerator checkValidation(BillingCheckData _checkData)
	{
		WWWForm wwwform = new WWWForm();
		
		Dictionary<string, object> data = new Dictionary<string, object>();
		Dictionary<string, object> _purchaseInfo = new Dictionary<string, object>();
		
		_purchaseInfo.Add("email", _checkData.email);
		_purchaseInfo.Add("order_idx", _checkData.signature);
		
		data.Add("MarketType", (int)GameManager.instance.selectedMarket);
		data.Add("order_idx", _checkData.signature);
		data.Add("PurchaseInfo", _purchaseInfo);
		
		string _dataSrt = Json.Serialize(data);
		_dataSrt = CryptorEngine.Encrypt(_dataSrt, true);
		
		wwwform.AddField("msg",  _dataSrt);
		
		WWW www = new WWW(checkServerURL, wwwform);
		yield return www;
		
		// sign is cleared on any response, success or not, so a later verification needs a fresh
		// GetValidation first.
		sign = string.Empty;
		if(www.error == null)
		{
			string _result = CryptorEngine.Decrypt(www.text, true);
			Dictionary<string, object> _dicResult = Json.Deserialize(_result) as Dictionary<string, object>;
			
			// Success needs RESULT to print as bool.TrueString ("True"). Every other outcome,
			// including a network error, falls through to a false callback.
			if(_dicResult.ContainsKey("RESULT") && _dicResult["RESULT"].ToString() == bool.TrueString )
			{
				if(_checkData.onComplete != null)
					_checkData.onComplete( new BillingCheckReturnData(true, currentItemName));
				
				yield break;
			}
		}
		
		if(_checkData.onComplete != null)
			_checkData.onComplete( new BillingCheckReturnData(false, currentItemName));
	}
	
	public void GoogleCheckValidation(GoogleBillingCheckData _billData)
	{
		StartCoroutine("googleCheckValidation", _billData);
	}
	
	IEnumerator googleCheckValidation(GoogleBillingCheckData _billData)
	{
		WWWForm wwwform = new WWWForm();
		
		Dictionary<string, object> data = new Dictionary<string, object>();
		Dictionary<string, object> _purchaseInfo = new Dictionary<string, object>();
		
		Dictionary<string, object> _purchaseData = Json.Deserialize(_billData.receiptData) as Dictionary<string, object>;
		// The receipt must parse to a JSON object with a productId key, or this line throws and no
		// request is sent.
		currentItemName = _purchaseData["productId"].ToString();
		
		// MarketType is fixed at 0 here and at 1 in the iOS flow, while checkValidation takes it
		// from GameManager.instance.selectedMarket.
		data.Add("MarketType", 0);
		data.Add("order_idx", sign);
		
		_purchaseInfo.Add("PurchaseData", _purchaseData);
		_purchaseInfo.Add("Signature", _billData.Signature);
		
		data.Add("PurchaseInfo", _purchaseInfo);
		
		string _dataSrt = Json.Serialize(data);
		_dataSrt = CryptorEngine.Encrypt(_dataSrt, true);
		
		wwwform.AddField("msg",  _dataSrt);
		
		WWW www = new WWW(checkServerURL, wwwform);
		yield return www;
		
		sign = string.Empty;
		if(www.error == null)
		{
			string _result = CryptorEngine.Decrypt(www.text, true);
			Dictionary<string, object> _dicResult = Json.Deserialize(_result) as Dictionary<string, object>;
			
			if(_dicResult.ContainsKey("RESULT") && _dicResult["RESULT"].ToString() == bool.TrueString )
			{
				if(_billData.onComplete != null)
					_billData.onComplete( currentItemName );
				
				// onComplete runs only on a verified result. A network error or a non-True RESULT
				// ends the coroutine without any callback.
				yield break;
			}
		}
	}
	
	public void IOSCheckValidation(IOSBillingCheckData _billData)
	{
		StartCoroutine("iosCheckValidataion", _billData);
	}
	
	/// <summary>
	/// Same shape as the Google check, but the receipt goes as a raw string with ProductID beside
	/// it.
	/// </summary>
	IEnumerator iosCheckValidataion(IOSBillingCheckData _billData)
	{
		WWWForm wwwform = new WWWForm();
		
		Dictionary<string, object> data = new Dictionary<string, object>();
		Dictionary<string, object> _purchaseInfo = new Dictionary<string, object>();
		
		currentItemName = _billData.productId;
		
		data.Add("MarketType", 1);
		data.Add("order_idx", sign);
		
		_purchaseInfo.Add("PurchaseData", _billData.receiptData);
		_purchaseInfo.Add("ProductID", _billData.productId);
		data.Add("PurchaseInfo", _purchaseInfo);
		
		string _dataSrt = Json.Serialize(data);
		_dataSrt = CryptorEngine.Encrypt(_dataSrt, true);
		
		wwwform.AddField("msg",  _dataSrt);
		
		WWW www = new WWW(checkServerURL, wwwform);
		yield return www;
		
		sign = string.Empty;
		if(www.error == null)
		{
			string _result = CryptorEngine.Decrypt(www.text, true);
			Dictionary<string, object> _dicResult = Json.Deserialize(_result) as Dictionary<string, object>;
			
			if(_dicResult.ContainsKey("RESULT") && _dicResult["RESULT"].ToString() == bool.TrueString )
			{
				if(_billData.onComplete != null)
					_billData.onComplete(currentItemName);
				
				yield break;
			}
		}
	}
}
