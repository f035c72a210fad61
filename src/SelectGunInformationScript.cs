/*
 * Drives the detail panel for one chosen gun: OnStart takes the gun object, computes its
 * level-adjusted stats, fills the name, level, gauge, stat and price texts, and shows either a Buy
 * or a Play control depending on whether the gun is owned. Touches are read in Update only while
 * this component is enabled, and SetScript toggles that flag. Each sub-view (decal, simulation,
 * weapon info, pop-ups) disables it when it opens, and the matching Close method re-enables it.
 * The same flag also gates the purchase-event subscription that feeds ItemPurchaseSuccessView.
 * After each view change, the owned state, the GP bonus marker and the hell-mode lock are re-read
 * from GameManager.
 */
using UnityEngine;

public class SelectGunInformationScript : MonoBehaviour {
	
	/// <summary>
	/// Gun object passed to OnStart; every later message to the gun and the sim reparenting use it,
	/// so OnStart must run before any button handler.
	/// </summary>
	private GameObject m_objSelectGun;
	public GameObject m_objBar;
	public PopUpScript m_sPopUpMessage;
	public GameObject m_objControlWeaonInfo;
	public GameObject m_objManager;
	public GameObject m_objControlBarInfo;
	public GameObject m_objControlDecal;
	public GameObject m_objControlSim;
	public GameObject m_objControlDefault;
	public GameObject m_objControlBuy;
	public GameObject m_objControlPlay;

	/// <summary>
	/// Gun position, camera position and gun parent are saved by StartSim and put back by CloseSim;
	/// they only hold meaningful values after StartSim has run.
	/// </summary>
	private Vector3 m_vSelectGun;
	private Vector3 m_vMainCamera;
	private Transform m_tParent;

	public AudioClip	m_sndSelect;
	
	private bool	m_bTargetOn;
	
	/// <summary>
	/// Hides the decal, simulation and weapon-info controls and disables this component, so no
	/// input is handled until a SetScript(true) call.
	/// </summary>
	void Start () {
		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlSim, false);
		GameManager.instance.SetView(m_objControlWeaonInfo, false);

