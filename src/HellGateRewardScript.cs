/*
 * Shows the hell gate reward popup after a run. Start hides it, and SetScript(true) later shows
 * it, replays its animation and sound and calls SetTitleLevel. SetTitleLevel reads the kill count
 * from ZombieManagerScript.ResultGameData, works out the GP bonus, adds it to
 * GameManager.instance.Gp and highlights the one of seven bonus tiers that ClearCount picks.
 * Update raycasts the first touch when it ends. The ok button sends SetPopUp to the object stored
 * by SetControl and hides the popup, so SetControl has to run before that. The social buttons post
 * a feed built from the kill count and m_iGpPlus.
 */
using UnityEngine;

public class HellGateRewardScript : CommonSocialFeedScript
{
	GameObject	m_objControl;

	public AudioClip		m_sndHellReward;
	public AudioClip		m_sndSelect;

	public GameObject 	m_objSmallItem;
	
	GameObject			m_objBtnOk;
	
	
	/// <summary>
	/// Faded (alpha 100/255) and full-alpha colours for each tier's background sprite, GP text and
	/// kill text. SetTitleLevel paints all seven tiers with the EMPTY colours and only the reached
	/// tier with the SELECT colours.
	/// </summary>
	public Color COLOR_EMPTY_GP		=	new Color( 1.0f, 1.0f, 1.0f, 100.0f/ 255.0f );
	public Color COLOR_SELECT_GP	=	new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	public Color COLOR_EMPTY_TEXTGP	=	new Color( 1.0f, 200.0f/255.0f, 0.0f, 100.0f/255.0f );
	public Color COLOR_SELECT_TEXTGP =	new Color( 1.0f, 200.0f/255.0f, 0.0f, 1.0f );
	public Color COLOR_EMPTY_TEXTKILL =	new Color( 1.0f, 0.0f, 0.0f, 100.0f/255.0f );
	public Color COLOR_SELECT_TEXTKILL =new Color( 1.0f, 0.0f, 0.0f, 1.0f );
		
	/// <summary>
	/// Final GP bonus from SetTitleLevel, kept so both feed messages report the same amount that
	/// was added to Gp.
	/// </summary>
	int m_iGpPlus;
	
	// Use this for initialization
	void Start()
	{
		m_objBtnOk = transform.FindChild("UI_popup_ok").gameObject;
		
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookHellGateReward").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterHellGateReward").gameObject;
		
		// The popup starts disabled, so Update reads no touches until SetScript(true) is called.
		SetScript(false);
		
