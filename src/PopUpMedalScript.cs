/*
 * Presents the medal earned for the current objective of the current set, with Facebook and
 * Twitter feed buttons. SetTitle loads the medal prefab named by the set and objective numbers and
 * shows the reward of the set's first objective. Start hides the popup, and it stays hidden until
 * SetScript(true) replays its animation, plays the level-up sound, wires the inherited feed
 * objects and shows an ad. Quit hides it, destroys the medal and reloads objective and medal data
 * in GameManager. Because m_objMedal is then null, a later SetScript(true) rebuilds the medal.
 */
using UnityEngine;
using System.Collections;

public class PopUpMedalScript : CommonSocialFeedScript
{
	private GameObject m_objControl;
	private ArrayList m_arrObjective;					//	목적 배열
	
	public AudioClip m_sndLevelUp;						//	레벨 업
	public AudioClip m_sndSelect;      					//	선택
	
	private GameObject m_objMedal;
	
	private GameObject m_objBtnOk;
	
	/// <summary>
	/// 1-based set and objective numbers, used in the prefab path, the feed texts and the CSV key.
	/// </summary>
	private int m_iSet =0;
	private int m_iObjective = 0;
	
	/// <summary>
	/// Local position restored on every SetScript(true).
	/// </summary>
	public Vector3 m_firstPostion = new Vector3(0.0f, 0.0f, 10.0f);
	
	private void Start()
	{
		m_objBtnOk = transform.FindChild("Ok").gameObject;
	
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookMedal").gameObject;	
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterMedal").gameObject;;
								 
		SetScript(false);
		SetTitle();
	}
		
	private void SetTitle()
	{		
		// GameManager.Set is 1-based and the group index 0-based; both are stored 1-based, so set
		// 2 with group index 0 loads Common/Medal/Medal2_1.
		int iSet = GameManager.instance.Set - 1;
		int iCurrentObjective = GameManager.instance.GetCurrentGroupNum(iSet);
	
		m_iSet = iSet + 1;
		m_iObjective = iCurrentObjective + 1;
		
		m_objMedal = (GameObject)Instantiate(Resources.Load("Common/Medal/Medal" + m_iSet + "_" + m_iObjective));
		m_objMedal.transform.parent = transform.FindChild("MedalPosition").transform;
		m_objMedal.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		// 목적 확인
		m_arrObjective = GameManager.instance.GetArrayObjective(iSet, -1);
		
		ObjectiveData sObjective = (ObjectiveData)m_arrObjective[0];
		
		// 2012.05.08 효과 0개일 경우 수정
		ExText exText = transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();
		string str = string.Empty;					
		// GP takes priority when both rewards are positive, and EXP shows only when there is no GP
		// reward. With neither, the benefit text is empty.
		if(0 < sObjective.iGp)
		{
			str = "GP +" + sObjective.iGp;
		}	
		else if(0 < sObjective.iExp)
		{
			str = Language.Get("stat_exp") + " +" + sObjective.iExp;
		}
		
		exText.SetText(str);
	}

	/// <summary>
	/// Accessors
	/// </summary>
	/// <param name="objControl"></param>
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	private void SetScript(bool bOn)
	{
		PopUpMedalScript script = (PopUpMedalScript)GetComponent("PopUpMedalScript") as PopUpMedalScript;
		
		script.enabled = bOn;
		
		GameManager.instance.SetView(gameObject, bOn);
		
		if(true == bOn)
		{
			// 다시 재생
			animation.Stop();
			animation.Play();
			
			transform.localPosition = m_firstPostion;
			
			// The medal built by Start's SetTitle is destroyed in Quit, so it is recreated here
			// when the popup is shown again.
			if(null == m_objMedal)
			{
				SetTitle();
			}
		
			// 레벨 업			
			audio.clip = m_sndLevelUp;
			audio.Play();
	       	
			// Feed - 2012.05.19 변경
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, false);

			// iAd
			GameSetting.instance.Ad(0.0f, true);
		}
		else
		{
			// Hiding removes the ad that showing added.
			GameSetting.instance.DestoryAd();	
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		m_objControl.SendMessage("SetPopUp");
	
		SetScript(false);
		Destroy(m_objMedal);
		m_objMedal = null;
		
		// Objective and medal data in GameManager are reloaded only after the popup has closed.
		GameManager.instance.LoadObjectiveData();
		GameManager.instance.InitMedal();
	}
		
	private void PressedFacebook()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		ArrayList arrObjective = GameManager.instance.GetArrayObjective(m_iSet - 1, -1);
		string strTitle = "I've Got Objective Medal" + GameSetting.instance.FACEBOOK_MENT;
		string strCaption = "I Cleared Objective " + m_iObjective + " in the Set " + m_iSet + ".";
		string strContent = string.Empty;
		
		string strCsv = m_iSet + "_" + m_iObjective;
	
		// Joins the localized objective texts with " / ", with no separator after the last, so
		// three objectives give "A / B / C".
		for(int i = 0 ; i < arrObjective.Count; ++i)
		{
			ObjectiveData sObjective = (ObjectiveData)arrObjective[i];
			strContent += Language.Get(sObjective.AddressStr);
			
			// /로 구분
			if(arrObjective.Count - 1 != i)
			{
				strContent += " / ";
			}
		}
		
		GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_MEDAL, strTitle, strCaption, strContent, strCsv);
		
		// debug - 2012.05.24
		if(true == GameManager.instance.Test())
		{
			// In test mode, completion is triggered at once with an empty argument instead of
			// waiting for the feed.
			CompleteFaceBookFeed(string.Empty);
		}
	}
	
	/// <summary>
	/// 트위터 사용
	/// </summary>
	private void PressedTwitter()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		ArrayList arrObjective = GameManager.instance.GetArrayObjective(m_iSet - 1, -1);
		string strCaption = "I Cleared Objective " + m_iObjective + " in the Set " + m_iSet + ".";
		string strCsv = m_iSet + "_" + m_iObjective;
			
		GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_MEDAL, string.Empty, strCaption, string.Empty, strCsv);
		
		// debug
		if(true == GameManager.instance.Test())
		{
			CompleteTwitterFeed(true);
		}
	}

	private void LateUpdate()
	{
	}
	
	//=======================================================
	// Update
	//=======================================================
	private void Update()
	{
		// Escape closes the popup the same way the Ok button does.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
			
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
					// ok
					if("Ok" == hitInfo.collider.gameObject.name)
					{
						Quit();
					}
					
					if("FacebookMedal" == hitInfo.collider.gameObject.name)
					{	
						PressedFacebook();
					}
					
					if("TwitterMedal" == hitInfo.collider.gameObject.name)
					{
						PressedTwitter();
					}
				}				
			}			
		}
	}
}
