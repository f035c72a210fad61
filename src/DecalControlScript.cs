using UnityEngine;

public class DecalControlScript : MonoBehaviour 
{
	/// <summary>
	/// One page step of the scroll strip; a move by one page shifts the strip x by this much.
	/// </summary>
	private const float SKIN_INTERVAL = 1284.0f;					//x좌표 간격
	private GameObject[] m_arrSkinSlot = new GameObject[6];
	private GameObject[] m_arrSkinEquip = new GameObject[6];
	
	public GameObject m_objControlWeaponPopUp;	//무기 조정창에서 생성
	public GameObject m_objSkinSlot;			//복사할 놈	
	public GameObject m_objSkinSlotScroll;		//스크롤 되어지는 놈
	public GameObject m_objBarScroll;

	private SimGunScript m_objSelectGun;	//미리 보여줄 총

	//이동표시
	private GameObject m_objArrowLeft;		//반대 방향으로 움직일 수 있는 정도
	private GameObject m_objArrowRight;

	private string[] m_arrColorName;			//지금 말고 안 쓸거
	
	//터치 & 스크롤 변수
	private Vector3 m_vDecalControl;		//움직이는 정도
	private float m_fDeltaX;				//얼마나 키가 되는지
	private float m_fScrollSpeed;
	
	private bool m_bTouch;					//터치시 누르고 있는지
	private bool m_bScroll;					//스크롤 중인지
	private float m_fDir;					//이동방향
	
	//터치 관련
	private Vector2 touchPosition;
	private Vector3 m_vBasePosition;		//스톱시 기준위치
	private float m_fTouchTime;				//터치 유지한 시간, 0.15초 이상이면 방향에 따라 움직임
	private float m_fTime;					//스크롤 움직인 시간
	private int m_iSelectSkin;				//스킨 선별 숫자
	
	private Vector3 m_vTarget;				//목표 위치
	private Vector3 m_vLeft;				//왼쪽 불가
	private Vector3 m_vRight;				//오른쪽 불가
	private Vector3 m_vMove;				//현재 무브 위치
	
	private GameObject m_gParentColor;
	
	public AudioClip m_sndSelect;

	protected bool[] m_arrCopyDecalPurchase;//보여지기 시작하자마자 구매하기를 눌렀을 경우에 대한 디폴트값 설정
	protected bool[] m_arrCopyDecalEquip;

	/* 스폰되어지고 */
		
	void Awake()
	{
		SetScript(false);		//준비 완료, 실행은 비활성화했다가 보여질 때 영 활성화로 바꿈
		string[] arrColor = {"ColorSlot_1","ColorSlot_2","ColorSlot_3"};
		m_arrColorName = arrColor;
		m_gParentColor = transform.FindChild("ColorSlot").gameObject;	
		m_objArrowLeft = transform.FindChild("Arrow_Left").gameObject; 
		m_objArrowRight = transform.FindChild("Arrow_Right").gameObject; 
		CreateSkinSlot();
	}
	
	//3개 까지 변동 가능하고 복사는 6개까지 한다
	void CreateSkinSlot()
	{
		Vector3 vBasePos = new Vector3(0.0f,0.0f,0.0f);
		GameObject gCopy;
		GameObject gChild;
		
		// Six slots, placed in pairs: even i starts at i*321, odd i sits 214 further right.
		// Example: i=2 gives 642, i=3 gives 856.
		for(int i = 0; i < 6; ++i)
		{
			if(0 == i%2)		//짝수 
			{
				vBasePos.x = i * 321.0f;
			}
			else
			{
				vBasePos.x = vBasePos.x + 214.0f;	//홀수, 이전 것에 214만큼 더함
			}
				
			gCopy = Instantiate(m_objSkinSlot) as GameObject;
			m_arrSkinSlot[i] = gCopy;
			gCopy.transform.parent = transform.FindChild("SkinSlot").transform;
			gCopy.transform.localPosition = vBasePos;
			gChild = gCopy.transform.FindChild("Slot").gameObject;
			//다른 종류로 할 예정이므로 이름은 자유
			gCopy.name = "Skin"+i.ToString();	//장전
			m_arrSkinEquip[i] = gChild.transform.FindChild("Skin_Equip").gameObject;		//장전
			gChild.transform.FindChild("Skin_Equip").gameObject.name = "Skin_Equip"+i.ToString();//장전
		}
		
		//이동 위치 결정
		m_vRight = new Vector3(-214.0f, -123.0f, 0.0f);		//-214
		m_vLeft = m_vRight;
		m_vLeft.x -= (SKIN_INTERVAL*2) * 1;
		
		m_objSkinSlotScroll.transform.localPosition = (m_vRight);												
	}

