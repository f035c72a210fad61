/*
 * Runs the gacha screen: it spends coupons, draws rewards and queues them for the result popup. A
 * tap on Btn_1 or Btn_11 removes 1 or 10 coupons, sets the draw count to 1 or 11, and starts the
 * UI_gachapon animation while input is locked. Gamble fills m_arrGacha with weighted draws, and
 * ShowSelectItem opens a Gachapon_result popup for the first entry. Each time that popup closes it
 * calls SetScript(true), which shows the next entry, or unlocks input once the queue is empty. The
 * store and help popups disable this script, and SetPopUp re-enables it with a fresh coupon count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//=====================================================================
// [ PopUpGachaScript ] 
// 가챠창 팝업창 처리 스크립트 
//=====================================================================

public class PopUpGachaScript : MonoBehaviour
{
    // GP 가차 가격 
    const int GP_GACHA = 9900;	

	/// <summary>
	/// Receives SetPopUp when this popup quits. SetControl must set it before Update can call Quit.
	/// </summary>
	GameObject				m_objControl;
	/// <summary>
	/// m_sndSelect is the button click; m_sndRotation is the sound started with each paid draw.
	/// </summary>
	public AudioClip		m_sndSelect;
	public AudioClip		m_sndRotation;

	TextMesh				m_txtCoupon;
	/// <summary>
	/// Set from a paid draw until the result queue is drained. While it is set, Update ignores all
	/// input, Escape included.
	/// </summary>
	bool					m_bPressGacha;
	/// <summary>
	/// Number of draws per Gamble call: 1 for Btn_1 and 11 for Btn_11.
	/// </summary>
	int						m_iGambleType;

    // 테스트용 
    public int m_TestGableType;

    // 뽑힌 갯수를 넣을 리스트 
	List<int> m_arrGacha = new List<int>();

    // 초기 랜덤 아이템 확률
	int[] arrProbability = { 150, 90, 60, 100, 60, 40, 50, 30, 20, 300, 65, 20, 10, 5  };

    // 테스트용 프로비줄
    int[] arrTestProbability = { 26, 16, 10, 16, 10, 6, 8, 5, 3 };

	//========================================
	// 초기 처리 
	//========================================
	void Start () 
	{
        GameSetting.instance.DestoryAd();

		m_bPressGacha	= false;

		// SetObject must run before ChangeCoupon, because ChangeCoupon writes to the TextMesh that
		// SetObject finds.
		SetObject();
		ChangeCoupon();
	}

	//========================================
	// 오브젝트 설정 
	//========================================
	void SetObject()
	{
		// The coupon counter lives at Bar_Upper/Text_NumGp; a missing child makes this line throw.
		GameObject objCoupon = transform.FindChild("Bar_Upper").gameObject.transform.FindChild("Text_NumGp").gameObject;
		m_txtCoupon = ((TextMesh)objCoupon.GetComponent<TextMesh>());		
	}

	//========================================
	// 티켓 변경 
	//========================================
	void ChangeCoupon()
	{
		m_txtCoupon.text = GameSetting.instance.CommaCount( GameManager.instance.Coupon );
	}

	//========================================
	// 종료 
	//========================================
	void Quit()
	{
		// Notifies the controlling object first, then destroys this popup at the end of the frame.
		m_objControl.SendMessage("SetPopUp");
		Destroy(gameObject);
	}

	//========================================
	// 스크립트 on/off 
	//========================================
	void SetScript( bool bOn )
	{
		// Disabling this component stops Update, so taps are ignored while a child popup is open.
		PopUpGachaScript script = gameObject.GetComponent("PopUpGachaScript") as PopUpGachaScript;
		script.enabled = bOn;

		if( bOn )
		{
			// A closing result popup lands here. Remaining draws are shown one at a time, and only
			// an empty queue clears m_bPressGacha and restores the idle animation.
			if ( 0 != m_arrGacha.Count)
			{
				ShowSelectItem();
			}
			else
			{
				m_bPressGacha = false;
				animation.Play("UI_gachapon_default");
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
    // 테스트용 가차 
    //========================================
    void TestGamble()
    {
        // 총 리스트 가져오기 
        ArrayList arrGunList = GameManager.instance.AllPlayGun();
        ArrayList arrLeftSkinGun = new ArrayList();
        GUN_SKIN_LEVEL skinLevel = GUN_SKIN_LEVEL.GUN_SKIN_NORMAL;
        int iGp1000				                = 0;
		int iGp5000				                = 0;
		int iGp10000			                = 0;
		int iBulletTimex1		                = 0;	
		int iBulletTimex5		                = 0;
		int iBulletTimex10		                = 0;	
		int iGranadex1			                = 0;	
		int iGranadex5			                = 0;	
		int iGranadex10			                = 0;	
        int iGunNormal                          = 0;
        int iGunRare                            = 0;
        int iGunSuperRare                       = 0;
        int iGunEpic                            = 0;
        int iGunLegendary                       = 0;

        // Simulates m_TestGableType draws with the live weight table and logs how often each index
        // came up. Nothing is granted.
        for (int i = 0; i < m_TestGableType; i++)
        {
            arrLeftSkinGun.Clear();
            int iProbability = 0;
            // Same roll as in Gamble: a value from 0 to 999 against weights that sum to 1000.
            int iRdRange = Random.Range(0, 1000);
            int iNextItem = 0;

            for (int j = 0; j < arrProbability.Length; j++)
            {
                iProbability += arrProbability[j];

                if (iProbability >= iRdRange)
                {
                    iNextItem = j;
                    break;
                }
            }

            string strItemName = string.Empty;

            switch (iNextItem)
            {
                case 0: iGp1000++;      break;
			    case 1: iGp5000++;      break;
			    case 2: iGp10000++;		break;
			    case 3: iBulletTimex1++;		break;	
			    case 4: iBulletTimex5++;		break;	
			    case 5: iBulletTimex10++;		break;	
			    case 6: iGranadex1++;			break;	
			    case 7: iGranadex5++;			break;	
			    case 8: iGranadex10++;			break;	
			    case 9: iGunNormal++;			break;
			    case 10: iGunRare++;			break;
			    case 11: iGunSuperRare++;		break;
			    case 12: iGunEpic++;			break;
			    case 13: iGunLegendary++;		break;
            }
        }

        Debug.Log("iGp1000 : " + iGp1000);
        Debug.Log("iGp5000 :" + iGp5000);
        Debug.Log("iGp10000 : " + iGp10000);
        Debug.Log("iBulletTimex1 : " + iBulletTimex1);
        Debug.Log("iBulletTimex5 : " + iBulletTimex5);
        Debug.Log("iBulletTimex10 : " + iBulletTimex10);
        Debug.Log("iGranadex1 : " + iGranadex1);
        Debug.Log("iGranadex5 : " + iGranadex5);
        Debug.Log("iGranadex10 : " + iGranadex10);
        Debug.Log("iGunNormal : " + iGunNormal);
        Debug.Log("iGunRare : " + iGunRare);
        Debug.Log("iGunSuperRare : " + iGunSuperRare);
        Debug.Log("iGunEpic : " + iGunEpic);
        Debug.Log("iGunLegendary : " + iGunLegendary);
    }

	//========================================
	// 가차 
	//========================================
	void Gamble()
	{
		// 임시로 스크립트 종료 
		SetScript( false );

		// Input is switched off before the queue is emptied, so only this batch is shown.
		m_arrGacha.Clear();
		
		// 뽑기 회수 체크 
		for( int i = 0; i < m_iGambleType; ++i )
		{	
			// Random.Range with int bounds returns 0 to 999, stored here as a float. The 14
			// weights sum to 1000, so every roll lands on an index. Example: 620 passes the
			// cumulative 600 after item 8 and stops at 900, giving item 9, a normal skin.
			float rdRange		= Random.Range(0, 1000);
			float iProbability	= 0;
			int nextItem		= 0;

			// 확률에 따라 순서대로 뽑기 
			for( int j = 0; j < arrProbability.Length; ++j )
			{
				iProbability += arrProbability[j];
			
				if(iProbability >= rdRange)
				{ 
					nextItem = j;
					// Each draw appends one index. Skin availability is not checked here; the
					// result popup rerolls a tier that is already complete.
					m_arrGacha.Add( nextItem );

					break;
				}
			}			
		}

		// Shows the first entry now; the others wait for SetScript(true) from each closing result
		// popup.
		ShowSelectItem();
	}

	//========================================
	// 아이템 선택 보여주기 
	//========================================
	void ShowSelectItem()
	{
		// Needs a non-empty queue, since indexing an empty list throws. The entry is removed
		// before its popup opens, so the queue holds only draws that have not been shown.
		int iItem = m_arrGacha[0];
		m_arrGacha.RemoveAt(0);

		GameObject objPopUpGacha = (GameObject)Instantiate( Resources.Load("Common/PopUp/Gachapon_result") );
		objPopUpGacha.transform.parent = Camera.main.transform;		
		// Parented to the main camera 7 units ahead, so it appears in front of this screen.
		objPopUpGacha.transform.localPosition    = new Vector3(0.0f, 0.0f, 7.0f);

		// SetControl is sent first so the result popup can send SetScript(true) back to this
		// object when it closes.
		objPopUpGacha.SendMessage("SetControl", gameObject);
		objPopUpGacha.SendMessage("SetItem", iItem);
	}

	//========================================
	// 팝업창 설정 
	//========================================
	void SetPopUp()
	{
		// Coupons may have changed while another popup was open, so the count is refreshed before
		// re-enabling.
		ChangeCoupon();

		// 부모창의 스크립트 활성화 
		GameManager.instance.SetView( gameObject, true );
		SetScript(true);
	}

	//========================================
	// 매 프레임마다 갱신 
	//========================================
	void Update()
	{
        // 가차 결과 처리 중일 때는 입력 무시 
		if( m_bPressGacha )
            return;

		// 뒤로가기 버튼 처리 
		if( Input.GetKeyDown( KeyCode.Escape ) ) 
		{
			// Escape quits without the click sound that the Quit button plays.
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
				Ray ray = Camera.main.ScreenPointToRay( iPhoneTouchPos );

				if( Physics.Raycast(ray, out hit) )
				{
					// [ X ] 버튼을 눌렀을 때 
					if( "Quit" == hit.collider.gameObject.name ) 
					{
		    			// The click plays on the camera's AudioSource because Quit destroys this
		    			// object, which would cut off a sound on its own source.
		    			Camera.main.audio.clip = m_sndSelect; 
		    			Camera.main.audio.Play();

						Quit();
					}
					
					// [ Ticket ] 버튼을 눌렀을 때  
					if( "Btn_BuyTicket" == hit.collider.gameObject.name ) 
					{
		    			audio.clip = m_sndSelect; 
		    			audio.Play();

						// 구매 팝업창 스크립트 활성화 
						GameObject objPopUpStore = (GameObject)Instantiate( Resources.Load("Common/Popup/StorePopup_Ticket") );
						objPopUpStore.transform.parent = Camera.main.transform;
						objPopUpStore.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);

						objPopUpStore.SendMessage("SetControl", gameObject);

						// Stays disabled until SetScript(true) re-enables it.
						SetScript(false);
					}

					if( "Btn_1" == hit.collider.gameObject.name ) 
					{
						// With no coupon, the ticket store opens instead of a draw.
						if( 1 > GameManager.instance.Coupon )
						{
							audio.clip = m_sndSelect; 
							audio.Play();

							// 구매 팝업창 스크립트 활성화 
							GameObject objPopUpStore = (GameObject)Instantiate( Resources.Load("Common/Popup/StorePopup_Ticket") );
							objPopUpStore.transform.parent = Camera.main.transform;
							objPopUpStore.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);

							objPopUpStore.SendMessage("SetControl", gameObject);

							SetScript(false);
						}
						else
						{
							// 쿠폰 차감 
							GameManager.instance.Coupon--;
							// One coupon buys one draw.
							m_iGambleType = 1;

							// 애니메이션 활성화 
							animation.Play("UI_gachapon");
							// Locks input until SetScript(true) finds the result queue empty.
							m_bPressGacha = true;

							audio.clip = m_sndRotation; 
							audio.Play();

							ChangeCoupon();
						}
					}

					if( "Btn_11" == hit.collider.gameObject.name ) 
					{
						// The 11-draw batch needs 10 coupons; with fewer, the ticket store opens.
						if( 10 > GameManager.instance.Coupon )
						{
							audio.clip = m_sndSelect; 
							audio.Play();

							// 구매 팝업창 스크립트 활성화 
							GameObject objPopUpStore = (GameObject)Instantiate( Resources.Load("Common/Popup/StorePopup_Ticket") );
							objPopUpStore.transform.parent = Camera.main.transform;
							objPopUpStore.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);

							objPopUpStore.SendMessage("SetControl", gameObject);

							SetScript(false);
						}
						else
						{
							// 쿠폰 차감 
							GameManager.instance.Coupon-=10;
							// The 10-coupon batch also grants 3 bullet time on top of its 11
							// draws.
							GameManager.instance.BlitTime += 3; 
							m_iGambleType = 11;

							// 애니메이션 활성화 
							animation.Play("UI_gachapon");
							m_bPressGacha = true;

							audio.clip = m_sndRotation; 
							audio.Play();

							ChangeCoupon();
						}
					}

					// [ Help ] 버튼을 눌렀을 때  
					if( "Btn_Help" == hit.collider.gameObject.name ) 
					{
		    			audio.clip = m_sndSelect; 
		    			audio.Play();

						// 도움말 팝업창 활성화 
						GameObject objPopUpGachaHelp = (GameObject)Instantiate( Resources.Load("Common/Popup/GachaHelp") );
						objPopUpGachaHelp.transform.parent = Camera.main.transform;
						objPopUpGachaHelp.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);

						objPopUpGachaHelp.SendMessage("SetControl", gameObject);

						// Paused while the help popup is open.
						SetScript(false);
					}
		        }
			}
		}
	}
}
