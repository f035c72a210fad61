/*
 * Runs the weapon information popup. SetScript(true) shows it, builds a preview of the current gun
 * in its skin colour and fills in labelled wiki text; SetScript(false) hides it and destroys the
 * preview. While the popup is enabled, Update lets a touch drag the content and quits on Escape or
 * on a release over the quit collider; otherwise it scrolls upward after a delay. The TouchDown
 * and CompleteScroll messages, sent by WeaponNameScript and WeaponContentsScript when they leave
 * view, make the content jump between two fixed positions so the text loops.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponInfoScript : MonoBehaviour {
	TextMesh		m_txtName;
	TextMesh		m_txtTitle;
	TextMesh		m_txtContents;	
	Vector3			m_vFirstDnPos;
	Vector3			m_vFirstUpPos;
	Vector3			m_vBefore;
	
	GameObject		m_objSmallGun;
	
	GameObject		m_objParentControl;
	GameObject		m_objControlScroll;
	Vector3			m_vFirstScroll;
	bool			m_bMove;
	public float	m_fSpeed;
	public float	m_fDelayTime;
	float			m_fTime;
	Vector3			vImagePos = new Vector3(0 , 60, -1);
	
	public Dictionary<string, string[]> m_arrGunWiki = new Dictionary<string, string[]>();
	// Use this for initialization
	void Start () {
		m_objControlScroll		= this.transform.FindChild( "Control").gameObject;
		// Both jump targets are offsets from this start: m_vFirstDnPos is 640 below it, and
		// m_vFirstUpPos, by subtracting -1500, is 1500 above it.
		m_vFirstScroll			= m_objControlScroll.transform.localPosition;
		//아래로 가고 나서 
		m_vFirstDnPos			= m_vFirstScroll - new Vector3(0, 640);//320 ~480픽셀 높이로 나눠서 두번보여주므로 
		//위로 가고 난 후 
		m_vFirstUpPos			= m_vFirstScroll - new Vector3(0, -1500 );
		
		m_txtName				= m_objControlScroll.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
		m_txtTitle				= m_objControlScroll.transform.FindChild("Text_Title").GetComponent<TextMesh>();
		m_txtContents			= m_objControlScroll.transform.FindChild("Text_Contents").GetComponent<TextMesh>();
		
		SetScript(false);
	}

    void ReadXml()
    { 
    }
	
	/// <summary>
	/// Once the content has scrolled above its start, it jumps down to m_vFirstDnPos and rises
	/// through the view again.
	/// </summary>
	void CompleteScroll() {
		if ( m_bMove )
		if ( m_vFirstScroll.y < m_objControlScroll.transform.localPosition.y) {
			m_objControlScroll.transform.localPosition = m_vFirstDnPos;	
		}
	}
	
	/// <summary>
	/// If the content is below its start, it jumps up to m_vFirstUpPos.
	/// </summary>
	void TouchDown() {
		if ( m_bMove )
		if ( m_vFirstScroll.y > m_objControlScroll.transform.localPosition.y) {
			m_objControlScroll.transform.localPosition =m_vFirstUpPos;	
		}
	}
	
	void SetupGun() {
		//총 
        Object obj = Resources.Load("Sim_Guns/" + GameManager.instance.strGun);
        m_objSmallGun = (GameObject)Instantiate(obj);
		m_objSmallGun.transform.parent = m_objControlScroll.transform;		
		m_objSmallGun.transform.localPosition = vImagePos;
		m_objSmallGun.SendMessage("SetInformationSize");
		m_objSmallGun.SendMessage("SetName", GameManager.instance.strGun);
		
		
		GunData data = GameManager.instance.GetGunData(GameManager.instance.strGun);
		Color color;

		 int iSkin = 0;
		bool isSkin = false;

		//우선 엑스트라 부터 체크해서 스킨ok
		for(iSkin = 1  ;  iSkin < 6 ; iSkin++)
		{
			// Picks the lowest equipped skin level from 1 to 5; if none is equipped, isSkin stays
			// false and the colour comes from slot 0.
			if(data.GetSkinEquip((GUN_SKIN_LEVEL)iSkin))
			{
				isSkin = true;
				break;
			}
		}

		if(isSkin ==  true)
			color = GameSetting.instance.COLO_SKIN_BODY[iSkin];
		else //이퀩 된게 1부터 5까지 없으므로 기본.
			color = GameSetting.instance.COLO_SKIN_BODY[0];
		
		m_objSmallGun.SendMessage("SetGunTexture",isSkin);
		m_objSmallGun.SendMessage("SetGunColor", color);
		
		//이름 
		m_txtName.text			= GameManager.instance.strGun;
	
		
		//wiki
		string[] arrGunWiki = new string[] {
			"Type",
			"Place\u00A0of\u00A0origin",
			"In\u00A0service",
			"Manufacturer",
			"Weight",
			"Length",
			"Barrel\u00A0length",
			"Action",
			"Caliber",
			"Rate\u00A0of\u00A0fire",
			"Effective\u00A0range",
			"Feed system",
			"Information" };
		string[] arrWiki		= GameManager.instance.GetGunWiki(m_txtName.text);
		m_txtContents.text		= string.Empty;
		m_txtTitle.text			= string.Empty;
		// Each wiki entry i is labelled by arrGunWiki[i], so arrWiki may hold at most 13 entries.
		// The title gets one newline for each line of the entry, keeping labels level with their
		// text: an entry "a\nb" adds its label followed by two newlines.
		for ( int i = 0 ; i  <arrWiki.Length; i++) { 
			if (arrWiki[i] == null)
				continue;
			m_txtContents.text	+=	arrWiki[i];
			m_txtContents.text	+=	"\n";
			string[]	msg		=	arrWiki[i].Split('\n');
			m_txtTitle.text		+=	arrGunWiki[i];
			if ( 0 < msg.Length ) {
				for ( int j = 0 ; j < msg.Length; j++) {
					m_txtTitle.text	+=	"\n";	
				}
			}
		}	
		
	}
	
	void SetScript(bool bOn) {
		// Enabling or disabling this component also starts or stops Update.
		WeaponInfoScript	m_scrUI				= this.GetComponent("WeaponInfoScript") as WeaponInfoScript;
		m_scrUI.enabled							= bOn;
		
		m_bMove									= bOn;
		if (bOn) {
			m_objControlScroll.transform.localPosition = m_vFirstScroll;
			this.transform.localPosition		= new Vector3(0, 0 , 50);
			SetupGun();
			m_fTime								= 0;
		}
		else {
			// The popup is hidden by moving it far up rather than by deactivating it.
			this.transform.localPosition		= new Vector3(0, 2000, 50);
			Destroy(m_objSmallGun);
		}
	}
	
	//콘트롤 셋팅 
	void SetControl(GameObject objControl) {
		m_objParentControl						= objControl;
	}
	
	void Quit() {
		GunData gun = GameManager.instance.GetGunData(string.Empty);
		// Either marks the indicator and, when gun.Purchase is set, sends the parent to the
		// mission scene, or closes the popup and re-enables the parent through its SetScript
		// message. The parent comes from SetControl.
		if(gun.iCategory == 1 && GameSetting.instance.CanIndicate("INDICATE_GUN_"+gun.strName)) {
			GameSetting.instance.SetIndicate("INDICATE_GUN_"+gun.strName, true);
			
			//구매시 바로 무기큰사진 나옴 
			if(gun.Purchase)
				m_objParentControl.SendMessage("SetMissionScene");
			
		}else {
			SetScript(false);
			m_objParentControl.SendMessage("SetScript", true);		
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		bool bMove = false;
		// Any touch counts as manual movement and suspends auto-scroll for that frame.
		if ( 0 < iPhoneToMouse.touchCount ) {
			iPhoneToMouse.pos pos						= iPhoneToMouse.GetTouch(0);
			bMove = true;
			if (pos.phase		==	TouchPhase.Began) {
				m_vBefore										= pos.position;	
			}
			else if (pos.phase	==	TouchPhase.Moved) {
				// m_vBefore.y becomes previous minus current, so the content moves by current
				// minus previous: a finger going from 100 to 130 moves it up 30.
				m_vBefore.y										-= pos.position.y;
				m_objControlScroll.transform.localPosition		+=  new Vector3(0, -m_vBefore.y);
				m_vBefore.y										= pos.position.y;
			}
			else if (pos.phase	==	TouchPhase.Ended) {
				RaycastHit hit;
				
				Ray ray										= Camera.main.ScreenPointToRay(pos.position);
				if ( Physics.Raycast(ray, out hit) ){
					if( "UI_popup_WeaponInfo_quit" == hit.collider.gameObject.name) {
						Quit();
					}
				}
			}
		}
		// m_fTime counts from the last SetScript(true), so auto-scroll starts m_fDelayTime seconds
		// after the popup opens and runs at m_fSpeed units per second.
		m_fTime				+= Time.deltaTime;
		if ( !bMove && m_bMove  && m_fTime > m_fDelayTime)
		m_objControlScroll.transform.localPosition += new Vector3(0, Time.deltaTime*m_fSpeed);
	}
}
