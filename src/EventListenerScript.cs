/*
 * Connects Android billing, native alert and package-detection callbacks to the game's item
 * grants, on an object that persists across scene loads. Awake subscribes the handlers and
 * OnDisable removes them again. When billing is supported and the device is online, every product
 * ID in GameManager.AllItem is queried; each owned purchase is either revalidated through
 * BillingManager or consumed. Validated store purchases and GameSetting.onPurchasedSuccess both
 * end in PurchaseSucceededEvent, which removes ads, grants through SuccesConsumable or
 * SuccesNonConsumable, and then raises PurchasedViewEvent. A detected promotion package grants its
 * listed items through the same grant methods without any billing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EventListenerScript : MonoBehaviour 
{
	/// <summary>
	/// Raised last in PurchaseSucceededEvent with the product ID, after the grant and ad removal,
	/// so listeners see the updated state.
	/// </summary>
	public static event Action<string> PurchasedViewEvent;
	
	/// <summary>
	/// Prefab that RecieveAdPopCorn instantiates to show a reward; each copy is destroyed two
	/// seconds later.
	/// </summary>
	public GameObject m_oFeedBonus = null;
	
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		// Subscriptions are added here and removed in OnDisable; running this twice without
		// OnDisable in between would register each handler twice, so one callback would grant
		// twice.
		AddEventListnerAndroid();
	}

	// 이벤트 삭제.
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		
		GameSetting.onPurchasedSuccess -= PurchaseSucceededEvent;
	}
	
	void AddEventListnerAndroid()
	{
		GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		
		GameSetting.onPurchasedSuccess += PurchaseSucceededEvent;
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
	
		// Owned non-consumable purchases are validated again and granted through
		// PurchaseSucceededEvent; owned consumable ones are only consumed at the store, with no
		// grant on this path.
		for(int i=0; i<purchases.Count; i++)
		{
			if(GameManager.instance.GetIdItem(purchases[i].productId).bConsume == false)
			{
				// The grant waits for the validation callback, whose string is passed on as the
				// product ID.
				BillingManager.instance.GoogleCheckValidation(new GoogleBillingCheckData(purchases[i].originalJson, purchases[i].signature, (string _data)=> {
					PurchaseSucceededEvent(_data);
				}));
			}
			else
				GoogleIAB.consumeProduct(purchases[i].productId);
		}
	} 
	
	void twoFieldPromptTextEntered(string textOne, string textTwo)
	{
	}
	
	void AndroidPurchaseSucceededEvent(GooglePurchase data)
	{
		BillingManager.instance.GoogleCheckValidation(new GoogleBillingCheckData(data.originalJson, data.signature, (string _data)=> {
			PurchaseSucceededEvent(_data);
		}));
	}

	// Use this for initialization
	void Start()
	{
		// Subscribed in Start rather than with the billing handlers, so OnDisable does not remove
		// it.
		AndroidNativeUtility.instance.OnFoundPackage+= PromotionSuccessEvent;
		
	}
	
	void BillingSupportedEvent()
	{
		// With no internet, CAN_ITEM is set to false and no inventory query is made; with three
		// items in AllItem, the query gets three IDs.
		if(GameSetting.instance.CanInternet() == false)
		{
			GameSetting.instance.CAN_ITEM = false;
			return;
		}
		GameSetting.instance.CAN_ITEM = true;
		ArrayList arrayAllItem = GameManager.instance.AllItem;
		List<string> lisProductId = new List<string>();
		for(int i=0; i<arrayAllItem.Count; i++)
		{
			lisProductId.Add(((SItem)arrayAllItem[i]).strProductID);
		}
		GoogleIAB.queryInventory(lisProductId.ToArray());
	}
	
	void BillingNotSupportedEvent( string error )
	{
		GameSetting.instance.CAN_ITEM = false;
	}
	
	void PurchaseSucceededEvent(string productId)
	{
		SItem sItem = GameManager.instance.GetIdItem(productId);
		// Any successful purchase turns on ADFREE and removes ads, whatever the item.
		GameSetting.instance.ADFREE = true;
		GameSetting.instance.DestoryAd();
		
		if(sItem.bConsume == false)
		{
			SuccesNonConsumable(sItem);
		}
		else
		{
			// Consumables are consumed at the store before the local grant, so the same product
			// can be bought again.
			GoogleIAB.consumeProduct(sItem.strProductID);
			SuccesConsumable(sItem);
		}
		
		// 이벤트.
		if(PurchasedViewEvent != null)
		{
			PurchasedViewEvent(productId);
		}
	}
	
	void PromotionSuccessEvent(string PackageName)
	{
		// Runs only when the found package is the popup's package and an item list is set; a list
		// of "a,b" grants two items.
		if(GameManager.instance.strPopupPackage == PackageName && GameManager.instance.strPopupItem != string.Empty)
		{
			string[] lis = GameManager.instance.strPopupItem.Split(',');
			for(int i=0; i<lis.Length; i++)
			{
				SItem sItem = GameManager.instance.GetIdItem(lis[i]);
				if(sItem.bConsume == false)
				{
					SuccesNonConsumable(sItem);
				}
				else
				{
					SuccesConsumable(sItem);
				}
			}
			
			AndroidNative.ShowToastNotification(string.Format("Congraturation! You Got the item [{0}].", GameManager.instance.strPopupItemName), 3);
			AndroidNative.showMessage(string.Empty, string.Format("Congraturation! You Got the item [{0}].", GameManager.instance.strPopupItemName), "OK");
			// Marks the promotion ID as done in PlayerPrefs and clears the four popup fields, so a
			// second detection of the package grants nothing.
			PlayerPrefs.SetInt(GameManager.instance.strPromotionId, 1);
			GameManager.instance.strPopupItemName = string.Empty;
			GameManager.instance.strPromotionId = string.Empty;
			GameManager.instance.strPopupItem = string.Empty;
			GameManager.instance.strPopupPackage = string.Empty;
		}
	}
	
	/// <summary>
	/// Adds iPurchaseCount to the counter chosen by iType; a type matching no branch grants
	/// nothing.
	/// </summary>
	void SuccesConsumable(SItem sItem)
	{
		if(sItem.iType == (int)SHOP_TAP_TYPE.ITEM_BULLET)
		{
			GameManager.instance.BlitTime += sItem.iPurchaseCount;
		}
		else if(sItem.iType == (int)SHOP_TAP_TYPE.ITEM_COIN)
		{
			GameManager.instance.Gp += sItem.iPurchaseCount;
		}
		else if(sItem.iType == (int)SHOP_TAP_TYPE.ITEM_GRENADE)
		{
			GameManager.instance.Grenade += sItem.iPurchaseCount;
		}
		// 그루폰 종류는 그저 하나 구입한걸로 간주하고 패키지 별로 지급해준다.
		else if(sItem.iType == (int)SHOP_TAP_TYPE.GROUPON_CONBO)
		{
			if(sItem.iId == 1) // 1분 총알 .
			{
				GameManager.instance.BlitTime += sItem.iPurchaseCount;
			}
			else if(sItem.iId == 2) // 수류탄 3개.
			{
				GameManager.instance.Grenade += sItem.iPurchaseCount;
			}
			else // 1000 GP
			{
				GameManager.instance.Gp += sItem.iPurchaseCount;
			}
		}
		else if(sItem.iType == (int)SHOP_TAP_TYPE.ITEM_REVIVAL)
		{
			GameManager.instance.Revival += sItem.iPurchaseCount;
		}
		else if(sItem.iType == (int)SHOP_TAP_TYPE.ITEM_PROMOTION_COUPON)
		{
			GameManager.instance.Coupon += sItem.iPurchaseCount;	
		}			
	}
	
	void SuccesNonConsumable(SItem sItem)
	{
		// A gun already marked purchased is not counted again; otherwise the count at index
		// iCategory-1 rises by one, e.g. category 2 with a count of 4 leaves slot 1 at 5.
		if(sItem.iType == (int)SHOP_TAP_TYPE.BUY_RIFLE || sItem.iType == (int)SHOP_TAP_TYPE.BUY_AK47CAMOU || sItem.iType == (int)ITEMTYPE.BUY_VECTOR)
		{
			GunData gun = GameManager.instance.GetGunDataItemNumber(sItem.iId);
	
			if(sItem.iType == (int)SHOP_TAP_TYPE.BUY_AK47CAMOU)
			{
				GameSetting.instance.SetIndicate("INDICATE_AK47CAMOU", true);	// AK47 카무라.
			}
			else if(sItem.iType == (int)ITEMTYPE.BUY_VECTOR)
			{
				GameSetting.instance.SetIndicate("INDICATE_VECTOR", true);	// 프로모션 1번에서 VECTOR.
			}
			
			if(gun.Purchase == false)
			{
				int iCount = GameManager.instance.GetGunPurchaseCount(gun.iCategory-1);
				iCount++;
				gun.Purchase = true;
				GameManager.instance.SetGunPurchaseCount(gun.iCategory-1,iCount);
			}
		}
		else if(sItem.iType == (int)SHOP_TAP_TYPE.BUY_GRENADE)
		{
			GunData gun = GameManager.instance.GetGunDataItemNumber(sItem.iId);
			
			if(gun.Purchase == false)
			{
				int iCount = GameManager.instance.GetGunPurchaseCount(gun.iCategory-1);
				iCount++;
				gun.Purchase = true;
				GameManager.instance.SetGunPurchaseCount(gun.iCategory-1,iCount);
			}
		}
		else if(sItem.iType == (int)SHOP_TAP_TYPE.BUY_GUNALL)
		{
			// BUY_GUNALL applies the same rule to every gun in AllGun.
			ArrayList arrayGun = GameManager.instance.AllGun();
			for(int i=0; i<arrayGun.Count; i++)
			{
				GunData gun = (GunData)arrayGun[i];
				if(gun.Purchase == false)
				{
					int iCount = GameManager.instance.GetGunPurchaseCount(gun.iCategory-1);
					iCount++;
					gun.Purchase = true;
					GameManager.instance.SetGunPurchaseCount(gun.iCategory-1,iCount);
				}
			}				
		}
		
		// Every non-consumable item ends up purchased and equipped, including types that match no
		// branch above.
		sItem.Purchased = true;
		sItem.Equip = true;
	}

	void RecieveAdPopCorn(string strItem)
	{
		AdPopCornRewardData data = GameManager.instance.GetRewardData(strItem);
		
		SnsBonusData bonusData = new SnsBonusData(0, 0, 0, 0);
		// Category 0 gives grenades, 1 bullet time and 2 GP; any other category adds nothing but
		// still shows the bonus popup with all zeros.
		if(data.m_iCategory == 0)
		{
			bonusData.m_iBonus_Granade = data.m_iCount;
			GameManager.instance.Grenade += data.m_iCount;
		}
		if(data.m_iCategory == 1)
		{
			bonusData.m_iBonus_Bullet = data.m_iCount;
			GameManager.instance.BlitTime += data.m_iCount;
		}
		if(data.m_iCategory == 2)
		{
			bonusData.m_iBonus_Gp = data.m_iCount;
			GameManager.instance.Gp += data.m_iCount;
		}
		
		GameObject obj = (GameObject)Instantiate(m_oFeedBonus);
		
		GameManager.instance.SetFeedBonus(obj, bonusData);
				
		Destroy(obj, 2.0f);
		
	}
		
	// 버튼 클릭 감지(종료).
	void alertButtonClickedEvent(string positiveButton)
	{
		// Quits only when the clicked label equals the localized "popup_quityes" text for the
		// current language.
		if(Language.Get("popup_quityes") == positiveButton)
		{
			Application.Quit();
		}
	}
	
	void PurchaseCheck()
	{
	}
}