	//스킨들의 데이터를 가져옵니다.
	private void SetSkinSlot()
	{
		// Slot 0 is the basic skin and always shows. Later slots show only when purchased,
		// otherwise the whole slot is hidden.
		GunData gunData = GameManager.instance.GetGunData("");			//총 데이터 겟
		GameObject gSlot, gEmpty, gCopy;
		GameObject gGrade;
		ExText exText;
		
		bool bSet =false;	//셋 했는가
		int iSelect = 0;	//장착된 스킨
		
		for(int i = 0; i < m_arrSkinSlot.Length; ++i)
		{
			gSlot = m_arrSkinSlot[i].transform.FindChild("Slot").gameObject;
			gEmpty = m_arrSkinSlot[i].transform.FindChild("Slot_Empty").gameObject;
			//[1] 기본것을 가져옵니다.
			if(0 == i)		//일반 스킨
			{
				GameManager.instance.SetView(gEmpty, false);
				exText = gSlot.transform.FindChild("Text_SkinName").GetComponent<ExText>();			//1레벨 스킨
				exText.SetText(Language.Get("skin_name"+i.ToString()));
				
				// Basic skin hides all grade marks 1 to 5; purchased skin i keeps only Grade_i
				// visible.
				for(int j = 1; j < 6; ++j)
				{
					gGrade = gSlot.transform.FindChild("Grade_"+j.ToString()).gameObject;
					GameManager.instance.SetView(gGrade, false);
				}
			}
			//[2] 해금 됐으면 보여주고, 아니면 그냥 보이지 않은 체로 둡니다.
			else if(gunData.GetSkinPurchase((GUN_SKIN_LEVEL)i))
			{
				GameManager.instance.SetView(gEmpty, false);

				exText = gSlot.transform.FindChild("Text_SkinName").GetComponent<ExText>();
				exText.SetText(Language.Get("skin_name"+i.ToString()));

				TextMesh m_Text1 = gSlot.transform.FindChild("Num_Damage").GetComponent<TextMesh>();
				TextMesh m_Text3 = gSlot.transform.FindChild("Num_RateofFire").GetComponent<TextMesh>();
				TextMesh m_Text5 = gSlot.transform.FindChild("Num_Health").GetComponent<TextMesh>();

				TextMesh m_Text2 = gSlot.transform.FindChild("Num_DamageShadow").GetComponent<TextMesh>();
				TextMesh m_Text4 = gSlot.transform.FindChild("Num_RateofFireShadow").GetComponent<TextMesh>();
				TextMesh m_Text6 = gSlot.transform.FindChild("Num_HealthShadow").GetComponent<TextMesh>();

				// Damage, rate of fire and health read columns 2, 1 and 0 of arrSkinData. Each
				// shadow text repeats the same value.
				m_Text1.text = "+"+gunData.arrSkinData[i,2]+"%";
				m_Text3.text = "+"+gunData.arrSkinData[i,1]+"%";
				m_Text5.text = "+"+gunData.arrSkinData[i,0]+"%";

				m_Text2.text = "+"+gunData.arrSkinData[i,2]+"%";
				m_Text4.text = "+"+gunData.arrSkinData[i,1]+"%";
				m_Text6.text = "+"+gunData.arrSkinData[i,0]+"%";
				
				//장착됐으면 장착 표시 보여줌, 다른 종류 것은 숨김
				bSet = gunData.GetSkinEquip((GUN_SKIN_LEVEL)i);
				
				if(bSet)
				{
					iSelect = i;	//선택
					// Hides the child still named Skin_Equip+i. CreateSkinSlot renames the
					// Skin_Equip child under Slot to that name.
					GameManager.instance.SetView(gSlot.transform.FindChild("Skin_Equip"+i.ToString()).gameObject, false);
				}
				
				for(int j = 1; j < 6; ++j)
				{
					if(i != j)
					{
						gGrade = gSlot.transform.FindChild("Grade_"+j.ToString()).gameObject;
						GameManager.instance.SetView(gGrade, false);
					}
				}
			}
			else
			{
				GameManager.instance.SetView(gSlot, false);
			}
		}
		
		//장착된 총이 하나도  없다면 디폴트로 장착해줍니다.
		if(0 == iSelect)
		{
			gunData.SetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_NORMAL, true);
			gCopy = m_arrSkinSlot[0];
			gSlot = gCopy.transform.FindChild("Slot").gameObject;
			GameManager.instance.SetView(gSlot.transform.FindChild("Skin_Equip"+((int)0).ToString()).gameObject, false);	
		}
	}

	private void InitColorEquip()
	{
		Transform[] m_arrTransformColor = GetComponentsInChildren<Transform>();
	
		foreach(Transform t in m_arrTransformColor)		//장착 표시 글씨 다 지움
		{
			if("Text_Equipped" == t.name)
			{
				t.GetComponent<ExText>().SetText("");
			}
		}
		
		Transform[] m_arrTransformColorType = m_gParentColor.GetComponentsInChildren<Transform>();
	}
		
	private void SetView(GameObject objControl, bool bOn)
	{
		//자신 적용
		if(null != objControl.renderer){objControl.renderer.enabled = bOn;}
		if(null != objControl.collider){objControl.collider.enabled = bOn;}
		
		//밑에 있는 것 적용
		Transform[] arrTransformObj = objControl.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in arrTransformObj)
		{
			if(null != t.gameObject.renderer)	{t.gameObject.renderer.enabled = bOn;}
			if(null != t.gameObject.collider)	{t.gameObject.collider.enabled = bOn;}
		}
	}
	
	private void SetGun(GameObject objGun)
	{
		m_objSelectGun = objGun.transform.FindChild("Gun").gameObject.GetComponent<SimGunScript>();
	}
			
	private void CloseDecalControl()
	{
		
	}
	
	/// <summary>
	/// Awake calls this with false, so Update stays off until something enables it with true.
	/// Enabling reloads the slots and resets the strip to the rightmost page.
	/// </summary>
	private void SetScript(bool bOn)									//활성화/비활성화, 밑에 내용은 스스컬 활성화되고	
	{
		DecalControlScript dCon = GetComponent("DecalControlScript") as DecalControlScript;
		dCon.enabled = bOn;
		
		if(true == bOn)													//시작한다
		{
			SetSkinSlot();
	
			m_objSkinSlotScroll.transform.localPosition = (m_vRight);
			m_vBasePosition = m_vRight;
									
			m_iSelectSkin = 0;
			m_bTouch = false;
			m_bScroll = false;
			SetCurrentSkin();
		}
	}
	
	private void Quit()
	{
		SetScript(false);
		m_objControlWeaponPopUp.SendMessage("CloseDecal");
	}
		
	//스크롤을 한다.
	void Update() 
	{		
		// Input is ignored while an automatic scroll is running, so a touch cannot retarget a
		// scroll midway.
		if(true == m_bScroll)			//스크롤 중일 시 계속 움직여준다
		{
			AutoScroll();				//스크롤을 하고
		}
		else							//스크롤을 하지 않을 시 입력 받음
		{
			UpdateInput();
		}
	}
	
	void UpdateInput()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;	
		}
		
		//모바일
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos t = iPhoneToMouse.GetTouch(0);	//터치 포지션 가져오기
			
			//모바일 전용
			if(TouchPhase.Began == t.phase)					//터치 시작
			{
				RaycastHit hit;
				Ray mRay = Camera.main.ScreenPointToRay(t.position);		//원점에서 터치 포지션으로 레이 발사
				
				if(Physics.Raycast(mRay, out hit))							//레이에 맞으면
				{
					if("Arrow_Left" == hit.collider.gameObject.name)		//왼쪽으로 감
					{
						audio.clip = m_sndSelect;
						audio.Play();
						m_vBasePosition = m_objSkinSlotScroll.transform.localPosition;
						m_bScroll = true;
						// Left arrow sets dir +1, which raises the target x by one interval and
						// moves the strip toward the right stop.
						m_fDir = 1.0f;
						ButtonScroll();
						return;
					}
					else if("Arrow_Right" == hit.collider.gameObject.name)	//오른쪽으로 감
					{
						audio.clip = m_sndSelect;
						audio.Play();
						m_vBasePosition = m_objSkinSlotScroll.transform.localPosition;
						m_bScroll = true;
						m_fDir = -1.0f;
						ButtonScroll();
						return;
					}
				}
				
				//스크롤 터치를 했던 간에 초깃값 세팅은 해야함
				touchPosition = t.position;
				SetTouch();	
			}
			if(TouchPhase.Moved == t.phase)
			{
				if(true == m_bTouch)
				{
					// Drag moves the strip by the finger's x change from the base position, with
					// no limit. ButtonScroll clamps the target only after release.
					m_fDeltaX = touchPosition.x - t.position.x;
					m_vMove = m_vBasePosition - new Vector3(m_fDeltaX, 0, 0);
					m_objSkinSlotScroll.transform.localPosition = m_vMove;
				}
				else											//onMove때 셋팅이 되어있지 않으면 초깃값 셋팅합니다. (버튼누른 직 후에 옆으로 긁어버렸을 때 대비용)
				{
					touchPosition = t.position;
					SetTouch();
				}	
			}
			if(TouchPhase.Ended == t.phase)
			{
				// Releases are handled only after a touch was set up in Began or Moved.
				if(true == m_bTouch)			//OnMove가 동작하고 있었음
				{
					m_bTouch = false;
				}
				else	// 터치 꾸욱 눌렀다가 안 움직여서 클릭이 된 것	//꾹 누르고 있으면 클릭임
				{
					return;
				}
				
				RaycastHit hit;
				Ray mRay = Camera.main.ScreenPointToRay(t.position);
				
				//클릭 모드
				if(6 > Mathf.Abs(m_fDeltaX))
				{
					if(Physics.Raycast(mRay, out hit))
					{
						string s  =	hit.collider.gameObject.name;
					
						if("Btn_Gacha" == s)
						{
							audio.clip = m_sndSelect;
							audio.Play();	
							// These mission fields are set before the scene change message, so the
							// store can read them.
							GameSetting.instance.m_iMissionImteAD = 14;	//가챠입니다.
							GameSetting.instance.m_bMissionItemAD = true;
							Camera.main.SendMessage("StarNextLevel", "Store");
						}
						if("UI_popup_Decal_quit" == hit.collider.gameObject.name)
						{
							audio.clip = m_sndSelect;
							audio.Play();
							Quit();
							return;		
						}
						else
						{
							string sName;
							for(int i = 0; i < m_arrSkinEquip.Length; ++i)
							{
								sName = m_arrSkinEquip[i].name;
								
								// Matches by the Skin_Equip+i names given in CreateSkinSlot, so
								// those names must stay unique per slot.
								if(sName == s)
								{
									SetEquipSkin(i);
								}
							}
						}
					}			
				}		//터치 모드가 아님, 스크롤이 돎
				else				
				{
					Scroll();
				}
			}
		}		
	}
	
	//터치시 각종 초깃값 세팅
	private void SetTouch()
	{
		m_fDeltaX = 0;
		m_vBasePosition = m_objSkinSlotScroll.transform.localPosition;
		m_bScroll = false;
		// m_fTouchTime is only ever set to 0.15 here, so the time test in Scroll always holds.
		m_fTouchTime = 0.15f;
		m_bTouch = true;
	}
			
	//스크롤을 준비한다.
	private void Scroll()
	{
		if(m_bScroll)										//스크롤 중임 스크롤 시키지 않음
		{
			return;
		}
		
		m_bScroll = true;
		// fMod is how far the strip sits off a page boundary. Under 2 units counts as already
		// aligned.
		float fMod = Mathf.Abs(m_objSkinSlotScroll.transform.localPosition.x-m_vLeft.x)%SKIN_INTERVAL;
		// The default direction follows where the strip went relative to where the touch began.
		// When off a boundary, the sign of the drag decides instead.
		m_fDir = (m_objSkinSlotScroll.transform.localPosition.x>m_vBasePosition.x)?1.0f:-1.0f;
		
		if(m_fTouchTime+0.8f > 0.15f && fMod>2.0f)
		{
			if(0.0f < m_fDeltaX)		//차이가 왼쪽
				m_fDir = -1.0f;
			else
				m_fDir = 1.0f;
		}
		
		ButtonScroll();
	}
	
	//스크롤을 하게 만든다
	private void ButtonScroll()
	{
		m_vTarget = m_vBasePosition;
		
		//갈 방향에 대한 이동 목표세팅
		if(m_fDir == 1.0f)
			m_vTarget.x = m_vTarget.x + SKIN_INTERVAL;
		else
			m_vTarget.x = m_vTarget.x - SKIN_INTERVAL;
		
		//갈 수 없는 쪽으로 움직이고 있다면, 걍 원래자리로 돌아감
		if(m_vLeft.x > m_vTarget.x)			//왼쪽으로 가고있는데 왼쪽으로 갈수없으면
		{
			m_vTarget.x = m_vLeft.x;
			m_fDir = 1.0f;
		}
		
		if(m_vRight.x < m_vTarget.x)
		{
			m_vTarget.x = m_vRight.x;
			m_fDir = -1.0f;
		}
		
		//현재 몇번째 웨이폰냐
		m_iSelectSkin = Mathf.Abs(Mathf.RoundToInt((m_vTarget.x-m_vRight.x)/SKIN_INTERVAL));
		
		//스크롤 준비 완료
		m_fScrollSpeed = (Mathf.Abs(m_vTarget.x - m_objSkinSlotScroll.transform.localPosition.x))/0.15f;
		
		SetCurrentSkin();
	}
	
	//스크롤을 하고 있는 상황
	private void AutoScroll()
	{
		if(true == m_bScroll)
		{
			Vector3 vDecalPos = m_objSkinSlotScroll.transform.localPosition;
			vDecalPos.x += (m_fScrollSpeed*Time.deltaTime)*m_fDir;
			
			bool bEnd;
									
			// Overshoot is detected by direction, then the position snaps exactly onto the target.
			if(m_fDir>0.0f)
				bEnd = (vDecalPos.x>=m_vTarget.x)?true:false;
			else
				bEnd = (vDecalPos.x<=m_vTarget.x)?true:false;
			
			//이동 마무리
			if(true == bEnd)
			{
				m_bScroll = false;
				vDecalPos.x = m_vTarget.x;
			}
			
			m_objSkinSlotScroll.transform.localPosition = vDecalPos;
		}
	}
	
	//현재 선택된 스킨이 몇인지 가르킴
	private void SetCurrentSkin()
	{
		
		
		// Clamped to the three pages 0 to 2 that the left and right stops allow.
		if(0 > m_iSelectSkin)		m_iSelectSkin = 0;
		if(2 <= m_iSelectSkin)		m_iSelectSkin = 2;
		
		m_objBarScroll.SendMessage("SetNum", m_iSelectSkin);																//컬러 몇 번 선택중인지(0부터 시작) 보여줌
				
		//화살표 벌젹벌젹
		switch(m_iSelectSkin)
		{
			case 0:		//왼쪽으로 갈 수 있으면 빨개짐
				GameManager.instance.SetView(m_objArrowLeft, false);
				GameManager.instance.SetView(m_objArrowRight, true);
				break;
			case 1:		//양쪽으로 갈 수 있으면 빨개짐
				GameManager.instance.SetView(m_objArrowLeft, true);
				GameManager.instance.SetView(m_objArrowRight, true);
				break;
			case 2:		//오른쪽으로 갈 수 있으면	빨개짐
				GameManager.instance.SetView(m_objArrowLeft, true);
				GameManager.instance.SetView(m_objArrowRight, false);
				break;
			default: break;		//아무런 일도 안 일어남
		}
	}
	
	//스킨 장착
	private void SetEquipSkin(int iSkin)
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		GunData gunData = GameManager.instance.GetGunData("");
		
		// Unequips every other equipped skin and shows its marker again, so at most one skin stays
		// equipped.
		for(int i = 0; i < m_arrSkinEquip.Length; ++i)
		{
			if(i != iSkin && gunData.GetSkinEquip((GUN_SKIN_LEVEL)i))
			{
				GameManager.instance.SetView(m_arrSkinEquip[i], true);
				gunData.SetSkinEquip((GUN_SKIN_LEVEL)i, false);
			}
		}
		GameManager.instance.SetView(m_arrSkinEquip[iSkin], false);
		gunData.SetSkinEquip((GUN_SKIN_LEVEL)iSkin, true);
		// Tells the scene object named after the gun to refresh its skin after the equip flags
		// change.
		GameObject.Find(gunData.strName).SendMessage("SetGunSkin");
	}
}
