/*
 * Shows the player's GP and sells four GP packs. Start subscribes to
 * EventListenerScript.PurchasedViewEvent and fills the GP counter and the price labels from
 * GameManager.GetItem(8, 1..4); Quit unsubscribes again. A tap on Store_Buy1 to Store_Buy4 adds
 * the pack's GP directly when GameManager.Test() is true. Otherwise it opens a market popup whose
 * callback starts the store purchase. Completed purchases refresh the counter through the event or
 * through ItemPurchaseSuccessful, and SetControl and SetCamera must both be called before Update
 * handles input.
 */
using UnityEngine;

//=====================================================================
// [ PopUpGpScript ] 
// Gp창 팝업창 처리 스크립트 
//=====================================================================

public class PopUpGpScript : MonoBehaviour
{
	GameObject					m_objControl;
	/// <summary>
	/// Camera used for touch raycasts; a tap throws in Update if SetCamera has not been called.
	/// </summary>
	Camera						m_cCamera;	
	public AudioClip			m_sndSelect;

	//========================================
	// 초기 처리 
	//========================================
	void Start () 
	{
		// 마켓에서 아이템을 샀는지 체크 
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;   

		ChangeGp();
		SetCharge();
	}

    //========================================
    // 스크립트 on/off 
    //========================================
    void SetScript(bool bOn)
    {
        // Disabling this component pauses Update and with it all input handling.
        PopUpGpScript script = gameObject.GetComponent("PopUpGpScript") as PopUpGpScript;
        script.enabled = bOn;
    }

	//========================================
	// 버튼 문자열 설정 
	//========================================
	void SetCharge()
	{
		// Group 8 holds the GP packs. Sub-indices 1 to 4 match Store_Buy1 to Store_Buy4, both here
		// and in Update.
		SItem itemGp1 = GameManager.instance.GetItem( 8, 1 );
		SItem itemGp2 = GameManager.instance.GetItem( 8, 2 );
		SItem itemGp3 = GameManager.instance.GetItem( 8, 3 );
		SItem itemGp4 = GameManager.instance.GetItem( 8, 4 );

		GameObject objGp1 = transform.FindChild( "Store_Buy1" ).gameObject;
		GameObject objGp2 = transform.FindChild( "Store_Buy2" ).gameObject;
		GameObject objGp3 = transform.FindChild( "Store_Buy3" ).gameObject;
		GameObject objGp4 = transform.FindChild( "Store_Buy4" ).gameObject;

        // Prices arrive as ready-made strings from the item table and are shown unchanged.
        objGp1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(itemGp1.strPrice);
        objGp2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(itemGp2.strPrice);
        objGp3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(itemGp3.strPrice);
        objGp4.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(itemGp4.strPrice);
	}


	//========================================
	// 구매 후 활성화 함수 - 안드로이드용  
	//========================================
	void AndroidPurchaseSucceededEvent(string productId)             					
	{	
		// The product id is ignored; any completed purchase only refreshes the GP counter.
		ChangeGp();	
	}

	//========================================
	// 구매 후 활성화 함수 - iPhone용
	//======================================== 
	void ItemPurchaseSuccessful( string transaction )
	{
		ChangeGp();
	}

	//========================================
	// GP 갯수 바꾸기 
	//========================================
	void ChangeGp()
	{
		// The counter shows ViewGp rather than Gp.
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}

	//========================================
	// 팝업창 종료  
	//========================================
	void Quit()
	{
		m_objControl.SendMessage("SetPopUp");
		Destroy(gameObject);

		// Removes the handler so the event no longer calls into this destroyed popup.
		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;   

		audio.clip = m_sndSelect; 
		audio.Play();
	}

