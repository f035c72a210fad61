using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HellResultScript : MonoBehaviour
{
	private const int MAX_PRIVATE_RANK = 100;
	private const int MAX_WORLD_RANK = 100;
	private const int MAX_VIEW_RANK = 7;
	private const float HEIGHT_RANK = -44;
	
	public PopUpManager		m_objPopUpManager	= null;
	private FixedProbability	m_cFixedProbability	= null;
	
	public GameObject		m_objObjective		= null;
	public GameObject		m_objPopUpMedal		= null;
	public GameObject		m_objPopUpReward	= null;
	public GameObject		m_objPopUpObjective	= null;
	
	private ArrayList		m_arrObjective = null;
	
	private GameObject		m_arrTextPrivateRank  = null;
	private GameObject		m_arrTextWorldRank    = null;
	private int				m_iMyPrivateRank      = 0;
	private int				m_iMyWorldRank        = 0;
	private int				m_iWorldRankCount     = 0;
	private ArrayList		m_arrPopUp            = new ArrayList();
	private ArrayList		m_arrDailyQuest       = new ArrayList();
	
	public bool				bTestDaily			= false;
	public bool				bTestMedal			= false;
	public bool				bTestObjective		= false;
	public bool				bTestHellReward		= false;
	public bool				bTestObjectivePopUp	= false;
	public bool				bTestRandomSale		= false;
	
	public GameObject		m_objTextPrivateRank		= null;
	public GameObject		m_objTextPrivateKilled		= null;
	public GameObject		m_objTextWorldRank			= null;
	public GameObject		m_objTextWorldKilled		= null;
	private GameObject		m_objBackLeft				= null;
	private GameObject		m_objBackRight				= null;
	private GameObject		m_objBarUp					= null;
	private GameObject		m_objBarLow					= null;
	private GameObject		m_objBar					= null;
	private GameObject		m_objPrivateRankBar			= null;
	private GameObject		m_objWorldRankBar			= null;
	private GameObject		m_objFaceBook				= null;
	private GameObject		m_objTwitter				= null;
	
	public GameObject		m_objFeedBonus				= null;
	
	public AudioClip		m_sndSelect			= null;
	public AudioClip		m_sndResult			= null;
	public AudioClip		m_sndSns			= null;
	
	//Icon Gauge
	private bool			m_bStartGauge		= false;
	private float			m_fGaugeAni			= 0.0f;
	private float			m_fRefGauge			= 0.0f;
	public float			m_fGaugeTime		= 0.5f;
	
	private Vector3 m_vFirst = new Vector3(423, 60, -2);
	
	private int[] m_arrRank = new int[MAX_PRIVATE_RANK];
	
	private int[] m_arrGpDuration = new int[]{1000,1500,4000,6000,10000};
	
	//Grade
	private bool			m_bGradeEffect		= false;
		
	//Exp
	private int				m_iAfterExp			= 0;
	
	public bool				m_bTest				= false;
	
	private void Init()
	{
		Time.timeScale	= 1.0f;
		m_bStartGauge	= false;
		
		m_arrObjective	= GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);		
	}
	
	private void Test()
	{
		if(GameManager.instance.Test() &&
			m_bTest)
		{
			m_bTest = false;
			
			//Test Kill
			GameManager.instance.CurrentHellWave		= 3;
			GameManager.instance.CurrentHellWaveMaxKill	= 19;
		}
	}
	
	private void SetTitleRank()
	{
		m_iAfterExp = GameManager.instance.UserExp;
		
		//Level
		SetLevelView(m_iAfterExp);
		//Graph
		SetBarGauge((int)m_fGaugeAni);
		//
		GameManager.instance.UserExp	= m_iAfterExp;
	}
	
	//Event
	private void OnEnable()
	{	
		FacebookManager.dialogCompletedWithUrlEvent 	+= CompleteFaceBookFeed;
		FacebookManager.facebookComposerCompletedEvent 	+= CompleteFaceBookComposer;
		
		TwitterManager.requestDidFinishEvent += CompleteTwitterFeed;
		TwitterManager.tweetSheetCompletedEvent		+= tweetSheetCompletedEvent;
		TwitterManager.requestDidFailEvent			+= requestDidFailEvent;
	}
	
	private void OnDisable()
	{
		GameSetting.instance.S_PRESCENE = "ResultBossRush";
		
		FacebookManager.dialogCompletedWithUrlEvent 	-= CompleteFaceBookFeed;
		FacebookManager.facebookComposerCompletedEvent 	-= CompleteFaceBookComposer;
		
		TwitterManager.requestDidFinishEvent 		-= CompleteTwitterFeed;
		TwitterManager.tweetSheetCompletedEvent		-= tweetSheetCompletedEvent;
		TwitterManager.requestDidFailEvent			-= requestDidFailEvent;
	}
	
	void CompleteFaceBookComposer( bool succeed )
	{
		if(succeed)
		{
			SuccccesFacebook();
		}
	}
		
	void CompleteFaceBookFeed( string url )
	{
		SuccccesFacebook();
	}
	
	void tweetSheetCompletedEvent( bool didSucceed )
	{
		if(didSucceed)
		{
			SuccesTwitter("");	
		}
	}
	
	void CompleteTwitterFeed(object succeed)
	{
		if(!(succeed == null || GameManager.instance.isTwitAlert))
		{
			GameManager.instance.isTwitAlert = true;
			
			EtceteraAndroidManager.alertButtonClickedEvent += SuccesTwitter;
			EtceteraAndroidManager.alertCancelledEvent += SuccesTwitterCancel;
			
			EtceteraAndroid.showAlert("", Language.Get("post_complete"), Language.Get("pupup_internetok"));	
		}
	}
	
	void requestDidFailEvent( string error )
	{
		if(!GameManager.instance.isTwitAlert && error == "Twitter returned status code: 403")
		{
			GameManager.instance.isTwitAlert = true;
			
			EtceteraAndroidManager.alertButtonClickedEvent += FailedTwitter;
			EtceteraAndroidManager.alertCancelledEvent += FailedTwitterCancel;
			
			EtceteraAndroid.showAlert("", Language.Get("post_failed"), Language.Get("pupup_internetok"));
		}
	}
	
	void FailedTwitterCancel()
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;	
	}	
	
	void FailedTwitter(string _button)
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;
	}
	
	void SuccesTwitterCancel()
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;
	}
	
	void SuccccesFacebook()
	{
		if(!GameManager.instance.HasFacebookDayBonus)
		{
			GameObject feedBonus = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus( feedBonus, GameManager.instance.GetFaceBookBonus() );
			Destroy(feedBonus, 2.0f);
		}
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}
		
		GameManager.instance.CompleteFaceBookFeed();
		GameManager.instance.SetFaceBook(m_objFaceBook);
	}
	
	void SuccesTwitter(string _button)
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;
		
		if(!GameManager.instance.HasTwitterDayBonus)
		{
			GameObject feedBonus = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus( feedBonus, GameManager.instance.GetTwitterBonus() );
			Destroy(feedBonus, 2.0f);
		}
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}
		
		GameManager.instance.CompleteTwitterFeed();
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}
	
	private void FadeIn()
	{
		CameraFade m_sFade = this.GetComponent<CameraFade>();
		m_sFade.SetScreenOverlayColor( GameSetting.instance.FADE_START );
		m_sFade.StartFade (GameSetting.instance.FADE_END, 1.5f);
	}
	
	private void Start()
	{
		Init();

		Test();
		
		SetObject();
		SetTitle();

		m_cFixedProbability	= new FixedProbability();
		m_cFixedProbability.Init("Event_On_Sale", 5, 100, 22);
		
		if("store" == GameSetting.instance.S_PRESCENE)
		{
			animation.Play ("UI_resulthell_default");
			
			m_iAfterExp = GameManager.instance.UserExp;
			//Level
			SetLevelView(m_iAfterExp);
			//Graph
			SetBarGauge (m_iAfterExp);
		}
		else
		{
			if(!GameManager.instance.m_bBossRushFailed)
			{
				GunData gun	= GameManager.instance.GetGunData("");
				int iCategoryNum	= gun.iCategory - 1;
				
				GameManager.instance.Gp	+= m_arrGpDuration[iCategoryNum];
			}
			
			animation.Play ("UI_resulthell");
			StartAllCheck();
		}
		
		m_iAfterExp = GameManager.instance.UserExp;
		SetLevelView(m_iAfterExp);
		SetBarGauge (m_iAfterExp);
	}
	
	//AD
	private void SetAppADState()
	{
		StartCoroutine(GetAppADState());
	}
	
	IEnumerator GetAppADState()
	{	
		string strMarket	= string.Empty;
		bool bAppADState	= false;
#if UNITY_ANDROID
		strMarket			= "Google";
#elif UNITY_IOS
		strMarket			= "Apple";
#endif
		WWWForm form = new WWWForm();
		form.AddField ("Category", "gunzombie." + strMarket);
		string url = "http://203.0.113.10:8080/AppADState.aspx";
		WWW www = new WWW(url, form);
		yield return www;
		
		if (www.error == null)
		{ 
			Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			
			if(bool.TrueString == dic["Result"].ToString() &&
				PlayerPrefs.GetInt(dic["Id"].ToString ()) == 0)
			{
				bAppADState	= true;
			}
		}
		
		if(bAppADState)
		{
		
			WWW wwwTexture	= new WWW("http://203.0.113.10:8080/images/AD" + strMarket + ".png");
			yield return wwwTexture;
			
			if (wwwTexture.error == null)
			{
				GameObject oSelectAD	= (GameObject)Instantiate(Resources.Load("Common/PopUp/UI_AppAD"));
				
				GameObject objTexture	= oSelectAD.transform.FindChild("TextureAppAD").gameObject;
				objTexture.renderer.material.mainTexture	= wwwTexture.texture;
				
				GameSetting.instance.DestoryAd();
				
				WWW wwwText	= new WWW("http://203.0.113.10:8080/notice" + strMarket + "ADText.xml");
				yield return wwwText;
				
				if (wwwText.error == null)
				{  
					GameManager.instance.ADTextLoad(wwwText.text);
					
					ArrayList arrADText	= GameManager.instance.GetADTextx(Language.CurrentLanguage().ToString());
					
					int iCount	= 0;
					while(iCount < arrADText.Count)
					{
						oSelectAD.transform.FindChild ("Text_" + iCount.ToString()).GetComponent<ExText>().SetText(arrADText[iCount].ToString());
						iCount++;
					}
				}
				
				SetScript(false);
				oSelectAD.SendMessage("SetControl", this.gameObject);
			}
		}
	}
	
	//All Check
	private void StartAllCheck()
    {
		SetObjective();
		TestPopUp();
		SetDaily();
		SetRandomSale();
		SetPopUp();
	}
	
	private void StartPass()
	{
        ExText mesKilled    = m_objBarUp.transform.FindChild("Text_Killed").GetComponent<ExText>();
        mesKilled.SetText(GameManager.instance.CurrentHellWaveMaxKill.ToString() + " " +
                            Language.Get("resulthell_killed"));
        ExText mesWave  = m_objBarUp.transform.FindChild("Text_Wave").GetComponent<ExText>();
        mesWave.SetText(Language.Get("resulthell_wave") + " " + GameManager.instance.CurrentHellWave.ToString());
        
        SetRank();
        SetWorldRank();
        ViewPrivatePosition();
	}

    //목표 달성
	private void SetObjective()
    {
		m_arrObjective  = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);

		bool bCheck	= true;
		for(int iCount = 0; iCount < m_arrObjective.Count; iCount++)
		{
			ObjectiveData data = (ObjectiveData)m_arrObjective[iCount];
			if(!data.Success)
			{
				bCheck	= false;
			}
		}
		
		//Check
		if(bCheck)
		{
            int iSet    = GameManager.instance.Set - 1;
            int iGroup  = GameManager.instance.GetCurrentGroupNum(iSet);

			if(!GameManager.instance.HasMedal(iSet, iGroup) && !m_arrPopUp.Contains("Medal"))
			{
				m_arrPopUp.Add("Medal");
            }
		}
		
		if(GameSetting.instance.OBJECTIVE_CLEAR)
		{
			if(!m_arrPopUp.Contains("Objective"))
			{
				m_arrPopUp.Add("Objective");
			}
			
			GameSetting.instance.OBJECTIVE_CLEAR	= false;
		}
    }
    
    //레벨뷰
    private void SetLevelView(int iExp)
    {
        Level sLevel = GameManager.instance.GetLevel(iExp);
        
        //레벨
        ExText mesLevel = m_objBarUp.transform.FindChild("Text_Lv").GetComponent<ExText>();
        mesLevel.SetText(Language.Get(sLevel.strLevel));

        //아이콘
        GameObject objLevelIcon = m_objBarUp.transform.FindChild("UI_icon").gameObject;
        string strImageIcon = "Textures/Level/Level_" + sLevel.iId;
        Texture2D texiconIcon = (Texture2D) Resources.Load(strImageIcon);
        objLevelIcon.renderer.material.mainTexture = texiconIcon;
    }
    
    //게이지
    private void SetBarGauge(int iExp)
    {
        m_fRefGauge = m_objBar.transform.localScale.x;
        Vector3 vScale = m_objBar.transform.localScale;
        vScale.x    = m_fRefGauge * GameManager.instance.LevelRate(iExp);
        m_objBar.transform.localScale = vScale;
    }
	
	private void SetObject()
    {
        //Component Object
        
        //UI Back
        m_objBackLeft = transform.FindChild("back1").gameObject;
        m_objBackRight = transform.FindChild("back2").gameObject;
        
        //UI Bar
        m_objBarUp = transform.FindChild("Bar_Upper").gameObject;
        m_objBar = m_objBarUp.transform.FindChild("UI_result_exp").gameObject;
        m_objBarLow = transform.FindChild("Bar_Lower").gameObject;

        //Rank
        m_arrTextPrivateRank = m_objBackLeft.transform.FindChild("TextRank").gameObject;
        m_objPrivateRankBar = m_arrTextPrivateRank.transform.FindChild("BarRankPrivate").gameObject;

        //Back Up
        GameObject objBackScore = m_objBackLeft.transform.FindChild("Text_Score").gameObject;
        TextMesh messageBackScore = objBackScore.transform.GetComponent<TextMesh>();
        messageBackScore.text = GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore);
        
        //Back down
        GameObject objText1 = m_objBackRight.transform.FindChild("Text1").gameObject;
        GameObject objText2 = m_objBackRight.transform.FindChild("Text2").gameObject;
		GameObject objText3 = m_objBackRight.transform.FindChild("Text3").gameObject;
			
		GameObject objText4	= m_objBackRight.transform.FindChild("Text4").gameObject;
		GameObject objText5	= m_objBackRight.transform.FindChild("Text5").gameObject;
		GameObject objText8	= m_objBackRight.transform.FindChild("Text_NumDuration").gameObject;
		
		if(GameManager.instance.m_bBossRushFailed)
		{
			GameObject objBar	= m_objBackRight.transform.FindChild("UI_bar_gp").gameObject;
			
			//Text Off
			GameManager.instance.SetActivie(objText1, false);
			GameManager.instance.SetActivie(objText2, false);
			GameManager.instance.SetActivie(objText3, false);
			GameManager.instance.SetActivie(objText8, false);
			GameManager.instance.SetActivie(objBar, false);
		}
		else
		{
			//Text 4 Off
			GameManager.instance.SetActivie(objText4, false);
			//Text 5 Off
			GameManager.instance.SetActivie(objText5, false);
			
			//Text 8 On
			TextMesh message	= objText8.GetComponent<TextMesh>();
			
			GunData gun	= GameManager.instance.GetGunData("");
			int iCategoryNum	= gun.iCategory - 1;
			
			message.text	= m_arrGpDuration[iCategoryNum].ToString();
		}
		
		int iGp	= GameManager.instance.Gp;
		
		int iBadge	= iGp / 2500;
		if(0 >= iBadge)
		{
			iBadge	= 0;
		}
		else if( 999 < iBadge)
		{
			iBadge	= 999;
		}
		
		//Store
		GameObject objStore = m_objBarLow.transform.FindChild("Store").gameObject;
		GameObject objBadge = objStore.transform.FindChild("BadgePosition").gameObject;

		if(iBadge != 0)
		{
			//Badge
			GameObject badge = (GameObject) Instantiate(Resources.Load("Common/Badge000"));
			badge.transform.parent = objBadge.transform;
			badge.transform.localPosition = new Vector3(0, 0, 0);
			badge.transform.localScale = new Vector3(0.75f, 0.75f, 1);

			TextMesh textBadge	= badge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
			textBadge.text	= iBadge.ToString();
		}
	}
	
	
	private void SetTitle()
	{
		//Text
        ExText mesKilled    = m_objBarUp.transform.FindChild("Text_Killed").GetComponent<ExText>();
        mesKilled.SetText(GameManager.instance.CurrentHellWaveMaxKill.ToString() + " " +
                            Language.Get("resulthell_killed"));
        ExText mesWave  = m_objBarUp.transform.FindChild("Text_Wave").GetComponent<ExText>();
        mesWave.SetText(Language.Get("resulthell_wave") + " " + GameManager.instance.CurrentHellWave.ToString());
        
        //Reward
		if(0 < GameManager.instance.HellClearBonusGp(GameManager.instance.CurrentHellKill) &&
			!m_arrPopUp.Contains("Reward"))
		{
			m_arrPopUp.Add("Reward");
		}
	}
	
    //게이지 애니메이션 시작
	private void StartGaugeAnimation()
    {
		m_bStartGauge	= true;
		m_fGaugeAni		= 0.0f;
	}
    
    //Rank : 로컬 로드
    private void SetRank()
    {
		m_iMyPrivateRank	= MAX_PRIVATE_RANK;

		if(!(PlayerPrefs.HasKey("PrivateAllRank")))
		{
			//clear
			for(int i = 0; i < MAX_PRIVATE_RANK; i++)
			{
				m_arrRank[i]	= 0;
			}
			PlayerPrefsX.SetIntArray("PrivateAllRank", m_arrRank);
		}
		
		m_arrRank	= PlayerPrefsX.GetIntArray("PrivateAllRank");
    }
    
    //Rank : 로컬값 설정
    private void SetPrivateRank()
    {
        SetRank();
        
		ArrayList arrOrder	= new ArrayList();
		
		//add
		arrOrder.Add(GameManager.instance.CurrentHellWaveMaxKill);
		
		for(int i = 0; i < MAX_PRIVATE_RANK; i++)
		{
			arrOrder.Add(m_arrRank[i]);
		}
		
		//add
		bool bCheck	= false;
		foreach(int iVaule in arrOrder)
		{
			if(iVaule == GameManager.instance.HellWaveMaxKill)
			{
				bCheck	= true;
				break;
			}
		}
		
		if(!bCheck)
		{
			arrOrder.Add(GameManager.instance.HellWaveMaxKill);
		}
		
		arrOrder.Sort();
		arrOrder.Reverse();
		
		//Rank
		for(int i = 0; i < MAX_PRIVATE_RANK; i++)
		{
			m_arrRank[i]	= (int)arrOrder[i];
		}
		
		GameManager.instance.HellWaveMaxKill	= m_arrRank[0];
		PlayerPrefsX.SetIntArray("PrivateAllRank", m_arrRank);
		
		ViewPrivatePosition();
    }
    
	//Rank : 로컬값 뷰 
	private void ViewPrivatePosition()
	{
		for(int i = 0; i < MAX_PRIVATE_RANK; i++)
		{
			//최근 수치일 때,
			if(m_arrRank[i] == GameManager.instance.CurrentHellWaveMaxKill)
			{
				m_iMyPrivateRank	= i;
				break;
			}
		}
		
		for(int i = 0; i < MAX_PRIVATE_RANK; i++)
		{
			GameObject obj1	= (GameObject)Instantiate(m_objTextPrivateRank);
			obj1.transform.parent	= m_arrTextPrivateRank.transform;
			obj1.transform.localPosition	= new Vector3(133, 60 + (HEIGHT_RANK * i));
			obj1.transform.localScale	= new Vector3(7.4f, 7.6f, 1);
			
			int iCount	= i + 1;
			obj1.GetComponent<TextMesh>().text	= iCount.ToString () +
				GameSetting.instance.GetRankString(iCount);
			
			GameObject obj2	= (GameObject)Instantiate(m_objTextPrivateKilled);
			obj2.transform.parent	= m_arrTextPrivateRank.transform;
			obj2.transform.localPosition	= new Vector3(423, 89 + (HEIGHT_RANK * i));
			obj2.transform.localScale	= new Vector3(39.5f, 40, 1);
			//
			if(iCount == 1)
			{
				obj2.renderer.material.color	= new Color(1.0f, 0.5f, 0.5f);
			}
			
			//Bar
			if(m_iMyPrivateRank == i)
			{
				m_objPrivateRankBar.transform.parent			= obj2.transform;
				m_objPrivateRankBar.transform.localPosition		= new Vector3(-3.5f, -0.1f, 1);
			}
			
			obj2.GetComponent<ExText>().SetText(m_arrRank[i].ToString () +
				" " + Language.Get("resulthell_killed"));
		}
		
		//Position
		SetPrivatePositon();
	}
	
 	//Position : Private
    private void SetPrivatePositon()
    {
        if(MAX_VIEW_RANK > m_iMyPrivateRank)
        {
            m_arrTextPrivateRank.transform.localPosition += new Vector3(0, 0);
        }
        else
        {
            m_arrTextPrivateRank.transform.localPosition +=
                            new Vector3(0, (((m_iMyPrivateRank + 1) - (MAX_VIEW_RANK)) * (44.0f)));
        }
    }
	
	//Rank : 세계
	protected IEnumerator GetRank()
	{
		yield return null;
	}
	
	//Rank : 세계 뷰
	private void SetWorldRank()
	{
		
	}
	
    //스크립트
	private void SetScript(bool bOn)
	{
		HellResultScript script = (HellResultScript) GetComponent("HellResultScript");
		script.enabled	= bOn;
		
		if(bOn)
		{
			GameManager.instance.SetView(this.gameObject, true);
			
			//Grade On
			if(m_bGradeEffect)
			{
				m_objBarUp.transform.FindChild("GradeParticle").active	= true;
			}
			
			animation.Play();
		}
		else
		{
			animation.Stop();
			GameManager.instance.SetView(this.gameObject, false);
		}
	}

	private void SetPopUp()
	{
		if(0 < m_arrPopUp.Count)
		{
			if(m_arrPopUp.Contains("Objective"))
			{
				m_objPopUpObjective.SendMessage("SetControl", this.gameObject);
				m_objPopUpObjective.SendMessage("SetScript", true);
				
				SetScript(false);
				m_arrPopUp.Remove("Objective");
			}
			else if(m_arrPopUp.Contains("Medal"))
			{
				//Create Medal
				m_objPopUpMedal.SendMessage("SetControl", this.gameObject);
				//Create Medal
				m_objPopUpMedal.SendMessage("SetScript", true);
				
				SetScript(false);
				m_arrPopUp.Remove("Medal");
				
				ObjectiveData data = (ObjectiveData)m_arrObjective[0];
				
				if(0 < data.iGp)
				{
					//GP
					GameManager.instance.Gp	+= data.iGp;
				}
				else if(0 < data.iExp)
				{
					//Exp
					GameManager.instance.UserExp	+= data.iExp;
				}
			}
			else if(m_arrPopUp.Contains("Daily"))
			{
				if(0 < m_arrDailyQuest.Count)
				{
					GameManager.instance.m_iDailyKill	= (int)m_arrDailyQuest[0];
					
					//Create
					m_objPopUpManager.CreatePopUp(
						POPUP_CATEGORY.POPUP_DAILYQUESTRESULT, 
						this.gameObject, 
						"");
					
					//Remove
					m_arrDailyQuest.RemoveAt(0);
					
					SetScript(false);
					//Remove
					m_arrPopUp.Remove("Daily");
				}
			}
			else if(m_arrPopUp.Contains("Reward"))
			{
				m_objPopUpReward.SendMessage("SetControl", this.gameObject);
				m_objPopUpReward.SendMessage("SetScript", true);
				
				SetScript(false);
				m_arrPopUp.Remove("Reward");
			}
			else if(m_arrPopUp.Contains("RandomSale"))
			{
				//Create
				m_objPopUpManager.CreatePopUp(
					POPUP_CATEGORY.POPUP_RANDOMSALE, 
					this.gameObject, 
					"");
					
				SetScript(false);
				//Remove
				m_arrPopUp.Remove("RandomSale");
			}
		}
		else
		{
			SetScript(true);
			
			if(GameManager.instance.AppADResult)
			{
				SetAppADState();
			}
			else
			{
				audio.clip	= m_sndResult;
				audio.Play();
			}
		}
	}
	
	private void SetDaily()
	{
		if(!m_arrPopUp.Contains("Daily"))
		{
			GameManager.instance.DailyQuestDayCheck();
			
			int iToday	= GameManager.instance.TodayTotalKill;
			int iBefore	= GameManager.instance.BeforTodayTotalKill;
			
			int iImpact		= 300;
			int iExceeding	= 600;
			int iTranscend	= 1000;
			
			if(iToday >= iImpact && iBefore < iImpact)
			{
				m_arrDailyQuest.Add(iImpact);
				m_arrPopUp.Add("Daily");
			}
			
			if(iToday >= iExceeding && iBefore < iExceeding)
			{
				m_arrDailyQuest.Add(iExceeding);
				m_arrPopUp.Add("Daily");
			}
			
			if(iToday >= iTranscend && iBefore < iTranscend)
			{
				m_arrDailyQuest.Add(iTranscend);
				m_arrPopUp.Add("Daily");
			}
			
			//Save Day
			GameManager.instance.BeforTodayTotalKill	= iToday;	
		}
	}
	
	private void SetRandomSale()
	{
		if((GameManager.instance.EventSaleCount) == 9)
		{
			GameManager.instance.EventSaleCount++;
			m_arrPopUp.Add("RandomSale");
		}
		else if(10 <= GameManager.instance.EventSaleCount)
		{
			if(m_cFixedProbability.NextProb())
			{
				m_arrPopUp.Add("RandomSale");
			}
		}
		else
		{
			GameManager.instance.EventSaleCount++;
		}
	}
	
	private void TestPopUp()
	{
		if(GameManager.instance.Test())
		{
			if(bTestObjectivePopUp)
			{
				if(!m_arrPopUp.Contains("Objective"))
				{
					m_arrPopUp.Add("Objective");
				}
			}
			
			if(bTestDaily)
			{
				if(!m_arrPopUp.Contains("Daily"))
				{
					m_arrPopUp.Add("Daily");
				}
			}
			
			if(bTestMedal)
			{
				if(!m_arrPopUp.Contains("Medal"))
				{
					m_arrPopUp.Add("Medal");
				}
			}
			
			if(bTestHellReward)
			{
				GameManager.instance.CurrentHellWaveMaxKill = 30000;
				
				if(!m_arrPopUp.Contains("Reward"))
				{
					m_arrPopUp.Add("Reward");
				}
			}
			
			if(bTestObjective)
			{
				m_objObjective.SendMessage("NotificationObjective", "TestObjective");
			}
			
			if(bTestRandomSale)
			{
				if(!m_arrPopUp.Contains("RandomSale"))
				{
					m_arrPopUp.Add("RandomSale");
				}
			}
		}
	}
	
	//Gauge
	private void UpdateGauge()
	{
		if(m_bStartGauge)
		{
			//Level Rate
			float fLevel	= GameManager.instance.LevelRate(m_iAfterExp);
			//Start
			float fBar		= fLevel / m_fGaugeTime;
			//Add
			m_fGaugeAni += (fBar * Time.deltaTime);
			
			//End
			if(fLevel <= m_fGaugeAni)
			{
				m_fGaugeAni	= fLevel;
				m_bStartGauge	= false;
			}
			
			Vector3 vBar	= m_objBar.transform.localScale;
			vBar.x	= m_fRefGauge * m_fGaugeAni;
			m_objBar.transform.localScale	= vBar;
		}
	}
	
	private void SetPrivateRankPostion(Vector3 vPos)
	{
		if(0 > vPos.y)
		{
			vPos.y	= 0;
		}
		
		float fMax	= 4092.0f;
		
		if(fMax < vPos.y)
		{
			vPos.y	= fMax;
		}
		
		m_arrTextPrivateRank.transform.localPosition	= vPos;
	}
	
	private void StarNextLevel(string strNextScene)
    {
		StartCoroutine(NextLevel(strNextScene));
	}
	
	protected IEnumerator NextLevel(string strScene)
	{
		SetScript(false);
		
		CameraFade m_sFade = this.GetComponent<CameraFade>();
		m_sFade.StartFade (GameSetting.instance.FADE_START, 0.3f);
	
		AsyncOperation async	= Application.LoadLevelAsync(strScene);
		yield return async;
	}
	
	private void Quit()
	{
		audio.clip	= m_sndSelect;
		audio.Play ();
		
		GameManager.instance.m_bBossRushFailed	= false;

		StarNextLevel("mission");
	}
	
	private void Update()
    {
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			Quit();
			return;
		}
		
		if (iPhoneToMouse.touchCount > 0)
        {
            iPhoneToMouse.pos point = iPhoneToMouse.GetTouch(0);
            if (point.phase == TouchPhase.Ended)
            {
            	RaycastHit hit;
				
            	// Ray를 ScreenMousePoint();
            	Vector3 screenMousePos = point.position;
            	Ray ray = Camera.main.ScreenPointToRay(screenMousePos);
            	
				// Click
				if(Physics.Raycast(ray, out hit) )
				{
					if("Revenge" == hit.collider.gameObject.name)
					{
						audio.clip	= m_sndSelect;
						audio.Play ();
						
						GameManager.instance.m_bBossRushFailed	= false;
						
						// 다음 씬으로
						StarNextLevel(GameSetting.instance.SCENE_GAME);
					}
					
					if("Quit" == hit.collider.gameObject.name)
					{
						//Quit
						Quit();
					}
					
					if("Store" == hit.collider.gameObject.name)
					{
						audio.clip	= m_sndSelect;
						audio.Play ();
						
						// 다음 씬으로
						StarNextLevel("store");
						
						return;
					}
				}
			}
		}
	}
}
