/*
 * Shows a sale popup with three offers, whose objects are named for bullet time, grenade and GP;
 * each offer is bought through the market choice popup. SetObject sets each offer's icon from an
 * item fetched from GameManager. Tapping an offer builds a purchase action for that offer's
 * product and passes it to PopUpManager.SelectMarketPopup. Start subscribes to PurchasedViewEvent,
 * and Quit unsubscribes, returns control to the object set by SetControl and destroys the popup;
 * SetControl must therefore arrive before Quit runs.
 */
using UnityEngine;
using System;

public class PopUpRandomSaleScript : MonoBehaviour
{
	private GameObject m_objControl;
	public AudioClip m_sndSelect;               //	선택
	public AudioClip m_sndStart;               	//	시작음 

	private void Start()
	{	
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
		
		audio.clip = m_sndStart;
		audio.Play();
		
		SetObject();
	}

	private void SetObject()
	{		
		// 인벤토리 검색
		SItem sItemBullet = GameManager.instance.GetItem(6, 1);
		SItem sItemGrenade = GameManager.instance.GetItem(7, 1);
		SItem sItemGp = GameManager.instance.GetItem(8, 1);
		
		GameObject objBullet = gameObject.transform.FindChild("Store_Buy1_Bullettime").gameObject;
		GameObject objGrenade = gameObject.transform.FindChild("Store_Buy2_Grenade").gameObject;
		GameObject objGp = gameObject.transform.FindChild("Store_Buy3_GP").gameObject;
			
		GameObject objBulletImage = objBullet.transform.FindChild("item_bullettime").gameObject;
		GameObject objGrenadeImage = objGrenade.transform.FindChild("item_Grenade").gameObject;
		GameObject objGpImage = objGp.transform.FindChild("item_Gp").gameObject;
		
		objBulletImage.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, sItemBullet.iType);
		objGrenadeImage.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, sItemGrenade.iType);
		objGpImage.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, sItemGp.iType); 
	}
			
	private void SetScript(bool bOn)
	{
		PopUpRandomSaleScript script = (PopUpRandomSaleScript)GetComponent("PopUpRandomSaleScript") as PopUpRandomSaleScript;		
		script.enabled = bOn;
	}

	private void Update()
	{
		UpdateInput();
	}
	
	private void UpdateInput()
	{
		// Exit
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		// update Mouse/Touch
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
					
					// 취소
					if("Cancel" == strName)
					{
						Quit();
					}
					
					// 구매하기
					if("Store_Buy1_Bullettime" == strName)
					{
						// 아이템 구매
						SItem sItem = GameManager.instance.GetItem(15, 1);
						
						// The lambda captures sItem, so the product ID is read when the market
						// popup runs the action, not at the moment of the tap.
						System.Action buy = () => 
						{
							GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
						};
						
						PopUpManager.SelectMarketPopup(gameObject, transform.parent, buy, null);
						
						// 사운드
						audio.clip = m_sndSelect;
						audio.Play();
					}
					
					// 구매하기
					if("Store_Buy2_Grenade" == strName)
					{
						// Same flow as the first offer, using item 15 at index 2.
						SItem sItem = GameManager.instance.GetItem(15, 2);
						
						System.Action buy = () => 
						{
							GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
						};
						
						PopUpManager.SelectMarketPopup(gameObject, transform.parent, buy, null);
						
						// 사운드
						audio.clip = m_sndSelect;
						audio.Play();
					}
					
					// 구매하기
					if("Store_Buy3_GP" == strName)
					{
						// Same flow as the first offer, using item 15 at index 3.
						SItem sItem = GameManager.instance.GetItem(15, 3);

						System.Action buy = () => 
						{
							GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
						};
						
						PopUpManager.SelectMarketPopup(gameObject, transform.parent, buy, null);
						
						// 사운드
						audio.clip = m_sndSelect;
						audio.Play();
					}
				}
			}
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
	
		// 팝업 메시지
		m_objControl.SendMessage("SetPopUp");
		
		// Destroy takes effect at the end of the frame, so the unsubscribe below still runs.
		Destroy(gameObject);
				
		// 이벤트 처리
		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;
	}

	/// <summary>
	/// A purchase leaves the popup open; only Cancel or Escape close it.
	/// </summary>
	private void AndroidPurchaseSucceededEvent(string productId)
	{
	}
	
	private void ItemPurchaseSuccessful(string transaction)
	{
	}
	
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
}
