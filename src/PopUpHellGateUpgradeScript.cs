/*
 * Runs a popup where three berserk upgrades are bought with GP, each with five paid levels.
 * SetTitle reads the GP and the three levels held by GameManager, then redraws each panel's gauge
 * pips, next price and fully-upgraded label. Update turns a finished touch into a raycast and acts
 * on the hit collider's name. A purchase deducts GP, raises the level and calls SetTitle again;
 * too little GP opens the GP store popup through MoneyCharge instead. Quit hands control back to
 * the object stored by SetControl, so SetControl must be sent before Quit can run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpHellGateUpgradeScript : MonoBehaviour
{
	public const int MAX_BERSERK_LEVEL = 6;
	/// <summary>
	/// Number of buyable levels per berserk, so levels run from 0 to 5. Any level below 5 is a
	/// valid index into the five-entry price arrays.
	/// </summary>
	private const int MAX_BERSERK_LEVELCOUNT = 5;
	
	/// <summary>
	/// Object that opened this popup; Quit sends it SetScript(true), so it is null until a
	/// SetControl message arrives.
	/// </summary>
	private GameObject m_objControl;
	public AudioClip m_sndSelect;               //	선택
	
	private TextMesh m_tMoney;

	/// <summary>
	/// Roots of the three upgrade panels. SetTitle looks up their Guage1 to Guage5, Gp,
	/// Text_GpPrice, Text_FullyUpgraded and UpgradeButton children by name on every redraw.
	/// </summary>
	private GameObject m_objBerserkOne;
	private GameObject m_objBerserkTwo;
	private GameObject m_objBerserkThree;
	
	/// <summary>
	/// Price of the next level, indexed by the current level. With Berserk_Lv1 at 2, the next
	/// upgrade costs UPGRADE_ONE_MONEY[2] = 2000. Each step doubles, and each later berserk costs
	/// twice the matching step of the one before.
	/// </summary>
	private int[] UPGRADE_ONE_MONEY = { 500, 1000, 2000, 4000, 8000 };
	private int[] UPGRADE_TWO_MONEY = { 1000, 2000, 4000, 8000, 16000 };
	private int[] UPGRADE_THREE_MONEY = { 2000, 4000, 8000, 16000, 32000 };
	
	/// <summary>
	/// SetObject must run before SetTitle, because SetTitle dereferences the panel fields that
	/// SetObject caches.
	/// </summary>
	private void Start()
	{
		SetObject();
		SetTitle();
	}

	private void SetObject()
	{
		GameObject objMain = transform.FindChild("Bar_Upper").gameObject;
		
		m_tMoney = objMain.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
		
		m_objBerserkOne = objMain.transform.FindChild("Berserk1").gameObject;
		m_objBerserkTwo = objMain.transform.FindChild("Berserk2").gameObject;
		m_objBerserkThree = objMain.transform.FindChild("Berserk3").gameObject;
	}
	
	/// <summary>
	/// Toggles this component and its game object together, then redraws, so GP and prices are
	/// current whenever the popup is shown again, for example after the GP store closes.
	/// </summary>
	private void SetScript(bool bOn)
	{
		PopUpHellGateUpgradeScript script = (PopUpHellGateUpgradeScript)GetComponent("PopUpHellGateUpgradeScript") as PopUpHellGateUpgradeScript;		
		script.enabled = bOn;
		GameManager.instance.SetView(gameObject, bOn);
		
		SetTitle();
	}
		
	/// <summary>
	/// Takes no argument, so it can be reached by a SendMessage("SetPopUp") call like the ones the
	/// other popups make to their controller.
	/// </summary>
	private void SetPopUp()
	{
		SetScript(true);
	}
	
	private void SetTitle()
	{
		// 현재 있는 GP
		m_tMoney.text = GameSetting.instance.CommaCount(GameManager.instance.Gp);
		
		// All five pips of each panel are hidden first, then pips 1 to N are shown for level N.
		// Level 3 lights Guage1 to Guage3 and leaves Guage4 and Guage5 off; hiding first clears
		// pips left over from an earlier draw.
		for(int i = 0; i < MAX_BERSERK_LEVELCOUNT; ++i)
		{
			int iLevel = i + 1;
			
			GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Guage" + iLevel).gameObject, false);
			GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Guage" + iLevel).gameObject, false);
			GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Guage" + iLevel).gameObject, false);
			
			if(GameManager.instance.Berserk_Lv1 >= iLevel)
			{
				GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Guage" + iLevel).gameObject, true);
			}
			
			if(GameManager.instance.Berserk_Lv2 >= iLevel)
			{
				GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Guage" + iLevel).gameObject, true);
			}
			
			if(GameManager.instance.Berserk_Lv3 >= iLevel)
			{
				GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Guage" + iLevel).gameObject, true);
			}
		}
		
		TextMesh tPriceOne = m_objBerserkOne.transform.FindChild("Text_GpPrice").GetComponent<TextMesh>();
		TextMesh tPriceTwo = m_objBerserkTwo.transform.FindChild("Text_GpPrice").GetComponent<TextMesh>();
		TextMesh tPriceThree = m_objBerserkThree.transform.FindChild("Text_GpPrice").GetComponent<TextMesh>();
		
		// Below the cap, the next price is shown. At level 5 the price, the GP icon and the
		// upgrade button are hidden and the fully-upgraded label is shown, so the price array is
		// never indexed at 5.
		if(MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv1)
		{
			tPriceOne.text = GameSetting.instance.CommaCount(UPGRADE_ONE_MONEY[GameManager.instance.Berserk_Lv1]);
			GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Text_FullyUpgraded").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Gp").gameObject, false);
			GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Text_GpPrice").gameObject, false);
			GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Text_FullyUpgraded").gameObject, true);
			GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("UpgradeButton").gameObject, false);
		}
		
		if(MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv2)
		{
			tPriceTwo.text = GameSetting.instance.CommaCount(UPGRADE_TWO_MONEY[GameManager.instance.Berserk_Lv2]);
			GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Text_FullyUpgraded").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Gp").gameObject, false);
			GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Text_GpPrice").gameObject, false);
			GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Text_FullyUpgraded").gameObject, true);
			GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("UpgradeButton").gameObject, false);
		}
		
		if(MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv3)
		{
			tPriceThree.text = GameSetting.instance.CommaCount(UPGRADE_THREE_MONEY[GameManager.instance.Berserk_Lv3]);
			GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Text_FullyUpgraded").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Gp").gameObject, false);
			GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Text_GpPrice").gameObject, false);
			GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Text_FullyUpgraded").gameObject, true);
			GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("UpgradeButton").gameObject, false);
		}
	}
	
	/// <summary>
	/// Reached by message from whoever creates the popup, as MoneyCharge does for the store popup.
	/// </summary>
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	/// <summary>
	/// Re-enables the controller through its SetScript, then destroys this popup.
	/// </summary>
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		m_objControl.SendMessage("SetScript", true);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Hides this popup, fades the main camera and loads the scene asynchronously; the coroutine
	/// ends once loading finishes. It needs a CameraFade component on the main camera.
	/// </summary>
	protected IEnumerator NextLevel(string strScene)
	{
		SetScript(false);
		
		// 카메라 설정
		CameraFade m_sFade = Camera.main.GetComponent<CameraFade>();  	
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
		
		// 프로세스 시작
		AsyncOperation async = Application.LoadLevelAsync(strScene);
		yield return async;
	}

	/// <summary>
	/// The ad is removed before the scene load begins.
	/// </summary>
	private void StarNextLevel(string strNextScene)
	{
		// iAd
		GameSetting.instance.DestoryAd();
		
		StartCoroutine(NextLevel(strNextScene));
	}
	
	/// <summary>
	/// GP 구입
	/// </summary>
	private void MoneyCharge()
	{
		// Hides this popup and opens the GP store popup 8 units in front of the main camera, with
		// this object as its controller. This popup stays disabled until it is re-enabled through
		// SetScript or SetPopUp.
		GameManager.instance.SetView(this.gameObject, false);
		
		GameObject objGP = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
		objGP.transform.parent = Camera.main.transform;
		objGP.transform.localPosition = new Vector3(0.0f, 0.0f, 8.0f);
		objGP.SendMessage("SetControl", this.gameObject);
		objGP.SendMessage("SetCamera", Camera.main);
		
		SetScript(false);
		
		audio.clip = m_sndSelect;
		audio.Play();
	}
	
	//-------------------------------------------------------------
	// Update
	//-------------------------------------------------------------
	private void Update()
	{
		// Only the first touch is read, and only when it ends. The ray from that screen point
		// picks the first collider hit, and that collider's name chooses the action.
		if(0 < iPhoneToMouse.touchCount)
		{		
			iPhoneToMouse.pos sPos = iPhoneToMouse.GetTouch(0);
			if(TouchPhase.Ended == sPos.phase)
			{
				RaycastHit hitInfo;
				Vector3 pos = (Vector3)sPos.position;					
				Ray ray = Camera.main.ScreenPointToRay(pos);
				
				if(Physics.Raycast(ray, out hitInfo))
				{ 
					// Quit
					if("Quit" == hitInfo.collider.gameObject.name)
					{
						Quit();
					}
					
					// Revenge
					if("Revenge" == hitInfo.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();

						// Revenge loads the game scene named in GameSetting.
						StarNextLevel(GameSetting.instance.SCENE_GAME);
					}
					
					// Berserk 1
					if("Berserk1" == hitInfo.collider.gameObject.name)
					{
						// The sound plays on every tap, even at level 5, where nothing else
						// happens.
						audio.clip = m_sndSelect;
						audio.Play();
						
						// Upgrade
						if(MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv1)
						{
							// 돈 체크
							if(GameManager.instance.Gp >= UPGRADE_ONE_MONEY[GameManager.instance.Berserk_Lv1])
							{
								// 자원 차감
								GameManager.instance.Gp -= UPGRADE_ONE_MONEY[GameManager.instance.Berserk_Lv1];
								
								// 레벨 업
								GameManager.instance.Berserk_Lv1++;
								
								// GUI
								SetTitle();
							}
							else
							{	// GP 충전
								// Too little GP for the next level opens the store. At level 1 the
								// price is 1000, so 900 GP opens the store, while 1200 GP would
								// have bought the level and left 200.
								MoneyCharge();
							}
						}
					}
					
					// Berserk 2
					if("Berserk2" == hitInfo.collider.gameObject.name)
					{
						// Same flow as Berserk1, but priced by UPGRADE_TWO_MONEY and changing
						// Berserk_Lv2.
						audio.clip = m_sndSelect;
						audio.Play();
						
						// Upgrade
						if(MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv2)
						{
							// 돈 체크
							if(GameManager.instance.Gp >= UPGRADE_TWO_MONEY[GameManager.instance.Berserk_Lv2])
							{
								// 자원 차감
								GameManager.instance.Gp -= UPGRADE_TWO_MONEY[GameManager.instance.Berserk_Lv2];
								
								// 레벨 업
								GameManager.instance.Berserk_Lv2++;
								
								// GUI
								SetTitle();
							}
							else
							{	// GP 충전
								MoneyCharge();
							}
						}
					}
					
					// Berserk 3
					if("Berserk3" == hitInfo.collider.gameObject.name)
					{
						// Same flow as Berserk1, but priced by UPGRADE_THREE_MONEY and changing
						// Berserk_Lv3.
						audio.clip = m_sndSelect;
						audio.Play();
						
						// Upgrade
						if(MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv3)
						{
							// 돈 체크
							if(GameManager.instance.Gp >= UPGRADE_THREE_MONEY[GameManager.instance.Berserk_Lv3])
							{
								// 자원 차감
								GameManager.instance.Gp -= UPGRADE_THREE_MONEY[GameManager.instance.Berserk_Lv3];
								
								// 레벨 업
								GameManager.instance.Berserk_Lv3++;
								
								// GUI
								SetTitle();
							}
							else
							{	// GP 충전
								MoneyCharge();
							}
						}
					}
						
					// GP 충전
					if("Charge" == hitInfo.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						// Charge opens the GP store directly, whatever the GP balance.
						MoneyCharge();
					}
				}
			}
		}
	}
}