		SetScript(false);		
	}
	
	/// <summary>
	/// Because SetScript(false) disables this component, the purchase handler is subscribed only
	/// while the panel is enabled; a purchase event raised while a sub-view or pop-up has it
	/// disabled is not received here.
	/// </summary>
	void OnEnable() {
		EventListenerScript.PurchasedViewEvent += ItemPurchaseSuccessView;
	}

    void OnDisable()
    {
		EventListenerScript.PurchasedViewEvent -= ItemPurchaseSuccessView;
	}

	/// <summary>
	/// Looks the label up by scene name on every call, so an object named Text_NumUserMp must
	/// exist; it shows ViewGp.
	/// </summary>
	void ChangeUserMp() {
		TextMesh Mp = GameObject.Find("Text_NumUserMp").GetComponent<TextMesh>();
		Mp.text = GameManager.instance.ViewGp.ToString();
	}
	
	public void OnStart(GameObject objSelectGun) {
		m_objSelectGun = objSelectGun;
		m_objSelectGun.SendMessage("SelectGun", this.gameObject);
		SetScript(false);
		// CloseWindow later moves the panel to (0, 400, 20).
		this.transform.localPosition = new Vector3(0, 0, 100);
				
		GunData data = GameManager.instance.GetGunData(string.Empty);
		data.LoadKill();
		// Each stat gets level times its per-level upgrade, e.g. level 3 with fUpgradeDamage 2
		// adds 6 damage. Speed is reduced instead, so level 2 with fUpgradeShootingSpeed 0.1
		// lowers it by 0.2.
		int iCount = data.Level;
		data.fDamage += data.fUpgradeDamage * iCount;
		data.iBullet += data.iUpgradeBullet * iCount;
		data.Speed -= (iCount) * data.fUpgradeShootingSpeed;
		data.fDuration += iCount * data.fUpgradeDuration;
		data.iTotalBullet += iCount * data.iUpgradeTotalBullet;
		ChangeInfoMation();
		
		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlSim, false);
		
		// CollectGun decides ownership: true shows the Play control, false the Buy control.
		bool buy = GameManager.instance.CollectGun(data); 
		GameManager.instance.SetView(m_objControlBuy, !buy);
		GameManager.instance.SetView(m_objControlPlay, buy);
		
		TextMesh mp = m_objControlBuy.transform.FindChild("Text_NumMp").GetComponent<TextMesh>();
		TextMesh dollar = m_objControlBuy.transform.FindChild("Text_Numdollar").GetComponent<TextMesh>();
		
		ExText textDifficulty = m_objControlPlay.transform.FindChild("Text_Difficulty").GetComponent<ExText>();
		
		// A non-zero cash price shows the dollar text and hides the MP icon and text. Only item
		// numbers 3 and 5 take their difficulty label from iDifficulty; every other paid gun uses
		// entry 4 of the difficulty tables. GP-priced guns hide the dollar text and show iMp.
		if (data.fCashPrice != 0) {
			if(data.iItemNumber == 3 
			|| data.iItemNumber == 5) {			
				 textDifficulty.strAddress = GameSetting.instance.DIFFICULTY_STRING[data.iDifficulty];
				textDifficulty._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[data.iDifficulty];
			}
			else {
				textDifficulty.strAddress = GameSetting.instance.DIFFICULTY_STRING[4];
				textDifficulty._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[4];
			}			
			
			m_objControlBuy.transform.FindChild("UI_popup_mp").gameObject.renderer.enabled = false;
			
			GameManager.instance.SetView(m_objControlBuy.transform.FindChild("Text_NumMp").gameObject, false);
			dollar.text = data.fCashPrice.ToString();
		}
		else {
			GameManager.instance.SetView(m_objControlBuy.transform.FindChild("Text_Numdollar").gameObject, false);
			textDifficulty.strAddress = GameSetting.instance.DIFFICULTY_STRING[data.iDifficulty];
			textDifficulty._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[data.iDifficulty];
			mp.text = data.iMp.ToString();
		}

		textDifficulty.SetLanguageText();
		
		// The GP bonus marker starts hidden; ClearGpBonus is called only when GetStgageGrade
		// returns -1 for the stage numbered by eStage_CountKind_30.
		GameObject objGp = m_objControlDefault.transform.FindChild("GpBonus").gameObject;
		GameManager.instance.SetView(objGp, false);
		int iReslut = GameManager.instance.GetStgageGrade(data.strName, (int)eStageCountKind.eStage_CountKind_30);
		if(iReslut == -1)
		    PageScript.ClearGpBonus(data.iCategory, objGp);
		    
		SetHellMode();
	}
	
	/// <summary>
	/// Unlike OnStart, reads the gun named by strGun. Asks for the grade of stages 1 up to the
	/// value of eStage_CountKind_30 and stops at the first -1. The lock on the hell button is shown
	/// only when some stage returned -1 and the gun is purchased; otherwise it is hidden.
	/// </summary>
	private void SetHellMode() {
		GunData data = GameManager.instance.GetGunData(GameManager.instance.strGun);
		
		bool IsClearAllStage = true;
        for ( int i=0; i<(int)eStageCountKind.eStage_CountKind_30; ++i )
        {
            int iResult = GameManager.instance.GetStgageGrade(data.strName, i + 1);
			if( iResult == -1 ) {
				IsClearAllStage = false;
				break;
			}
		}

		GameObject objHell = m_objControlPlay.transform.FindChild("UI_popup_hell").gameObject;
		if( !IsClearAllStage && data.Purchase ) {
			GameManager.instance.SetView(objHell.transform.FindChild("lock").gameObject, true);
		}
		else {
			GameManager.instance.SetView(objHell.transform.FindChild("lock").gameObject, false);
		}
	}

	/// <summary>
	/// Rebuilds every panel text from GunData. SetScript(true) calls it, so each re-enable
	/// refreshes the texts. Damage, bullets, speed, duration and total bullets are assigned from
	/// gun_data's values plus the level upgrades.
	/// </summary>
	private void ChangeInfoMation() {
		ChangeUserMp();
		GunData data = GameManager.instance.GetGunData(string.Empty);
		GunData gun_data = GameManager.instance.GetGunData(string.Empty);
		data.LoadKill();
		gun_data.LoadKill();
		int iCount = data.Level;
		data.fDamage = gun_data.fDamage + gun_data.fUpgradeDamage * iCount;
		data.iBullet = gun_data.iBullet + gun_data.iUpgradeBullet * iCount;
        data.Speed = gun_data.Speed - iCount * gun_data.fUpgradeShootingSpeed;
		data.fDuration = gun_data.fDuration + iCount*gun_data.fUpgradeDuration;
		data.iTotalBullet = gun_data.iTotalBullet + iCount*gun_data.iUpgradeTotalBullet;
		
		Level lv = GameManager.instance.GetLevel(GameManager.instance.UserExp);
		// The player level's fPlusHealth is truncated to an int before being added to duration, so
		// 2.7 adds 2.
		data.fDuration += (int)lv.fPlusHealth;
        TextMesh WeaponName= m_objControlBarInfo.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
        WeaponName.text = data.strName;

		TextMesh iLevel = m_objControlBarInfo.transform.FindChild("Text_NumWeaponLv").GetComponent<TextMesh>();
		// Gives, for example, "Lv. 3/10" for level 3 with iMaxLevel 10.
		iLevel.text = "Lv. " + data.Level.ToString() + '/' + data.iMaxLevel.ToString();
		
		GameObject Guage = GameObject.Find("WeaponLv_guage").gameObject;
		
		Vector3 vTransform = Guage.transform.localScale;
		// ExpRate becomes the gauge's x scale directly, so 0.5 gives half the scale that 1 gives.
		vTransform.x = data.ExpRate;
		
		Guage.transform.localScale = vTransform;
		
		TextMesh Damage   = m_objControlDefault.transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
		TextMesh Speed    = m_objControlDefault.transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
		TextMesh Bullet   = m_objControlDefault.transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
		// Bullets are written before the skin loop, so skins never change the shown bullet count.
		Bullet.text = data.iBullet.ToString();
		TextMesh Duration = m_objControlDefault.transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();

		float iShootSpeed= data.ShootingSpeed();

		// Skin levels 1 to 5 are checked. Each equipped one multiplies damage by column 2,
		// duration by column 0 and shoot speed by column 1 of arrSkinData, read as percentages.
		// Bonuses compound: damage 100 with two 10% skins gives 110, then 121.
		for(int i = 1;i<6;i++)
		{
			if(data.GetSkinEquip((GUN_SKIN_LEVEL)i))
			{
				data.fDamage *= 1 + data.arrSkinData[i, 2] / 100f;
				data.fDuration *= 1 + data.arrSkinData[i, 0] / 100f;
				iShootSpeed *= 1 + data.arrSkinData[i, 1] / 100f;
			}
		}

		// Truncates shoot speed to two decimals: 3.14159 becomes 314.159, then 314, then 3.14.
		iShootSpeed = (int)(iShootSpeed*100)/100.0f; 
		Damage.text   = Mathf.Round(data.fDamage).ToString();
		Duration.text = Mathf.Round(data.fDuration).ToString();
		Speed.text    = iShootSpeed.ToString();
	}
	
	
	
	private void SetPopUp() {
		SetScript(true);
	}
	
	/// <summary>
	/// Looks up the SelectGunInformationScript on this object and sets its enabled flag. That flag
	/// gates Update input and, through OnEnable and OnDisable, the purchase subscription. Enabling
	/// also refreshes the info texts.
	/// </summary>
	private void SetScript(bool bOn) {
		
		SelectGunInformationScript script = this.GetComponent("SelectGunInformationScript") as SelectGunInformationScript;
		
		script.enabled = bOn;

		if (bOn)
			ChangeInfoMation();

	}

	/// <summary>
	/// Moves the panel to (0, 400, 20), re-enables the manager and bar, sets the SelectMenu state
	/// and sends UnSelectGun to the gun with the manager as argument.
	/// </summary>
	private void CloseWindow() {
		this.transform.localPosition = new Vector3(0, 400, 20);
		SetScript(false);
		m_objManager.SendMessage("SetScript", true);
		m_objBar.SendMessage("SetScript", true);		
		m_objManager.SendMessage("SetState", SelectState.SelectMenu);
		
		m_objSelectGun.SendMessage("UnSelectGun", m_objManager);
	}
	
	/// <summary>
	/// Leaves the decal control as the only visible sub-view, hands it the gun and input, and
	/// disables this panel until it is re-enabled, as CloseDecal does.
	/// </summary>
	private void StartDecal() {
		GameManager.instance.SetView(m_objControlDecal, true);
		GameManager.instance.SetView(m_objControlBarInfo, false);
		GameManager.instance.SetView(m_objControlDefault, false);
		GameManager.instance.SetView(m_objControlBuy, false);
		GameManager.instance.SetView(m_objControlPlay, false);
		GameManager.instance.SetView(m_objControlSim, false);
	

		m_objSelectGun.SendMessage("SelectGunDecal");
		m_objControlDecal.SendMessage("SetGun", m_objSelectGun.transform.gameObject);
		m_objControlDecal.SendMessage("SetScript", true);
		SetScript(false);

	}
	/// <summary>
	/// Undoes StartDecal: shows the default and bar info, recomputes Buy or Play from CollectGun,
	/// re-enables the gun's script, reapplies the GP bonus and hell lock, and re-enables this panel
	/// last.
	/// </summary>
	private void CloseDecal() {

		GunData data = GameManager.instance.GetGunData(string.Empty);

		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlSim, false);
		bool buy = GameManager.instance.CollectGun(data);
		GameManager.instance.SetView(m_objControlBuy, !buy);
		GameManager.instance.SetView(m_objControlPlay, buy);
		GameManager.instance.SetView(m_objControlDefault, true);
		GameManager.instance.SetView(m_objControlBarInfo, true);

		m_objSelectGun.SendMessage("SetScript", true);
		m_objSelectGun.SendMessage("UnSelectGunDecal");
		GameObject objGp = m_objControlDefault.transform.FindChild("GpBonus").gameObject;
		GameManager.instance.SetView(objGp, false);
		int iReslut = GameManager.instance.GetStgageGrade(data.strName, (int)eStageCountKind.eStage_CountKind_30);
		if(iReslut == -1)
			PageScript.ClearGpBonus(data.iCategory, objGp);
		
		SetHellMode();

		SetScript(true);
	}
	
	
	
	/// <summary>
	/// Must run before CloseSim, which restores these saved values.
	/// </summary>
	private void StartSim() {
		m_vSelectGun = m_objSelectGun.transform.position;
		
		m_tParent = m_objSelectGun.transform.parent;
		m_vMainCamera = Camera.main.transform.position;
		
		// Layer 2 is Unity's built-in Ignore Raycast layer, so with its collider off the gun is
		// not hit by touch raycasts while it moves with the camera.
		m_objSelectGun.collider.enabled = false;
		
		m_objSelectGun.gameObject.layer = 2;
		
		m_objSelectGun.transform.parent = Camera.main.transform;
		
		m_objSelectGun.SendMessage("SetScript", false);
		
		// Moves the camera to the sim control's x and y while keeping the camera's own z.
		Vector3 vCameraPos = m_objControlSim.transform.position;
		vCameraPos.z = Camera.main.transform.position.z;
		
		Camera.main.transform.position = vCameraPos;
		
		GameManager.instance.SetView(m_objControlSim, true);
		GameManager.instance.SetView(m_objControlBuy, false);
		GameManager.instance.SetView(m_objControlPlay, false);
		GameManager.instance.SetView(m_objControlDefault, false);
		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlBarInfo, false);
		GameManager.instance.SetView(m_objSelectGun.transform.FindChild("light").gameObject, false);

		
		m_objControlSim.SendMessage("SetGun", m_objSelectGun.transform.gameObject);
		m_objControlSim.SendMessage("SetScript", true);
		SetScript(false);
		
			
	}
	/// <summary>
	/// Reverses StartSim: camera position, gun parent and gun position come from the saved fields,
	/// and the layer is set to 0, Unity's Default layer.
	/// </summary>
	private void CloseSim() {
		Camera.main.transform.position = m_vMainCamera;
		
		m_objSelectGun.transform.parent = m_tParent;
		
		m_objSelectGun.transform.position = m_vSelectGun;
		
		m_objSelectGun.gameObject.layer = 0;
		
		m_objSelectGun.collider.enabled = true;
		
		m_objSelectGun.SendMessage("SetScript", true);
		
		GunData data = GameManager.instance.GetGunData(string.Empty);		
		
		GameManager.instance.SetView(m_objControlSim, false);
		bool buy = GameManager.instance.CollectGun(data);
		GameManager.instance.SetView(m_objControlBuy, !buy);
		GameManager.instance.SetView(m_objControlPlay, buy);
		GameManager.instance.SetView(m_objControlDefault, true);
		GameManager.instance.SetView(m_objControlBarInfo, true);
		
		GameManager.instance.SetView(m_objSelectGun.transform.FindChild("light").gameObject, true);

		data.LoadKill();
		GameObject objGp = m_objControlDefault.transform.FindChild("GpBonus").gameObject;
		GameManager.instance.SetView(objGp, false);
		int iReslut = GameManager.instance.GetStgageGrade(data.strName, (int)eStageCountKind.eStage_CountKind_30);
		if(iReslut == -1)
			PageScript.ClearGpBonus(data.iCategory, objGp);
		
		
		
		SetScript(true);
		SetHellMode();
	}
	/// <summary>
	/// Disables this panel, shows the weapon-info view and hands it this object through SetControl
	/// before enabling its script.
	/// </summary>
	private void ViewGunInfo() {
	
		SetScript(false);
		GameManager.instance.SetView(m_objControlWeaonInfo, true);
		m_objControlWeaonInfo.SendMessage("SetControl", this.gameObject);
		m_objControlWeaonInfo.SendMessage("SetScript", true);		
	}
	
	/// <summary>
	/// Only category 1 guns qualify. When CanIndicate allows the key INDICATE_GUN_ plus the gun
	/// name, the info view opens instead of the mission scene and true is returned.
	/// </summary>
	private bool CanInformation() { // 최초 실행 할 때 안내문을 보았는지 볼 수 있는지 체크
		
		GunData data = GameManager.instance.GetGunData(string.Empty);
		if( data.iCategory == 1 && GameSetting.instance.CanIndicate("INDICATE_GUN_" + data.strName) ) {
			ViewGunInfo();
			return true;
		}
		
		return false;
	}

	
	private void SetMissionScene()
	{
		m_objManager.SendMessage("StarNextLevel", "Mission");	
	}
	
	private void Quit()
	{		
		this.audio.clip = m_sndSelect;
		this.audio.Play();
		CloseWindow();		
	}
	
	/// <summary>
	/// Escape quits at once. Otherwise only the first touch is read, and only in its Ended phase.
	/// The ray from that point is matched by collider name, and each matched button plays the
	/// select sound before its action.
	/// </summary>
	private void UpdateInput() {
		
		if( Input.GetKeyDown(KeyCode.Escape)){Quit();return;}
		if( 0 < iPhoneToMouse.touchCount ) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if( touch.phase == TouchPhase.Ended ) {
      		  	RaycastHit hit;
				
       			Ray ray = Camera.main.ScreenPointToRay(touch.position);
				
       			if( Physics.Raycast(ray, out hit) ) { // ray가 다른 object에 충돌했을 경우
       				
					
					if("UI_popup_Weapon_quit" == hit.collider.gameObject.name){						
						Quit();return;}
					if ("UI_popup_fire" == hit.collider.gameObject.name)
						
					{
						this.audio.clip = m_sndSelect;
						this.audio.Play();
						
						StartSim();
						return;
					}
					
					if ("UI_popup_play" == hit.collider.gameObject.name)
					{
						this.audio.clip = m_sndSelect;
						this.audio.Play();
						if( !CanInformation() )
							SetMissionScene();

						return;
					}
					
					if ("UI_popup_decal" == hit.collider.gameObject.name)
					{						
						this.audio.clip = m_sndSelect;
						this.audio.Play();
						
						StartDecal();
						
						return;
					}
					if ("UI_popup_Weapon_info" == hit.collider.gameObject.name)
					{
						this.audio.clip = m_sndSelect;
						this.audio.Play();
						
						ViewGunInfo();
						
						return;
					}
					// Hell mode needs every stage up to eStage_CountKind_30 graded. If any stage
					// is ungraded, a message box is loaded from Resources and placed 10 units in
					// front of the camera, and this panel and the bar are disabled. If all are
					// cleared, Stage and LastStage are set to 31 and the game scene is requested.
					if ("UI_popup_hell" == hit.collider.gameObject.name)
					{
						this.audio.clip = m_sndSelect;
						this.audio.Play();
						
						GunData data = GameManager.instance.GetGunData(GameManager.instance.strGun);
						bool IsClearAllStage = true;
						for ( int i=0; i<(int)eStageCountKind.eStage_CountKind_30; ++i )
						{
							int iResult = GameManager.instance.GetStgageGrade(data.strName, i + 1);
							if( iResult == -1 ) {
								IsClearAllStage = false;
								break;
							}
						}
						
						
						if( !IsClearAllStage ) {
							GameObject objPopUp = (GameObject)GameObject.Instantiate(Resources.Load("Common/Popup/UI_MessageBox"));
							objPopUp.SendMessage("SetControl", this.gameObject);
							PopUpScript PopUp = objPopUp.GetComponent<PopUpScript>();
							PopUp.SetMessage(PopUpScript.eMessagePopUp.BossRushIndicate, string.Empty, string.Empty);
							objPopUp.transform.parent = Camera.main.transform;
							objPopUp.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
							SetScript(false);
							m_objBar.SendMessage("SetScript", false);
						}
						else {
							GameManager.instance.Stage = 31;
							GameManager.instance.LastStage = 31;
							m_objManager.SendMessage("StarNextLevel", GameSetting.instance.SCENE_GAME);
						}
					}
					
					if ("UI_popup_unlock" == hit.collider.gameObject.name)
					{
						this.audio.clip = m_sndSelect;
						this.audio.Play();
						
						GunData data = GameManager.instance.GetGunData(string.Empty);
						// Unlock acts only when CollectGun reports the gun as not owned.
						if (!GameManager.instance.CollectGun(data)) {
							if (data.fCashPrice != 0) { // 유료 구매 처리 시작
								SItem item;
								// In the Editor a cash gun is marked purchased directly, with no
								// store call. The purchase count index is iCategory - 1, so
								// category 1 uses index 0.
								if (Application.isEditor) {
									data.Purchase = true;
									int bCount = GameManager.instance.GetGunPurchaseCount(data.iCategory - 1);
									bCount++;
									GameManager.instance.SetGunPurchaseCount(data.iCategory - 1, bCount);
									
									if (data.iItemNumber == 5)
										GameSetting.instance.SetIndicate("INDICATE_AK47CAMOU", true);	
									else if (data.iItemNumber == 6)
										GameSetting.instance.SetIndicate("INDICATE_VECTOR", true);	
									
									return;
								} else {
									// Store item type is 11 for item 5, 18 for item 6 and 10
									// otherwise; these are the types ItemPurchaseSuccessView
									// accepts.
									if (data.iItemNumber == 5) {
										item = GameManager.instance.GetItem(11, data.iItemNumber);
									} else if (data.iItemNumber == 6) {
										item = GameManager.instance.GetItem(18, data.iItemNumber);
									} else {
										item = GameManager.instance.GetItem(10, data.iItemNumber);
									}
									if (item.Purchased)
										return;

									PopUpManager.SelectMarketPopup(
										this.gameObject,
										this.transform.parent,
										delegate () { GameSetting.instance.PurchaseItem(item.strProductID, string.Empty); },
										null);
								}
							} else if (GameManager.instance.Gp >= data.iMp && GameManager.instance.CompleteLevel(data)) { 								ViewGunInfo();
								// A GP unlock needs both enough GP and CompleteLevel. It deducts
								// iMp, marks the gun purchased, swaps Buy for Play, refreshes the
								// gun, bar, page and objectives, and increments the category's
								// purchase count.
								GameManager.instance.Gp -= data.iMp;
								data.Purchase = true;
								
								GameManager.instance.SetView(m_objControlBuy, !data.Purchase);
								GameManager.instance.SetView(m_objControlPlay, data.Purchase);
								m_objSelectGun.SendMessage("Change");
								ChangeUserMp();
								
								m_objBar.SendMessage("Change");

								int bCount = GameManager.instance.GetGunPurchaseCount(data.iCategory - 1);
								bCount++;
								GameManager.instance.SetGunPurchaseCount(data.iCategory - 1, bCount);
								
								m_objManager.SendMessage("SetPageBack");
									
								m_objManager.SendMessage("ObjectiveUnLock");
								
								SetSaleInfo(data.iCategory);
								SetHellMode();
							} else if (GameManager.instance.Gp < data.iMp) {
								// This check comes before CompleteLevel, so a player short of both
								// GP and level sees only the GP message.
								SetScript(false);
								m_sPopUpMessage.SetControl(this.gameObject);
								m_sPopUpMessage.SetEnable(true);
								m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.NeedMoreGp, Language.Get("popup_text03"), string.Empty);

							} else if(!GameManager.instance.CompleteLevel(data)) {
								SetScript(false);
								m_sPopUpMessage.SetControl(this.gameObject);
								m_sPopUpMessage.SetEnable(true);
								string strMessage;
								
								if(data.iDifficulty == 2)
									strMessage = "popup_text05";
								else
									strMessage = "popup_text06";
								
									m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.UnLock, Language.Get(strMessage), string.Empty);

							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Finds the page by name, so category 2 gives page_gun02. It tells each active transform under
	/// it tagged Ui_Gun, including the page itself if tagged, to refresh its info bar.
	/// </summary>
	private void SetSaleInfo(int iCategory) {
		
		Transform[] trChild = GameObject.Find("page_gun0" + iCategory.ToString()).GetComponentsInChildren<Transform>();
		foreach(Transform trNode in trChild) {
			if (trNode.CompareTag("Ui_Gun"))
				trNode.SendMessage("SetGunInfoBar");
		}
	}
	
	private void SetBar(bool bOn) {
		
	}
			
	// Update is called once per frame
	void Update () {
		UpdateInput();
	}
	
	void AndroidPurchaseSucceededEvent(string productId)
	{
	}
	
	/// <summary>
	/// Reacts only to item types 10, 11 and 18, and stops if m_objBar is null. It then repeats the
	/// GP unlock steps without deducting GP or changing the purchase count.
	/// </summary>
	void ItemPurchaseSuccessView(string transaction) {
		SItem item = GameManager.instance.GetIdItem(transaction);
		if (item.iType == 10 ||
			item.iType == 11	||
			item.iType == 18) {
			if (m_objBar == null) return;
			GunData gun = GameManager.instance.GetGunData(string.Empty);
			ViewGunInfo();
			gun.Purchase = true;
			
			GameManager.instance.SetView(m_objControlBuy, !gun.Purchase);
			GameManager.instance.SetView(m_objControlPlay, gun.Purchase);
			m_objSelectGun.SendMessage("Change");
			
			ChangeUserMp();
			
			m_objBar.SendMessage("Change");
			
			m_objManager.SendMessage("SetPageBack");
			
			m_objManager.SendMessage("ObjectiveUnLock");
			
			SetSaleInfo(gun.iCategory);
			SetHellMode();
		}
	}
}
