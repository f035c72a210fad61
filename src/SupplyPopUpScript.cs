/*
 * Shows a supply reward popup. Awake hides it, and a caller passes a SupplyData to SetSupply,
 * which adds bullet time, grenades and GP to GameManager right away. SetScript(true) then shows
 * the popup, fills its texts by supply type and creates a native ad. SetTitleLevel and Quit read
 * m_sData, so SetSupply must run before SetScript(true). Quit hides the popup and then either
 * loads the game scene at set 1 stage 1 after a tutorial clear or sends SetPopUp to the control
 * object.
 */
using UnityEngine;

public class SupplyPopUpScript : CommonSocialFeedScript
{
	GameObject		m_objControl;
	public AudioClip		m_sndSupplyUp;
	public AudioClip		m_sndSelect;

	/// <summary>
	/// Set by SetSupply and read by SetTitleLevel and Quit.
	/// </summary>
	SupplyData		m_sData;
	GameObject			m_objBtnOk;
	
	string m_strMent;
	string m_strBenefit;

	// Use this for initialization
	void Awake()
	{
		m_objBtnOk = transform.FindChild("Ok").gameObject;
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookSupply").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterSupplies").gameObject;
		
		SetScript(false);
	}
	
	
	void SetSupply(SupplyData sData)
	{
		m_sData = sData;
		// Rewards are added here rather than when ok is pressed, so each SetSupply call credits
		// them again.
		GameManager.instance.BlitTime += m_sData.m_iBonus_Bullet;
		GameManager.instance.Grenade += m_sData.m_iBonus_Granade;
		GameManager.instance.Gp += m_sData.m_iBonus_Gp;
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void SetScript(bool bOn)
	{
		SupplyPopUpScript script = GetComponent("SupplyPopUpScript") as SupplyPopUpScript;
		script.enabled = bOn;
		
		if( true == bOn )
		{
			transform.localPosition = new Vector3(0,0,10);
			
			animation.Stop();
			animation.Play();
			audio.clip = m_sndSupplyUp;
			audio.Play();
			
			//	PopUp Active
			GameManager.instance.SetView(gameObject, bOn);
			
			SetTitleLevel();
			
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, false );
			
			
			//	Native Ad 생성.		
			GameSetting.instance.Ad( 0.0f, true );
		}
		else
		{
			// Hiding also destroys the ad, which pairs with the Ad call made when the popup is
			// shown.
			GameManager.instance.SetView(gameObject, false);	
			//	Native Ad 파괴.
			GameSetting.instance.DestoryAd();
		}
	}
	
	void SetTitleLevel()
	{
		ExText exSubtitle	= transform.FindChild("Text_Subtitle").GetComponent<ExText>();
		ExText exBenefit		= transform.FindChild("Text_Benefit").GetComponent<ExText>();
	
		// Each case chooses which of the three item slots are visible, their textures and the two
		// strings. A type with no case leaves the strings as they were before.
		switch(m_sData.m_eType)
		{
		case eSUPPLY.SUPPLY_TUTORIAL_CLEAR:
			transform.FindChild("UI_Item3").renderer.enabled = false;
		    string str = "Textures/Supply/UI_supplies_01";
		    Texture2D tex = (Texture2D)Resources.Load(str);
		    transform.FindChild("UI_Item1").renderer.material.mainTexture = tex;
		    
		    str = "Textures/Supply/UI_supplies_02";
		    tex = (Texture2D)Resources.Load(str);
		    transform.FindChild("UI_Item2").renderer.material.mainTexture = tex;
		    
			m_strMent = Language.Get("popup_supplies_tutorial");
			m_strBenefit = Language.Get("ingame_grenade") + " x1" +" / " + Language.Get("ingame_bullettime") + " x1";
		    break;
		    
		case eSUPPLY.SUPPLY_GUNLEVEL_FIRST:
			transform.FindChild("UI_Item1").renderer.enabled = false;
			transform.FindChild("UI_Item2").renderer.enabled = false;
			Renderer renderer = transform.FindChild("UI_Item3").renderer;
			renderer.enabled = true;
		
			str = "Textures/Supply/UI_supplies_02";
			tex = (Texture2D)Resources.Load(str);
			renderer.material.mainTexture = tex;
			
			m_strMent = Language.Get("popup_supplies_gunlevel");
		    m_strBenefit = Language.Get("ingame_bullettime") + " x1";
		    break;
		    
		case eSUPPLY.SUPPLY_RANK_FIRST:
			// Slots and texts are set only when m_iValue2 is 4. For any other value both strings
			// keep what they held, which is null on the first show.
			if( m_sData.m_iValue2 == 4 )
			{
				transform.FindChild("UI_Item3").renderer.enabled = false;
			    str = "Textures/Supply/UI_supplies_01";
			    tex = (Texture2D)Resources.Load(str);
			    transform.FindChild("UI_Item1").renderer.material.mainTexture = tex;
			    
			    str = "Textures/Supply/UI_supplies_02";
			    tex = (Texture2D)Resources.Load(str);
			    transform.FindChild("UI_Item2").renderer.material.mainTexture = tex;
			    
				m_strMent = Language.Get("popup_supplies_rank1") + " " + GameManager.instance.Set.ToString() + Language.Get("popup_supplies_rank2");
			    m_strBenefit = Language.Get("ingame_grenade") + " x1" + " / " + Language.Get("ingame_bullettime") + " x1";
			}
		    break;

		case eSUPPLY.SUPPLY_STAGECLEAR:
			transform.FindChild("UI_Item1").renderer.enabled = false;
			transform.FindChild("UI_Item2").renderer.enabled = false;
			Renderer renderer2 = transform.FindChild("UI_Item3").renderer;
			renderer2.enabled = true;
		
			str = "Textures/Supply/UI_supplies_03";
			tex = (Texture2D)Resources.Load(str);
			renderer2.material.mainTexture = tex;
		    
			m_strMent = Language.Get("popup_supplies_stage1")+" " + GameManager.instance.Stage.ToString() + Language.Get("popup_supplies_stage2");
			// The benefit text shows the same m_iBonus_Gp that SetSupply added.
			m_strBenefit = m_sData.m_iBonus_Gp.ToString() + " GP";
		    break;
		}
		
		exSubtitle.SetText(m_strMent);
		exBenefit.SetText( m_strBenefit);
	}
	
	void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
        SetScript(false);
        
        // A tutorial clear starts the game at set 1 stage 1 and never uses m_objControl, so
        // SetControl is only needed for the other types.
        if( m_sData.m_eType == eSUPPLY.SUPPLY_TUTORIAL_CLEAR)
        {
            GameManager.instance.Set = 1;
            GameManager.instance.Stage = 1;
            Application.LoadLevel(GameSetting.instance.SCENE_GAME);
        }
        else
        	m_objControl.SendMessage("SetPopUp");
	}
	
	void LateUpdate()
	{
	}
	
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			Quit();
			return;
		}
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
					if( "Ok" == hit.collider.gameObject.name )
					{
						Quit();
					}
					
					if( "FacebookSupply" == hit.collider.gameObject.name )
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						string strSubject = "I've Got Supply" + GameSetting.instance.FACEBOOK_MENT;
	                	string strMention = m_strMent;
						string strBenefit = m_strBenefit;
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_SUPPLY, strSubject, strMention, strBenefit, "1");
						//	Editor 모드.
						if( GameManager.instance.Test() )
						{
							CompleteFaceBookFeed(string.Empty);
						}
					}
			
					if( "TwitterSupplies" == hit.collider.gameObject.name )
					{
						audio.clip = m_sndSelect;
						audio.Play();

						// Twitter gets only the mention, with no subject or benefit.
						string strMention = m_strMent;
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_SUPPLY, string.Empty, strMention, string.Empty, "1");
						//	Editor 모드.
						if( GameManager.instance.Test() )
						{
							CompleteTwitterFeed(true);
						}
					}
				}
			}
		}
	}
}