	//========================================
	// 매 프레임마다 갱신 
	//========================================
	void Update()
	{
		// 뒤로가기 버튼 처리 
		if( Input.GetKeyDown( KeyCode.Escape ) ) 
		{
			Quit();
			return;
		}

		// 입력을 받았다면 
		if( 0 < iPhoneToMouse.touchCount )
		{
			// 터치 정보를 얻는다 
			iPhoneToMouse.pos TouchInfo = iPhoneToMouse.GetTouch( 0 );

			// 처음 입력이 들어왔을 때 
			if( TouchInfo.phase == TouchPhase.Ended )
			{
				// 누르는 위치
				RaycastHit hit;
				Vector3 iPhoneTouchPos = TouchInfo.position;					// 실제 터치 위치
				Ray ray = m_cCamera.ScreenPointToRay( iPhoneTouchPos );

				if( Physics.Raycast(ray, out hit) )
				{
					// [ X ] 버튼을 눌렀을 때 
		            if( "Cancel" == hit.collider.gameObject.name ) 
		            {
						Quit();
					}

					if( "Store_Buy1" == hit.collider.gameObject.name ) 
					{
						// The item is looked up at tap time, and the delegate below captures it
						// for the purchase.
						SItem item = GameManager.instance.GetItem( 8, 1 );						

						// 테스트 코드 : 
						if( GameManager.instance.Test() )
						{
							// In test mode the pack's iPurchaseCount is credited at once, with no
							// store call.
							GameManager.instance.Gp	+= item.iPurchaseCount;
							ChangeGp();
						}
						else
						{
							// The purchase starts only when the market popup invokes this delegate
							// with the item's product id.
							PopUpManager.SelectMarketPopup( gameObject, m_cCamera.transform, delegate(){ GameSetting.instance.PurchaseItem( item.strProductID, string.Empty ); },null );
						}
						
						audio.clip = m_sndSelect; 
						audio.Play();
					}

					// Store_Buy2 to Store_Buy4 repeat Store_Buy1 with sub-index 2, 3 and 4.
					if( "Store_Buy2" == hit.collider.gameObject.name ) 
					{
						SItem item = GameManager.instance.GetItem( 8, 2 );						

						// 테스트 코드 : 
						if( GameManager.instance.Test() )
						{
							GameManager.instance.Gp	+= item.iPurchaseCount;
							ChangeGp();
						}
						else
						{
							PopUpManager.SelectMarketPopup( gameObject, m_cCamera.transform, delegate(){ GameSetting.instance.PurchaseItem( item.strProductID, string.Empty ); },null );
						}
						
						audio.clip = m_sndSelect; 
						audio.Play();
					}

					if( "Store_Buy3" == hit.collider.gameObject.name ) 
					{
						SItem item = GameManager.instance.GetItem( 8, 3 );						

						// 테스트 코드 : 
						if( GameManager.instance.Test() )
						{
							GameManager.instance.Gp	+= item.iPurchaseCount;
							ChangeGp();
						}
						else
						{
							PopUpManager.SelectMarketPopup( gameObject, m_cCamera.transform, delegate(){ GameSetting.instance.PurchaseItem( item.strProductID, string.Empty ); },null );
						}					

						audio.clip = m_sndSelect; 
						audio.Play();
					}

					if( "Store_Buy4" == hit.collider.gameObject.name ) 
					{
						SItem item = GameManager.instance.GetItem( 8, 4 );						

						// 테스트 코드 : 
						if( GameManager.instance.Test() )
						{
							GameManager.instance.Gp	+= item.iPurchaseCount;
							ChangeGp();
						}
						else
						{
							PopUpManager.SelectMarketPopup( gameObject, m_cCamera.transform, delegate(){ GameSetting.instance.PurchaseItem( item.strProductID, string.Empty ); },null );
						}
						
						audio.clip = m_sndSelect; 
						audio.Play();
					}
	      		}
			}
		}
	}


	//========================================
	// 조종할 오브젝트 설정 
	//========================================
	void SetControl(GameObject objControl)
	{
		m_objControl    = objControl;
	}

	//========================================
	// 연결된 카메라 오브젝트 설정 
	//========================================
	void SetCamera( Camera cCamera )
	{
		m_cCamera = cCamera;
	}
}
