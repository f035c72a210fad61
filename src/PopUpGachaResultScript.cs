/*
 * Shows one gacha draw result and grants its reward. The gacha popup instantiates this prefab,
 * sends SetControl with itself, then sends SetItem with a drawn index from 0 to 13. SetItem adds
 * GP, bullet time or grenades for indices 0 to 8. For 9 to 13 it unlocks a random gun skin of that
 * tier, or rerolls into one of the nine plain rewards when every gun already owns that tier.
 * SetItemTextureText then draws the icon and texts for the final index. Update closes the popup on
 * a tap of Gacha_button3 and hands control back through SetScript(true), so the next queued draw
 * can be shown.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

//=====================================================================
// [ PopUpGachaResultScript ] 
// Gacha 결과 팝업창 처리 스크립트 
//=====================================================================

public class PopUpGachaResultScript : MonoBehaviour {
    //------------------------------
    // 교체 리스트 enum
    //------------------------------
    public enum GACHA_GUNSKIN_REPLACE_LIST
    { 
        /// <summary>
        /// Indices of the nine plain rewards, matching cases 0 to 8 of SetItem and
        /// SetItemTextureText.
        /// </summary>
        REPLACE_GP1000				= 0,
		REPLACE_GP5000				= 1,
		REPLACE_GP10000				= 2,
		REPLACE_BULLET_TIME1		= 3,	
		REPLACE_BULLET_TIME5		= 4,
		REPLACE_BULLET_TIME10		= 5,	
		REPLACE_GRANADE1			= 6,	
		REPLACE_GRANADE5			= 7,	
		REPLACE_GRANADE10			= 8,

		/// <summary>
		/// Threshold used by SetItem: any index at or above 9 is a skin tier, from 9 (normal) to 13
		/// (legendary).
		/// </summary>
		MAX_GACHA					= 9,
	}

	//------------------------------
	// 변수 
	//------------------------------
	GameObject							m_objControl;
	/// <summary>
	/// After a reroll this holds the plain reward actually granted, not the skin index that was
	/// drawn.
	/// </summary>
	int									m_iItem;

    // 초기 랜덤 아이템 확률
    int[] arrProbability = { 26, 16, 10, 16, 10, 6, 8, 5, 3 };

    //=========================================
	// 초기 처리 
	//=========================================
    void Start()
    {
        GameSetting.instance.DestoryAd();
    }

	//=========================================
	// 연결 control 설정 함수 
	//=========================================
	void SetControl( GameObject objControl )
	{
		// Used by Update, which sends SetScript(true) to this object when the popup closes, so it
		// must be set before the first tap is handled.
		m_objControl = objControl;
	}

    //=========================================
    // 아이템 텍스처, 설명 텍스트 설정
    //=========================================
    void SetItemTextureText(int iItem, string strGunName)
    {
        // These defaults cover an index outside 0 to 13: the name stays empty and the generic
        // supplies text and the UI_supplies_02 icon are shown.
        string strItemName = string.Empty;
        string strItemExplain = "popup_supplies";
        Texture2D objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");

        // Cases 0 to 8 use fixed GP labels or a localized item name with a count suffix. Cases 9
        // to 13 show the gun name that was passed in, with the skin1 text for the normal tier, the
        // skin2 text for rare and above, and one icon per tier.
        switch (iItem)
        {
            case 0:
                strItemName = "1,000GP";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_03");
                break;
            case 1:
                strItemName = "5,000GP";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_03");
                break;
            case 2:
                strItemName = "10,000GP";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_03");
                break;
            case 3:
                strItemName = Language.Get("store_itemname6_1") + "x1";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");
                break;
            case 4:
                strItemName = Language.Get("store_itemname6_1") + "x5";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");
                break;
            case 5:
                strItemName = Language.Get("store_itemname6_1") + "x10";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");
                break;
            case 6:
                strItemName = Language.Get("store_itemname7_1") + "x1";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
                break;
            case 7:
                strItemName = Language.Get("store_itemname7_1") + "x5";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
                break;
            case 8:
                strItemName = Language.Get("store_itemname7_1") + "x10";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
                break;
            case 9:
                // When called from SetItem, these cases are reached only after a gun was picked,
                // because an exhausted tier is rewritten to 0 to 8 first.
                strItemName = strGunName;
                strItemExplain = "popup_supplies_skin1";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_04");
                break;
            case 10:
                strItemName = strGunName;
                strItemExplain = "popup_supplies_skin2";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_05");
                break;
            case 11:
                strItemName = strGunName;
                strItemExplain = "popup_supplies_skin2";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_06");
                break;
            case 12:
                strItemName = strGunName;
                strItemExplain = "popup_supplies_skin2";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_07");
                break;
            case 13:
                strItemName = strGunName;
                strItemExplain = "popup_supplies_skin2";
                objTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_08");
                break;
        }

        // The child paths come from the Gachapon_result prefab. A renamed child makes FindChild
        // return null, and this line then throws.
        GameObject objItem = transform.FindChild("UI_ItemPosition").transform.FindChild("UI_Item3").gameObject;
        ExText objText_ItemName = transform.FindChild("UI_ItemPosition").transform.FindChild("Text_Benefit").GetComponent<ExText>(); 
        ExText objText_Explain = transform.FindChild("Text_Supplies").GetComponent<ExText>(); 

        objItem.renderer.material.mainTexture = objTexture;
        objText_ItemName.SetText( strItemName );
        objText_Explain.SetText( Language.Get(strItemExplain) );
    }

	//=========================================
	// 획득한 아이템 설정 
	//=========================================
	public void SetItem( int iITem )
	{
		// The reward is applied to GameManager here, before the player sees the result.
		m_iItem = iITem;


		// 스킨 획득 시 남은 스킨 리스트 정리. 
		ArrayList arrNormalGun = GameManager.instance.AllPlayGun();
		// Filled only for indices 9 to 13, with the guns from AllPlayGun that still lack the drawn
		// skin tier.
		ArrayList arrLeftSkinGun = new ArrayList();
		GUN_SKIN_LEVEL skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_NORMAL;
		string strGunName = string.Empty;

		// Plain rewards 0 to 8 are added here. Skin cases only build the candidate list and
		// remember the tier; the skin is granted below.
		switch( m_iItem )
		{
		case 0:
			GameManager.instance.Gp += 1000;
			break;
		case 1:
			GameManager.instance.Gp += 5000;
			break;
		case 2:
			GameManager.instance.Gp += 10000;
			break;
		case 3:
			GameManager.instance.BlitTime += 1; 
			break;
		case 4:
			GameManager.instance.BlitTime += 5; 
			break;
		case 5:
			GameManager.instance.BlitTime += 10; 
			break;
		case 6:
			GameManager.instance.Grenade += 1; 
			break;
		case 7:
			GameManager.instance.Grenade += 5; 
			break;
		case 8:
			GameManager.instance.Grenade += 10; 
			break;
		case 9:
			foreach( GunData gunData in arrNormalGun )
				if( false == gunData.GetSkinPurchase( GUN_SKIN_LEVEL.GUN_SKIN_NORMAL ) )
					arrLeftSkinGun.Add( gunData );
			skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_NORMAL;
			break;
		case 10:
			foreach( GunData gunData in arrNormalGun )
				if( false == gunData.GetSkinPurchase( GUN_SKIN_LEVEL.GUN_SKIN_RARE ) )
					arrLeftSkinGun.Add( gunData );
			skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_RARE;
			break;
		case 11:
			foreach( GunData gunData in arrNormalGun )
				if( false == gunData.GetSkinPurchase( GUN_SKIN_LEVEL.GUN_SKIN_SUPERRARE ) )
					arrLeftSkinGun.Add( gunData );
			skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_SUPERRARE;
			break;
		case 12:
			foreach( GunData gunData in arrNormalGun )
				if( false == gunData.GetSkinPurchase( GUN_SKIN_LEVEL.GUN_SKIN_EPIC ) )
					arrLeftSkinGun.Add( gunData );
		skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_EPIC;
			break;
		case 13:
			foreach( GunData gunData in arrNormalGun )
				if( false == gunData.GetSkinPurchase( GUN_SKIN_LEVEL.GUN_SKIN_LEGENDARY ) )
					arrLeftSkinGun.Add( gunData );
			skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_LEGENDARY;
			break;
		}

		// 스킨 뽑기 완료 했을 때는 보이는 것처럼 처리 
		if( (int)GACHA_GUNSKIN_REPLACE_LIST.MAX_GACHA <= m_iItem )
		{
			// 남아 있는 스킨일 때 
			if( 0 != arrLeftSkinGun.Count )
			{
				// Random.Range with integer bounds excludes the upper bound, so three candidates
				// give index 0, 1 or 2.
				GunData gunData = (GunData)arrLeftSkinGun[Random.Range(0, arrLeftSkinGun.Count)];
				// Marks the skin as owned, which keeps this gun out of the candidate list of later
				// draws of the same tier.
				gunData.SetSkinPurchase( skinLevel, true );
				strGunName = gunData.strName;
				animation.Play("Gachapon_result_x100");
			}
			// 스킨 처리가 끝난 아이템일 때는 다시 뽑기 처리 
			else
			{
				// Rolls 0 to 99 against the nine weights, which sum to 100. Example: a roll of 30
				// passes the first sum of 26 and stops at 42, so item 1 (5,000 GP) is given.
				int iRdRange = Random.Range(0, 100);
				int iProbability = 0;
				int iNextItem = 0;

				// 새로 뽑기 처리 했을 때 
				for (int i = 0; i < arrProbability.Length; i++)
				{
					iProbability += arrProbability[i];

					if(iProbability >= iRdRange)
					{						
						iNextItem = i;
						break;
					}
				}

				// Same grants as the first switch, applied to the rerolled index instead of the
				// exhausted skin tier.
				switch (iNextItem)
				{
				case 0:
					GameManager.instance.Gp += 1000;
					break;
				case 1:
					GameManager.instance.Gp += 5000;
					break;
				case 2:
					GameManager.instance.Gp += 10000;
					break;
				case 3:
					GameManager.instance.BlitTime += 1; 
					break;
				case 4:
					GameManager.instance.BlitTime += 5; 
					break;
				case 5:
					GameManager.instance.BlitTime += 10; 
					break;
				case 6:
					GameManager.instance.Grenade += 1; 
					break;
				case 7:
					GameManager.instance.Grenade += 5; 
					break;
				case 8:
					GameManager.instance.Grenade += 10; 
					break;
				}

				// Replaces the skin index so that the display shows the plain reward actually
				// granted.
				m_iItem = iNextItem;
				animation.Play("Gachapon_result");
			}
		}
		else
		{
			animation.Play("Gachapon_result");
		}

		// strGunName is still empty here unless a skin was granted above.
		SetItemTextureText(m_iItem, strGunName);
	}

	//=========================================
	// 스킨 까지 받았을 때 애니메이션 
	//=========================================
	void LoopAnimation()
	{
		// Switches to the looping clip of the skin-win presentation.
		animation.Play("Gachapon_result_x100_loop");
	}

	//=========================================
	// 매 프레임마다 갱신 
	//=========================================
	void Update()
	{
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
				// Casts from the main camera; only the collider named Gacha_button3 reacts, and
				// other hits are ignored.
				Ray ray = Camera.main.ScreenPointToRay( iPhoneTouchPos );

				if( Physics.Raycast(ray, out hit) )
				{
					if( "Gacha_button3" == hit.collider.gameObject.name ) 
					{
						// Destroy takes effect at the end of the frame, so the SendMessage below
						// still runs. It re-enables the gacha popup, which shows the next queued
						// draw or returns to its idle animation.
						Destroy( gameObject );

						// PopUP창에 뽑은 결과를 닫는다 
						m_objControl.SendMessage("SetScript", true);
					}
				}
			}
		}
	}
}
