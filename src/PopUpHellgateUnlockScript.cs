/*
 * Shows a preview popup for buying the M1014 and handles that purchase. When
 * GameManager.instance.Test() is true the item is granted at once; otherwise a market choice popup
 * runs the store purchase. A purchase success event closes the popup and sends Change to the M1014
 * object found in Start. Quit unsubscribes from the event, returns control to the object set by
 * SetControl and destroys the popup.
 */
using UnityEngine;
using System;

public class PopUpHellgateUnlockScript : MonoBehaviour
{
	private GameObject m_objControl;
	public AudioClip m_sndSelect;               //	선택
	
	private GameObject m_objM1014;
	
	private void Start()
	{
		// This handler is removed only in Quit, so every way of closing the popup goes through
		// Quit.
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
		
		GameObject objParent = GameObject.Find("page_gun01").gameObject;
		m_objM1014 = objParent.transform.FindChild("M1014").gameObject;	
	}	
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		if(0 < iPhoneToMouse.touchCount)
		{		
			iPhoneToMouse.pos sPos = iPhoneToMouse.GetTouch(0);
			
			if(TouchPhase.Ended == sPos.phase)
			{
				RaycastHit hitInfo;
				
				Vector3 pos = Input.mousePosition;					
				Ray ray = Camera.main.ScreenPointToRay(pos);
				
				if(Physics.Raycast(ray, out hitInfo))
				{
					string strName = hitInfo.collider.gameObject.name;
					
					// 미리 보기 취소
					if("Cancel" == strName)
					{
						Quit();
					}
					
					// 구매하기
					if("Buy" == strName)
					{
						SItem sItem = GameManager.instance.GetItem(16, 1);
						
						audio.clip = m_sndSelect;
						audio.Play();
						
						if(GameManager.instance.Test())
						{
							// 도감 체크
							GunData sGunData = GameManager.instance.GetGunDataItemNumber(sItem.iId);
							// The category's purchase count rises only the first time the gun is
							// marked purchased, so a second grant does not count twice. iCategory
							// is 1-based, hence the -1.
							if(false == sGunData.Purchase)
							{
								// 카테고리
								int iID = sGunData.iCategory - 1;
								
								// 자료실에서 아이템 구매 갯수 체크
								int iIDCount = GameManager.instance.GetGunPurchaseCount(iID);
								iIDCount++;
								
								sGunData.Purchase = true;
								GameManager.instance.SetGunPurchaseCount(iID, iIDCount);
							} 
							
							sItem.Purchased = true;
							sItem.Equip = true;
							
							m_objM1014.SendMessage("Change");
							
							Quit();
						}
						else
						{
							// The store purchase starts only if the market popup invokes this
							// action. Success then arrives through PurchasedViewEvent, which is
							// handled by AndroidPurchaseSucceededEvent.
							System.Action buy = () => 
							{
								GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
							};
							
							PopUpManager.SelectMarketPopup(gameObject, transform.parent, buy, null);
						}
					}
				}
			}
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		m_objControl.SendMessage("SetPopUp");
		
		// 구매 이벤트 처리
		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// m_objM1014 is a separate object found in Start, so destroying this popup in Quit does not
	/// stop it from getting Change.
	/// </summary>
	private void AndroidPurchaseSucceededEvent(string productId)
	{
		Quit();
		
		m_objM1014.SendMessage("Change");
	}
	
	private void ItemPurchaseSuccessful(string transaction)
	{
		Quit();
		
		m_objM1014.SendMessage("Change");
	}
	
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
}
