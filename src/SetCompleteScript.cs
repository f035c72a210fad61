/*
 * Shows a set clear bonus popup that sets itself up fully in Awake. As soon as it is created, it
 * plays its animation and sound, fills its texts, adds GP and registers its social buttons. Quit
 * sends SetPopUp to the object given by SetControl and then destroys the popup, so SetControl must
 * run before the ok button or Escape is used. Update routes Escape and the end of the first touch,
 * matched by collider name, to Quit, PressedFacebook or PressedTwitter. Both feed methods reuse
 * the strings built in SetTitleLevel.
 */
using UnityEngine;

public class SetCompleteScript : CommonSocialFeedScript
{
	GameObject	m_objControl;

	public AudioClip		m_sndSupplyUp;
	public AudioClip		m_sndSelect;

	GameObject			m_objBtnOk;

	/// <summary>
	/// Built once in SetTitleLevel and reused unchanged by both feed posts.
	/// </summary>
	string m_strMent;
	string m_strBenefit;

	void Awake()
	{
		m_objBtnOk = transform.FindChild("Ok").gameObject;
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		transform.localPosition = new Vector3(0,0,10);
		
		animation.Stop();
		animation.Play();
		audio.clip = m_sndSupplyUp;
		audio.Play();
		
		SetTitleLevel();
		
		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, false );
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void SetScript(bool bOn)
	{
		SetCompleteScript script = GetComponent("SetCompleteScript") as SetCompleteScript;
		script.enabled = bOn;
	}
	
	void SetTitleLevel()
	{
		ExText exSubtitle	= transform.FindChild("Text_Supplies").GetComponent<ExText>();
		ExText exBenefit	= transform.FindChild("Text_Benefit").GetComponent<ExText>();
		
		// Only the third item slot is shown, textured with UI_supplies_03.
		transform.FindChild("UI_Item1").renderer.enabled = false;
		transform.FindChild("UI_Item2").renderer.enabled = false;
		Renderer renderer = transform.FindChild("UI_Item3").renderer;
		renderer.enabled = true;
	

		string str = "Textures/Supply/UI_supplies_03";
		Texture2D tex = (Texture2D)Resources.Load(str);
		renderer.material.mainTexture = tex;
		
		// Clear count minus one is the bonus index, the one the set page offered before this clear;
		// the text names the clear itself, so a count of 3 reads "3rd" and pays bonus index 2.
		int iGunLevel = GameManager.instance.GetSetBossClearCount(GameManager.instance.Set) - 1;
		int iGp = GameManager.instance.ClearBonusGp(GameManager.instance.Set, iGunLevel);
		// The text uses the clear count while the payout uses the bonus index, one lower.
		m_strMent = (iGunLevel + 1).ToString() + GameSetting.instance.GetRankString(iGunLevel + 1) +" GUN CLEAR BONUS!";
		m_strBenefit = iGp.ToString() + " GP";
		exSubtitle.SetText(m_strMent);
		exBenefit.SetText(m_strBenefit);
		
		// This runs from Awake, so each new instance of the popup adds the GP exactly once.
		GameManager.instance.Gp += iGp;
	}
	
	void Quit()
	{
		m_objControl.SendMessage("SetPopUp");

		audio.clip = m_sndSelect;
		audio.Play();

		// The popup is destroyed rather than hidden, so showing it again needs a new instance.
		Destroy(gameObject);
	}
	
	void LateUpdate()
	{
	}

	void PressedFacebook()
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
	
	void PressedTwitter()
	{
		audio.clip = m_sndSelect;
		audio.Play();

		GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_SUPPLY,string.Empty, m_strMent, string.Empty, "1");
		//	Editor 모드.
		if( GameManager.instance.Test() )
		{
			CompleteTwitterFeed(true);
		}
	}

	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			Quit();
			// The return skips touch handling on the frame Quit runs.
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
					
					if( "Facebook" == hit.collider.gameObject.name )
					{
						PressedFacebook();
					}
					
					if( "Twitter" == hit.collider.gameObject.name )
					{
						PressedTwitter();
					}
				}
			}
		}
	}
}