		if( false == GameSetting.instance.HOTTIME )
		{
			GameObject.Find("Text_HotTime").active = false;
			GameObject.Find("Text_HotTimeShadow").active = false;
		}
		
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void SetScript(bool bOn)
	{
		// Enabling or disabling this component is what starts or stops Update's touch handling.
		HellGateRewardScript script = GetComponent("HellGateRewardScript") as HellGateRewardScript;
		script.enabled = bOn;
		
		GameManager.instance.SetView(gameObject, bOn);	
		
		if( true == bOn )
		{
			transform.localPosition = new Vector3(0,0,10);
			
			// Stop before Play rewinds the animation, so it replays from the start every time the
			// popup is shown.
			animation.Stop();
			animation.Play();
			audio.clip = m_sndHellReward;
			audio.Play();
			
			// SetTitleLevel adds the bonus to Gp each time it runs, so every SetScript(true) call
			// credits it again.
			SetTitleLevel();
			
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, false );
		}
	}
	
	/// <summary>
	/// Maps a kill count to tier 1..7 using the thresholds 50, 100, 300, 500, 1000, 2000 and 3000,
	/// and returns 0 below 50 so that no tier lights up. For example, 750 kills fails the 3000,
	/// 2000 and 1000 checks and passes 500, which gives 4.
	/// </summary>
	int ClearCount( int iKill )
	{
		int iCount = 0;
		
		if( 3000 <= iKill )
		{
			iCount = 7;
		}
		else if( 2000 <= iKill )
		{
			iCount = 6;	
		}
		else if( 1000 <=iKill  )
		{
			iCount = 5;
		}
		else if( 500 <= iKill )
		{
			iCount = 4;
		}
		else if( 300 <= iKill )
		{
			iCount = 3;
		}
		else if( 100 <= iKill )
		{
			iCount = 2;	
		}
		else if( 50 <= iKill )
		{
			iCount = 1;
		}
		
		return iCount;
	}
	
	void SetTitleLevel()
	{
		int iKill = ZombieManagerScript.ResultGameData.iCountZombieKill;
		
		GameObject objText = transform.FindChild("Benefit").gameObject;
		objText.transform.FindChild("Text_Killed").GetComponent<ExText>().SetText(iKill.ToString() + " " + Language.Get("ingame_killed"));
		
		ExText exTextGpPlus = transform.FindChild("Text_GpPlus").GetComponent<ExText>();
		// Cleared first, because the bonus text is only set when the item below is equipped.
		exTextGpPlus.SetText(string.Empty);
		
		// The bonus is built in order: base from HellGateClearBonusGp, then ×1.1 in hot time, then
		// ×(1+fRate) if the item is equipped, truncating to int after each step. Example: 1000
		// becomes 1100, and with fRate 0.2 becomes 1320.
		m_iGpPlus = GameManager.instance.HellGateClearBonusGp(iKill);
		if( GameSetting.instance.HOTTIME )
		{
			m_iGpPlus = (int)(m_iGpPlus * 1.1f);
		}
		
		{
			// Entry 9 of ItemData, passed through GetLevelUpItem. Only its Equip, fRate and iType
			// are used here.
			SItem sItem = GameManager.instance.ItemData[9];
			sItem = GameManager.instance.GetLevelUpItem(sItem);
			
			//	아이템이 필요함. 백 악세서리.
			if( sItem.Equip )
			{
				float value = m_iGpPlus;
				value *= (1.0f + sItem.fRate);
				m_iGpPlus = (int)value;
				
				exTextGpPlus.SetText( Language.Get("result_gpplus") +((sItem.fRate * 100.0f).ToString() + "% " + Language.Get("result_gpplus1")));
				// A new icon is instantiated under GpPlusPosition every time this branch runs.
				GameObject objSmallItem = (GameObject)Object.Instantiate(m_objSmallItem);
				objSmallItem.transform.parent = transform.FindChild("GpPlusPosition").transform;
				objSmallItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				objSmallItem.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, sItem.iType ) as Texture;
				GameSetting.instance.SetIconCount(sItem, objSmallItem);
			}
			
			transform.FindChild("Text_NumGpPlus").GetComponent<TextMesh>().text = "+" + GameSetting.instance.CommaCount(m_iGpPlus);
		}
		
		
		// Gp is credited before Text_NumGp is filled from ViewGp.
		GameManager.instance.Gp += m_iGpPlus;
		
		
		objText.transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(GameManager.instance.ViewGp);
		
		GameObject	objBonusBack = transform.FindChild("Text_BonusList").gameObject;
		GameObject	objBonus = objBonusBack.transform.FindChild("BonusBack").gameObject;
		int iCount = ClearCount(iKill);
		
		// The seven rows are found by the suffixes 1..7. Each row is first reset to the empty
		// look, and only the row whose index equals iCount is lit, so with iCount 0 none is.
		for( int i = 0; i < 7; i++ )
		{
			int iIndex = i+1;
			string strBackName = "BonusBack" + iIndex.ToString();
			string strGpName = "Gp" + iIndex.ToString();
			string strTextGpName = "Text_Gp" + iIndex.ToString();
			string strTextKillName = "Text_Kill" + iIndex.ToString();
			
			objBonus.transform.FindChild(strBackName).renderer.enabled = false;
			objBonusBack.transform.FindChild(strGpName).GetComponent<Sprite>().SetColor( COLOR_EMPTY_GP );
			objBonusBack.transform.FindChild(strTextGpName).renderer.material.color = COLOR_EMPTY_TEXTGP;
			objBonusBack.transform.FindChild(strTextKillName).renderer.material.color = COLOR_EMPTY_TEXTKILL;
			
			if( iCount == iIndex )
			{
				objBonus.transform.FindChild(strBackName).renderer.enabled = true;
				objBonusBack.transform.FindChild(strGpName).GetComponent<Sprite>().SetColor( COLOR_SELECT_GP );
				objBonusBack.transform.FindChild(strTextGpName).renderer.material.color = COLOR_SELECT_TEXTGP;
				objBonusBack.transform.FindChild(strTextKillName).renderer.material.color = COLOR_SELECT_TEXTKILL;
			}
		}
	}
	
	void LateUpdate()
	{
	}
	
	void Update()
	{
		//	모바일에서 터치를 하나라도 한다.
		if( 0 < iPhoneToMouse.touchCount )
		{
			iPhoneToMouse.pos p = iPhoneToMouse.GetTouch(0);		//	터치의 첫 번째 정보만 사용한다.
			//	모바일에서 하나의 터치가 UP하는 순간이다.
			if( p.phase == TouchPhase.Ended )
			{
				Vector3 vPos = p.position;
				Ray ray = Camera.main.ScreenPointToRay(vPos);
				RaycastHit hit;
				if( Physics.Raycast(ray, out hit) )
				{
					// These checks are separate ifs on the hit collider's name, so each button is
					// matched on its own.
					if( "UI_popup_ok" == hit.collider.gameObject.name )
					{
						m_objControl.SendMessage("SetPopUp");
						SetScript(false);
					}
					
					if( "FacebookHellGateReward" == hit.collider.gameObject.name )
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						string strSubject = "HellGate Reward";
						string strMention = Language.Get("popup_hellgatereward_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + Language.Get("popup_hellgatereward_feed2") + GameSetting.instance.CommaCount(m_iGpPlus) + Language.Get("popup_hellgatereward_feed3");
						// Facebook gets a subject line, while the Twitter post below passes an
						// empty one.
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_HELLGATE, strSubject, strMention, string.Empty, "1");
						//	Editor 모드.
						if( GameManager.instance.Test() )
						{
							// When Test() is true, the inherited completion handler is called
							// directly right after posting.
							CompleteFaceBookFeed(string.Empty);
						}
					}
					
					if( "TwitterHellGateReward" == hit.collider.gameObject.name )
					{
						audio.clip = m_sndSelect;
						audio.Play();
				
						string strSubject = "HellGate Reward";
						string strMention = Language.Get("popup_hellgatereward_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + Language.Get("popup_hellgatereward_feed2") + GameSetting.instance.CommaCount(m_iGpPlus) + Language.Get("popup_hellgatereward_feed3");
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_HELLGATE, string.Empty, strMention, string.Empty, "1");
						//	Editor 모드.
						if( GameManager.instance.Test() )
						{
							// This mirrors the Facebook branch, calling the Twitter completion
							// handler with true.
							CompleteTwitterFeed(true);
						}
					}
				}
			}
		}
	}
}
