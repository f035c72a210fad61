/*
 * Shows the Hell Wave result popup: the kill count, the GP earned and the kill tier reached, with
 * Facebook and Twitter share buttons. Start looks up child objects and hides the popup with
 * SetScript(false). SetScript(true) positions the popup, plays its animation and sound, and calls
 * SetTitleLevel, which computes the GP reward, credits it and highlights the reached tier. While
 * the popup is enabled, Update raycasts each ended touch: OK sends "SetPopUp" to the object given
 * to SetControl and hides the popup, and the share buttons post a feed.
 */
using UnityEngine;

public class HellWaveRewardScript : CommonSocialFeedScript 
{
	/// <summary>
	/// Receives "SetPopUp" when OK is tapped; SetControl must have set it before then.
	/// </summary>
	GameObject m_objControl = null;
	public AudioClip m_sndHellReward = null;
	public AudioClip m_sndSelect = null;
	public GameObject m_objSmallItem = null;
	
	GameObject m_objBtnOk = null;
	
	/// <summary>
	/// EMPTY colors use alpha 100/255 to dim unreached tiers; SELECT colors use full alpha for the
	/// reached one.
	/// </summary>
	public Color COLOR_EMPTY_GP = new Color(1.0f, 1.0f, 1.0f, 100.0f / 255.0f);
	public Color COLOR_SELECT_GP = new Color(1.0f, 1.0f, 1.0f, 255.0f / 255.0f);
	
	public Color COLOR_EMPTY_TEXTGP = new Color(1.0f, 200.0f / 255.0f, 0.0f, 100.0f / 255.0f);
	public Color COLOR_SELECT_TEXTGP = new Color(1.0f, 200.0f / 255.0f, 0.0f, 255.0f / 255.0f);
	public Color COLOR_EMPTY_TEXTKILL = new Color(1.0f, 0.0f, 0.0f, 100.0f / 255.0f);
	public Color COLOR_SELECT_TEXTKILL = new Color(1.0f, 0.0f, 0.0f, 255.0f / 255.0f);
	
	
	// Use this for initialization
	void Start () 
	{
		// These paths must match the prefab's hierarchy; a missing child makes the .gameObject
		// access throw.
		m_objBtnOk		= transform.FindChild("UI_popup_ok").gameObject;
		
		m_objFaceBook	= transform.FindChild("Facebook").transform.FindChild("FacebookHellWave").gameObject;
		m_objTwitter	= transform.FindChild("Twitter").transform.FindChild("TwitterHellWave").gameObject;
		
		// Starts hidden and disabled, so Update ignores touches until the popup is shown.
		SetScript(false);
		
		if(!GameSetting.instance.HOTTIME)
		{
			// GameObject.Find searches the whole scene by name, not only this popup.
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
		// Disabling the component stops Update, so touches are ignored while hidden.
		HellWaveRewardScript scpt = gameObject.GetComponent("HellWaveRewardScript") as HellWaveRewardScript;
		scpt.enabled = bOn;
		
		GameManager.instance.SetView(gameObject, bOn);
		
		if(bOn)
		{
			transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
			
			// Stop before Play restarts the animation from its beginning.
			animation.Stop();
			animation.Play();
			
			audio.clip = m_sndHellReward;
			audio.Play();
			
			// Every call with true credits the GP reward again through SetTitleLevel.
			SetTitleLevel();
			
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, false);
		}
	}
	
	int ClearCount(int iKill)
	{
		// Maps kills to a tier from 1 to 6, e.g. 750 kills gives 3; fewer than 100 gives 0.
		int iSelectCount = 0;
		
		if(iKill >= 3000)
			iSelectCount = 6;
		else if(iKill >= 2000)
			iSelectCount = 5;
		else if(iKill >= 1000)
			iSelectCount = 4;
		else if(iKill >= 500)
			iSelectCount = 3;
		else if(iKill >= 300)
			iSelectCount = 2;
		else if(iKill >= 100)
			iSelectCount = 1;
		
		return iSelectCount;
	}
	
	// 타이틀에 따른 보상.
	void SetTitleLevel()
	{
		int iKillCount = GameManager.instance.CurrentHellKill;
		
		GameObject Benefit = transform.FindChild("Benefit").gameObject;
		Benefit.transform.FindChild("Text_Killed").GetComponent<ExText>().SetText(iKillCount.ToString() + " " + Language.Get("ingame_killed"));
		
		ExText Text_GpPlus = transform.FindChild("Text_GpPlus").GetComponent<ExText>();
		Text_GpPlus.SetText("");
		
		// 총점에 대한 GP.
		int iGp = GameManager.instance.HellClearBonusGp(iKillCount);
		if(GameSetting.instance.HOTTIME)
			iGp = (int)((float)iGp * 1.1f);
		
		SItem item = GameManager.instance.ItemData[(int)ITEMBUTTON_ITEMTYPE.BUY_GPPLUS];
		item = GameManager.instance.GetLevelUpItem(item);
		
		// The item rate applies after the hot-time bonus, so the two multiply: 110 with fRate 0.2
		// gives 132.
		if(item.Equip)
		{
			iGp = (int)((float)iGp * (1.0f + item.fRate));
			
			Text_GpPlus.SetText(Language.Get("result_gpplus") + (item.fRate * 100.0f).ToString() + "% " + Language.Get("result_gpplus1"));
			
			GameObject objIcon = (GameObject)Instantiate(m_objSmallItem);
			objIcon.transform.parent = transform.FindChild("GpPlusPosition").transform;
			objIcon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			objIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, item.iType);
			GameSetting.instance.SetIconCount(item, objIcon);
		}
		
		transform.FindChild("Text_NumGpPlus").GetComponent<TextMesh>().text = "+" + iGp.ToString();
		// Credits the reward here; the Benefit text then shows ViewGp.
		GameManager.instance.Gp += iGp;
		Benefit.transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
		
		// 클리어 보상 목록 표시.
		GameObject Text_BonusList = transform.FindChild("Text_BonusList").gameObject;
		
		GameObject BonusBack = Text_BonusList.transform.FindChild("BonusBack").gameObject;
		
		int iSelectCount = ClearCount(iKillCount);
		// Dims all six rows, then highlights only the row matching iSelectCount; tier 0 leaves
		// none highlighted.
		for(int i=0; i<6; i++)
		{
			int iCount = i + 1;
			string strBackName = "BonusBack" + iCount.ToString();
			string str_Gp = "Gp" + iCount.ToString();
			string str_Gp_Num = "Text_Gp" + iCount.ToString();
			string str_Kill_Num = "Text_Kill" + iCount.ToString();
			
			BonusBack.transform.FindChild(strBackName).renderer.enabled = false;
			Text_BonusList.transform.FindChild(str_Gp).GetComponent<Sprite>().SetColor(COLOR_EMPTY_GP);
			Text_BonusList.transform.FindChild(str_Gp_Num).renderer.material.color = COLOR_EMPTY_TEXTGP;
			Text_BonusList.transform.FindChild(str_Kill_Num).renderer.material.color = COLOR_EMPTY_TEXTKILL;
			
			if(iSelectCount == iCount)
			{
				BonusBack.transform.FindChild(strBackName).renderer.enabled = true;
				Text_BonusList.transform.FindChild(str_Gp).GetComponent<Sprite>().SetColor(COLOR_SELECT_GP);
				Text_BonusList.transform.FindChild(str_Gp_Num).renderer.material.color = COLOR_SELECT_TEXTGP;
				Text_BonusList.transform.FindChild(str_Kill_Num).renderer.material.color = COLOR_SELECT_TEXTKILL;
			}
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{	
	}
	
	void Update () 
	{
		if(iPhoneToMouse.touchCount > 0)
		{
			iPhoneToMouse.pos t = iPhoneToMouse.GetTouch(0);
			// Only the end of the first touch counts, and a button is recognised by its collider's
			// object name.
			if(t.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Vector3 screenPos = t.position;
				Ray ray = Camera.main.ScreenPointToRay(screenPos);
				if (Physics.Raycast (ray,out hit))
				{
					if("UI_popup_ok" == hit.collider.gameObject.name)
					{
						m_objControl.SendMessage("SetPopUp");
						SetScript(false);
					}
					// Facebook 피드.
					else if("FacebookHellWave" == hit.collider.gameObject.name)
					{
						int iKillCount = GameManager.instance.CurrentHellKill;
						audio.clip = m_sndSelect;
						audio.Play();
						
						string name = "Hell Wave Score";
						string description = "I Killed " + iKillCount.ToString() + " Zombies in the Hell Wave!";
						string linkCaption = "Cleared Wave: " + GameManager.instance.CurrentHellWave.ToString();
						string picture = "1";
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_HELL, name, description, linkCaption, picture);

						// When Test() is true, the base class's completion handler is called right
						// away.
						if(GameManager.instance.Test())
							CompleteFaceBookFeed("");
					}
					// Twitter 피드.
					else if("TwitterHellWave" == hit.collider.gameObject.name)
					{
						int iKillCount = GameManager.instance.CurrentHellKill;
						audio.clip = m_sndSelect;
						audio.Play();
						
						
						string description = "I Killed " + iKillCount.ToString() + " Zombies in the Hell Wave!";
						string picture = "1";
						// The Twitter post sends an empty name and an empty caption.
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_HELL, "", description, "", picture);
						
						if(GameManager.instance.Test())
							CompleteTwitterFeed(true);
					}
				}
			}
		}
	}
}
