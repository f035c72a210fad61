using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class ResultManagerScript : MonoBehaviour {

	public const float GP_PERCENT = 0.01f;
	private const int BOSS_STAGE = 10;

	//
	// 전역변수
	//

	private int	m_iCountZombie = 0;
	private int m_iCountHeadShot = 0;
	private int m_iCountHeadShotCombo = 0;
	private float m_fDamageTaken = 0;

	private int m_iPreExp = 0;
	private int m_iAfterExp = 0;

	public PopUpManager		m_objPopUpManager;
	private FixedProbability m_cFixedProbability;


	public string strGunName;
	public bool bTestDaily = false;
	public bool bTestMedal = false;
	public bool bTestLevel = false;
	public bool bTestGunUpgrade = false;
	public bool bTestSupply = false;
	public bool bTestSetComplete = false;
	public bool bTestObjective = false;
	public bool bTestRate = false;
	public bool bTestObjectivePopUp = false;
	public bool bTestHellGateIntro = false;
	public bool bTestRandomSale = false;
	public bool bTestNextSetGuide = false;

	private ArrayList m_arrPopUp = new ArrayList();
	private ArrayList m_arrDailyQuest = new ArrayList();

	//
	// UI 등과 같은 현재 점수를 계산하는 전역변수
	//

	private int m_iScore = 0;
	private GRADE m_eGrade = GRADE.GRADE_D;

	public GameObject m_objPopUpMedal;				// 메달 팝업 프리팹
	public GameObject m_objObjective;				// objective 프리팹
	public GameObject m_objPopUpGrade;				// 레벨업 팝업 프리팹
	public GameObject m_objPopUpGunUpgrade;			// 총업그레이드 팝업 프리팹
	public GameObject m_objPopUpSupply;				// 서플라이 팝업 프리팹
	public GameObject m_objPopUpObjective;			// 오브젝티브 팝업 프리팹
	public float	m_fGaugeTime = 0.5f;
	public GameObject m_objSmallItem;

	private ArrayList m_arrObjective = null;
	//
	// 컴포넌트 변수
	//

	public	AudioClip[]		m_arrGrade;
	private AudioClip		m_sndGrade;
	public	AudioClip		m_sndSelect;
	public	AudioClip		m_sndResult;
	public AudioClip		m_sndSns;

	//
	// 멤버 오브젝트 변수
	private GameObject m_objBackLeft;		// UI_result_back1
	private GameObject m_objBackRight;		// UI_result_back2
	private GameObject m_objBarUp;			// 결과창 배경
	private GameObject m_objBarLow;			// 결과창 배경	
	private GameObject m_objGrade;			// UI_result_grade
	private GameObject m_objBar;			// UI_result_exp
	private GameObject m_objFaceBook;		//페이스북 버튼
	private GameObject m_objTwitter;		//트위터 버튼
	public GameObject m_objFeedBonus;		//피드보너스
	private bool	   m_bStartGauge;
	private float	   m_fGaugeAni;
	private float	   m_fRefGauge;
	private bool	   m_bGradeEffect;
	private string	   m_strGrade;
	public bool  m_bTest;
	public int	 m_iTestSet;
	public int	 m_iTestStage;
	private int	 m_iPreCount;

	private int m_iTotalKill;
	private int m_iCurrentLevel;
	private int m_iTotalLevel;
	private int m_iGrade;
	private bool m_bZooZooBubbleEventState;

	private GameData m_gData;
	private GunData	 m_gunData;

	private ArrayList m_arrSupply = new ArrayList();

	void Test() {
		if( GameManager.instance.Test() && m_bTest ) {
			GameManager.instance.Stage = m_iTestStage;
			GameManager.instance.Set = m_iTestSet;

			ZombieManagerScript.ResultGameData.iCountZombieKill = 10;
			ZombieManagerScript.ResultGameData.iCountZombieHeadShot = 8;
			ZombieManagerScript.ResultGameData.iCountHeadShotCombo = 3;
			ZombieManagerScript.ResultGameData.m_fDamageTaken = 0;

			m_bTest = false;
		}
	}

	private void SetData() {
		m_iCountZombie = ZombieManagerScript.ResultGameData.iCountZombieKill;
		m_iCountHeadShot = ZombieManagerScript.ResultGameData.iCountZombieHeadShot;
		m_iCountHeadShotCombo = ZombieManagerScript.ResultGameData.iCountHeadShotCombo;
		m_fDamageTaken = ZombieManagerScript.ResultGameData.m_fDamageTaken * 100;

		GameManager.instance.m_DataAchievement.SetCurrentGunMaster();

		m_gunData.LoadKill();
		m_iTotalKill = m_gunData.TotalKill + m_iCountZombie;
		m_iCurrentLevel = m_gunData.GetLevel( m_gunData.TotalKill );
		m_iTotalLevel = m_gunData.GetLevel( m_iTotalKill );
	}

	private void SetComplete() {
		//클리어 했는지 검사
		int iClearStage = GameManager.instance.GetSetBossClearCount( GameManager.instance.Set );
		int iBonus = GameManager.instance.ClearBonusGp( GameManager.instance.Set , iClearStage );

		if( 0 < iBonus ) {
			//처음 클리어 했는지 검사
			if ( false == m_arrPopUp.Contains("SetComplete"))
				m_arrPopUp.Add("SetComplete");
		}
	}

	private void SetGrade() {
		float fGrade = (float)m_iCountHeadShot / (float)m_iCountZombie;

		m_iGrade = GetGrade( fGrade , m_fDamageTaken );
		m_strGrade = "c";

		m_sndGrade = m_arrGrade[m_iGrade];

		GRADE eGrade = (GRADE)m_iGrade;

		m_strGrade = GameManager.instance.GradeToString( eGrade );
		m_eGrade = eGrade;

		if( m_eGrade != GRADE.GRADE_S ) {
			GameManager.instance.SetView( m_objGrade , false );
			m_objGrade.renderer.enabled = true;
		}
		
		string strPath = "Textures/Grade/UI_result_grade" + m_strGrade;
		Texture2D texture = ( Texture2D )Resources.Load( strPath );
		m_objGrade.renderer.material.mainTexture = texture;
		
		//스테이지의 등급을 체크.

        int iCurGrade = GameManager.instance.GetStgageGrade( GameManager.instance.strGun , GameManager.instance.Stage );

        if( iCurGrade < m_iGrade ) {

			//미션이 열린 상태 ( -1 ) 이코 , 현재의 미션이 30번일때 메달을 체크합니다.
			if( iCurGrade == -1 && GameManager.instance.Stage == 30 ) {
				SetComplete();
			}

			//기존의 등급이 현재 등급보다 낮으면 등급을 갱신해주고 , 새로운 등급을 보여줍니다.
            iCurGrade = m_iGrade;

            //줌비코믹북 이벤트가 아니면 정보 갱신
			if( GameManager.instance.ZooZooBubbleEventState == false )
            	GameManager.instance.SetStageGrade( GameManager.instance.strGun , GameManager.instance.Stage , iCurGrade );
		

			if( m_iGrade == 4 ) {
				//s 랭크면 , 업적을 갱신.
				int iSCount = GameManager.instance.GetGradeCount( m_iGrade );
				int iIndex = GameManager.instance.ReportSRank( iSCount + 1 );
				if( 0 < iIndex ) {
					m_objObjective.SendMessage( "NotificationAchievement" , iIndex.ToString() + " " + Language.Get( "achieve_srank" ) );
				}
			}
        }
        else {
            //낮으면 새로만든 등급을 보여주지 않습니다.
            Transform widgetNew = m_objBackRight.transform.FindChild( "Result_New" );
            widgetNew.gameObject.active = false;
        }

		//페이스북 버튼 활성화 설정
		if(GameManager.instance.FacebookBonusDailyCount-1==3){

			if((int)m_eGrade >= (int)GRADE.GRADE_S)
			{
				GameManager.instance.CanFaceBook = true;
			}
		}
		else{
			if((int)m_eGrade >= (int)GRADE.GRADE_A)
			{
				GameManager.instance.CanFaceBook = true;
			}
		}		
		//트위터 버튼 활성화 설정
		if(GameManager.instance.TwitterBonusDailyCount-1==3){

			if((int)m_eGrade >= (int)GRADE.GRADE_S)
			{
				GameManager.instance.CanTwitter = true;
			}
		}
		else{
			if((int)m_eGrade >= (int)GRADE.GRADE_A)
			{
				GameManager.instance.CanTwitter = true;
			}		
		}
	} // end SetGrade

	private void SetObject() {
		m_arrObjective = GameManager.instance.GetArrayObjective( GameManager.instance.Set-1 , -1 );
		m_objBackLeft = transform.FindChild( "Result_Back1" ).gameObject;
		m_objBackRight = transform.FindChild( "Result_Back2" ).gameObject;
		m_objBarUp = transform.FindChild( "Result_Bar_Upper" ).gameObject;
		m_objBarLow = transform.FindChild( "Result_Bar_Lower" ).gameObject;
		m_objGrade = m_objBackRight.transform.FindChild( "UI_result_grade" ).gameObject;	
		m_objBar = m_objBackLeft.transform.FindChild( "UI_result_exp" ).gameObject;
		m_objFaceBook = m_objBackRight.transform.FindChild( "Facebook" ).gameObject;
		m_objTwitter = m_objBackRight.transform.FindChild( "Twitter" ).gameObject;

		if(false==GameSetting.instance.HOTTIME)
		{	
			GameObject.Find("Text_HotTime").active=false;
			GameObject.Find("Text_HotTimeShadow").active=false;
		}

		int iGp = GameManager.instance.Gp;		
		int iBadge = iGp / 2500;

		if( 0 >= iBadge )
		{
			iBadge = 0;
		}
		else if( 999 < iBadge )
		{
			iBadge = 999;
		}
	
		Transform tranStore = m_objBarLow.transform.FindChild("Store");
		GameObject objStore = tranStore.gameObject;
		
		Transform tranBadgePosition = objStore.transform.FindChild("BadgePosition");
		GameObject objBadgePosition = tranBadgePosition.gameObject;
		
		if( 0 != iBadge ) {
			GameObject objBadge = ( GameObject ) Instantiate( Resources.Load( "Common/Badge000" ) );
			objBadge.transform.parent = objBadgePosition.transform;
			objBadge.transform.localPosition = new Vector3( 0 , 0 , 0 );
			objBadge.transform.localScale = new Vector3( 0.75f , 0.75f , 1 );
									
			Transform tranTextNumBadge = objBadge.transform.FindChild( "Text_NumBadge" );
			TextMesh textBadge = tranTextNumBadge.GetComponent<TextMesh>();
			textBadge.text = iBadge.ToString();		
		}	
				
	}

	private void SetGunLevel() {

		if( m_iCurrentLevel < m_iTotalLevel ) {
			//현재 레벨이랑 실제 레벨을 비교해 다르면 레벨업
			if( false == m_arrPopUp.Contains("LevelUp") ) {
				m_arrPopUp.Add("LevelUp");
			}
		}

		m_gunData.TotalKill = m_iTotalKill;
		m_gunData.SaveTotalKill();
	}

	void OnEnable() {
		FacebookManager.dialogCompletedWithUrlEvent += CompleteFaceBookFeed;
		FacebookManager.facebookComposerCompletedEvent += CompleteFaceBookComposer;
		
		//TWITER
		TwitterManager.requestDidFinishEvent += CompleteTwitterFeed;
		TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
		TwitterManager.requestDidFailEvent += requestDidFailEvent;
	}

	void OnDisable() {
		GameSetting.instance.S_PRESCENE = "Result";
		FacebookManager.dialogCompletedWithUrlEvent -= CompleteFaceBookFeed;
		FacebookManager.facebookComposerCompletedEvent -= CompleteFaceBookComposer;
		
		//TWITER
		TwitterManager.requestDidFinishEvent -= CompleteTwitterFeed;
		TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		
	}

///////////////////////////////////////////////////////////////////////////////////////////////////
//	페이스북
///////////////////////////////////////////////////////////////////////////////////////////////////
	void CompleteFaceBookComposer (bool succeed) {
		if( succeed ) {
			SuccccesFacebook();
		}
	}
	
	void CompleteFaceBookFeed (string url)
	{
		SuccccesFacebook();
	}
	
///////////////////////////////////////////////////////////////////////////////////////////////////
//	트위터
///////////////////////////////////////////////////////////////////////////////////////////////////
	
	void tweetSheetCompletedEvent(bool didSucceed){
		if(didSucceed){
			SuccesTwitter(string.Empty);
		}
	}

	void CompleteTwitterFeed(object succeed)
	{
		if(null != succeed && false == GameManager.instance.isTwitAlert ) {
			GameManager.instance.isTwitAlert = true;
			EtceteraAndroidManager.alertButtonClickedEvent += SuccesTwitter;
			EtceteraAndroidManager.alertCancelledEvent += SuccesTwitterCancel;
			EtceteraAndroid.showAlert( string.Empty,Language.Get( "post_complete" ),Language.Get( "pupup_internetok" ) );
		}
	}

	void SuccccesFacebook()
	{	
		if(false== GameManager.instance.HasFacebookDayBonus)
		{
			GameObject objBonus = ( GameObject )Instantiate( m_objFeedBonus );
			GameManager.instance.SetFeedBonus( objBonus , GameManager.instance.GetFaceBookBonus() );
			Destroy( objBonus , 2.0f );
		}
		else{
			audio.clip = m_sndSns;
			audio.Play();
		}
		
		GameManager.instance.CompleteFaceBookFeed();		
		GameManager.instance.SetFaceBook(m_objFaceBook);

		Transform widgetNumGp = m_objBackRight.transform.FindChild( "Text_NumGp" );
		TextMesh textNumGp = widgetNumGp.GetComponent<TextMesh>();
		textNumGp.text = GameManager.instance.Gp.ToString();
	}

	void requestDidFailEvent(string error)
	{
		if( false == GameManager.instance.isTwitAlert &&
			error == "Twitter returned status code: 403" )
		{
			GameManager.instance.isTwitAlert = true;
			EtceteraAndroidManager.alertButtonClickedEvent += FailedTwitter;
			EtceteraAndroidManager.alertCancelledEvent += FailedTwitterCancel;
			EtceteraAndroid.showAlert( string.Empty , Language.Get( "post_failed" ) , Language.Get( "pupup_internetok" ) );
		}
	}

	protected void FailedTwitterCancel() {
		GameManager.instance.isTwitAlert = false;
		EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;	
	}

	protected void FailedTwitter(string _button) {
		GameManager.instance.isTwitAlert = false;
		EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;	
	}

	void SuccesTwitterCancel() {
		GameManager.instance.isTwitAlert = false;
		EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;		
	}

	void SuccesTwitter(string _button)
	{
		GameManager.instance.isTwitAlert = false;
		EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;
		
		
		if(false== GameManager.instance.HasTwitterDayBonus)
		{
			GameObject objBonus = ( GameObject )Instantiate( m_objFeedBonus );
			GameManager.instance.SetFeedBonus( objBonus , GameManager.instance.GetTwitterBonus() );
			Destroy( objBonus , 2.0f );
		}
		else{
			audio.clip = m_sndSns;
			audio.Play();
		}		
		
		GameManager.instance.CompleteTwitterFeed();
		
		GameManager.instance.SetTwitter(m_objTwitter, true);

		Transform widgetNumGp = m_objBackRight.transform.FindChild( "Text_NumGp" );
		TextMesh textNumGp = widgetNumGp.GetComponent<TextMesh>();
		textNumGp.text = GameManager.instance.Gp.ToString();
	}


	private void SetTitle() {

		//제목 쓰기 갯수 , 콤보 수 , 대미지 입은양
		Transform widgetTitle = m_objBackLeft.transform.FindChild( "Text_NumKills" );
		TextMesh textTitle = widgetTitle.GetComponent<TextMesh>();
		textTitle.text = m_iCountZombie.ToString();

		Transform widgetCombo = m_objBackLeft.transform.FindChild( "Text_NumCombo" );
		TextMesh textCombo = widgetCombo.GetComponent<TextMesh>();
		textCombo.text = ZombieManagerScript.ResultGameData.iCountHeadShotCombo.ToString();

		Transform widgetHit = m_objBackLeft.transform.FindChild( "Text_NumDamageTaken" );
		TextMesh textHit = widgetHit.GetComponent<TextMesh>();
		textHit.text = ( ( int )m_fDamageTaken ).ToString();
	}

	private void Init() {
		Time.timeScale = 1.0f;
		m_bStartGauge = false;
		m_fGaugeAni = 0;

		m_gunData = GameManager.instance.GetGunData( string.Empty );
	}

	private void SetDaily() {
		//결과창 나가면서 체크를 해버림
		if( false == m_arrPopUp.Contains( "Daily" ) ) {
			//체크되어서 레트로 박스 잘리는 것 방지
			GameManager.instance.DailyQuestDayCheck();

			int iKill = 300;
			int iHalfKill = 600;
			int iFullKill = 1000;


			if( GameManager.instance.TodayTotalKill >= iKill ) {
				if( GameManager.instance.BeforTodayTotalKill < iKill ) {
					m_arrDailyQuest.Add( iKill );
					m_arrPopUp.Add( "Daily" );
				}
			}

			if( GameManager.instance.TodayTotalKill >= iHalfKill ) {
				if( GameManager.instance.BeforTodayTotalKill < iHalfKill ) {
					m_arrDailyQuest.Add( iHalfKill );
					m_arrPopUp.Add( "Daily" );
				}				
			}

			if( GameManager.instance.TodayTotalKill >= iFullKill ) {
				if( GameManager.instance.BeforTodayTotalKill < iFullKill ) {
					m_arrDailyQuest.Add( iFullKill );
					m_arrPopUp.Add( "Daily" );
				}				
			}
		}
	}

	void SetRandomSale() {
		if( GameManager.instance.EventSaleCount == 9 ) {
			GameManager.instance.EventSaleCount++;
			m_arrPopUp.Add( "RandomSale" );
		}
		else if( GameManager.instance.EventSaleCount >= 10 ) {
			if( m_cFixedProbability.NextProb() ) {
				m_arrPopUp.Add( "RandomSale" );
			}
		}
		else {
			GameManager.instance.EventSaleCount++;
		}
	}

	void SetNextSetGuide() {
		int iNextStage = GameManager.instance.Stage;
		iNextStage = iNextStage + 1;

		//3 -> 2 30스테이지고 5세트를 깨지 않은 사람들에게만 호출한다.
		if( ( 30 < iNextStage ) && ( GameManager.instance.Set < 5 ) ) {
			m_arrPopUp.Add( "NextSetGuide" );
		}
	}

	private void TestPopUp() {
		if( GameManager.instance.Test() ) {
			if( bTestDaily && ( false == m_arrPopUp.Contains( "Daily" ) ) ) {
				m_arrPopUp.Add( "Daily" );
			}

			if( bTestObjectivePopUp && ( false == m_arrPopUp.Contains( "Objective" ) ) ) {
				m_arrPopUp.Add( "Objective" );
			}

			if( bTestGunUpgrade ) {
				if( false == m_arrPopUp.Contains( "LevelUp" ) ) {
					m_arrPopUp.Add( "LevelUp" );
				}

				GameManager.instance.strGun = strGunName;
			}

			if( bTestMedal && ( false == m_arrPopUp.Contains( "Medal" ) ) ) {
				m_arrPopUp.Add( "Medal" );
			}

			if( bTestLevel && ( false == m_arrPopUp.Contains( "Level" ) ) ) {
				m_arrPopUp.Add( "Level" );
			}

			if( bTestSupply ) {
				TestSupply();
			}

			if( bTestSetComplete && ( false == m_arrPopUp.Contains( "SetComplete" ) ) ) {
				m_arrPopUp.Add( "SetComplete" );
			}

			if( bTestObjective ) {
				m_objObjective.SendMessage( "NotificationObjective" , "TestObjective" );
			}

			if( bTestRate && ( false == m_arrPopUp.Contains( "Rate" ) ) ) {
				m_arrPopUp.Add( "Rate" );
			}

			if( bTestRandomSale && ( false == m_arrPopUp.Contains( "RandomSale" ) ) ) {
				m_arrPopUp.Add( "RandomSale" );
			}

			if( bTestNextSetGuide && ( false == m_arrPopUp.Contains( "NextSetGuide" ) ) ) {
				m_arrPopUp.Add( "NextSetGuide" );
			}
		}
	}

	private void SetLevel() {
		//이전 경험치를 구한다.
		m_iPreExp = GameManager.instance.UserExp;
		Level rControlLevel = GameManager.instance.GetLevel( m_iPreExp );

		//curLevel = last
		if( GameManager.instance.IsLastLevel( rControlLevel ) == true ) {
			m_iAfterExp = m_iPreExp;

			if( rControlLevel.iScore > m_iPreExp ) {
				m_iAfterExp = m_iScore + m_iPreExp;

				if( ( m_iAfterExp > rControlLevel.iScore ) && ( false == m_arrPopUp.Contains( "Level" ) ) ) {
					m_arrPopUp.Add( "Level" );
				}	
			}
		}
		else {
			m_iAfterExp = m_iScore + m_iPreExp;
			if( ( m_iAfterExp > rControlLevel.iScore ) && ( false == m_arrPopUp.Contains( "Level" ) ) ) {
				m_arrPopUp.Add( "Level" );
			}
		}
		SetLevelView( m_iAfterExp );
		SetBarGauge( ( int )m_fGaugeAni );
		GameManager.instance.UserExp = m_iAfterExp;
	}

	void	StartAllCheck() {

		SetData();
		SetGrade();
		SetGunLevel();
		SetTitle();
		SetScore(true);
		SetLevel();	// SetScore 다음 꼭 호출

		// 업적 갱신은 UpdateGut 이후
		ObjectiveGunLevel( m_iTotalLevel );
		ObjectiveMissionClear( GameManager.instance.Stage , m_iGrade );
		ObjectiveGunMissionClear( GameManager.instance.Stage , m_iGrade );
		ObjectiveGradeCount();
		AllGunMaster();
		
		SetObjective();

		// 레벨업이 되면 팡파레 .
		if( m_arrPopUp.Contains( "Level" ) ) {
			m_bGradeEffect = true;
		}

		if( GameSetting.instance.OBJECTIVE_CLEAR == true ) {
			if( false == m_arrPopUp.Contains( "Objective" ) ) {
				m_arrPopUp.Add( "Objective" );
			}
			GameSetting.instance.OBJECTIVE_CLEAR = false;
		}

		AskForReview();
		
		SetSupply( m_iGrade , m_iTotalLevel );
		
		//서플라이 업데이트
		TestPopUp();
		SetDaily();
		SetRandomSale();
		SetNextSetGuide();
		
		//팝업 체크
		SetPopUp();
	}


	void	StartPass() {
		m_iPreExp = 0;
		m_iAfterExp = GameManager.instance.UserExp;
		SetLevelView( m_iAfterExp );


		SetData();
		SetGrade();
		SetTitle();
		SetScore( false );
		SetLevelView( m_iAfterExp );
		SetBarGauge( m_iAfterExp );

		Transform widgetNumGp = m_objBackRight.transform.FindChild( "Text_NumGp" );
		TextMesh textNumGp = widgetNumGp.GetComponent<TextMesh>();
		textNumGp.text = GameManager.instance.Gp.ToString();

		AskForReview();
		m_arrPopUp.Clear();

		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}

	void Start() {
		Init();
		Test();
		SetObject();

		if("store"==GameSetting.instance.S_PRESCENE){
			animation.Play( "UI_result_default" );			
			StartPass();
		}
		else{
			m_cFixedProbability = new FixedProbability();
			m_cFixedProbability.Init( "Event_On_Sale" , 5 , 100 , 22);
			animation.Play( "UI_result" );
			StartAllCheck();
		}
	}
	
	void SetzoozooBubbleAD()
	{
		GameObject oSelectAD=(GameObject)Instantiate(Resources.Load("Common/PopUp/ZooZooBubbleEvent"));
		SetScript(false);
		oSelectAD.SendMessage("SetControl",gameObject);
		
		GameSetting.instance.DestoryAd();
	}

	
	//
	// 앱광고 불러오기
	void SetAppADState()
	{
		StartCoroutine(GetAppADState());
	}
	
	IEnumerator GetAppADState() {
		
		string strMarket=string.Empty;
		bool bAppADState=false;
		ArrayList arrADText =GameManager.instance.GetADTextx(Language.CurrentLanguage().ToString());
		
		#if UNITY_ANDROID
		strMarket ="Google";
		#else
		strMarket ="Apple";
		#endif
		
		WWWForm form = new WWWForm();
		form.AddField("Category", "gunzombie."+strMarket);
		string strAdress="http://203.0.113.10:8080/";
		
		WWW www = new WWW(strAdress+"AppADState.aspx", form);
		yield return www;
		
		if(www.error==null) {
			Dictionary<string, object> dic = Json.Deserialize(www.text) as Dictionary<string, object>;
			
			if(bool.TrueString==dic["Result"].ToString()){
				if(0==PlayerPrefs.GetInt(dic["Id"].ToString(),0))
					bAppADState=true;
			}
		}
		
		
		if(true==bAppADState){
			WWW wwwTexture = new WWW(strAdress+"images/AD"+strMarket+".png");
			yield return wwwTexture;
			
			if(wwwTexture.error==null) {	
				
				GameObject oSelectAD=(GameObject)Instantiate(Resources.Load("Common/PopUp/UI_AppAD"));
				GameObject objTexture=oSelectAD.transform.FindChild("TextureAppAD").gameObject;
				objTexture.renderer.material.mainTexture=wwwTexture.texture;
				GameSetting.instance.DestoryAd();
				if(null!=arrADText){
					int iCount=0;
					while(iCount<arrADText.Count){					
						oSelectAD.transform.FindChild("Text_"+iCount.ToString()).GetComponent<ExText>().SetText(arrADText[iCount].ToString()); 						
						iCount++;
					}	
				}
				
				SetScript(false);
				oSelectAD.SendMessage("SetControl",gameObject);	
			}
		}
	}
	
	//
	// Score.xml 파일을 로드합니다.
	//

	private void SetScore( bool bSave ) {
		int iIndex = GameManager.instance.Stage;
		int iSetRate = (GameManager.instance.Set-1) * 30;
		iIndex = iIndex + iSetRate;

        //보스 스테이지면 좀비 계액수를 직접 설정합니다. ( 무조건 최대 점수 보장 )
		if( 0 < GameManager.instance.Stage && GameManager.instance.Stage % BOSS_STAGE == 0 ) {
			m_iPreCount = 0;
			int iSetNumber = GameManager.instance.Set;
			int iPreStage = GameManager.instance.Stage-1;
			string sSet = iSetNumber.ToString();
			string strPath = "Scripts/Game/Set" + sSet + "/Stage" + iPreStage.ToString();
			ReadScoreXml( strPath , 0 );

			int iScore = CalculateScore( m_iPreCount , m_iPreCount , m_iPreCount-1 , 0f , 1f , iIndex-1 );

			float fCalcScore = ( Mathf.Floor( iScore * 0.001f ) ) * 1000;
			m_iScore = ( int )fCalcScore;
		}
		else {
			m_iScore = CalculateScore( 
				m_iCountZombie , 
				m_iCountHeadShot , 
				m_iCountHeadShotCombo ,
				ZombieManagerScript.ResultGameData.m_fDamageTaken ,
				ZombieManagerScript.ResultGameData.m_fAccuracy ,
				iIndex );
		}

		Transform widgetGpNumber = m_objBackRight.transform.FindChild( "Text_NumGp" );
		TextMesh textGpNumber = widgetGpNumber.GetComponent<TextMesh>();
		textGpNumber.text = GameManager.instance.Gp.ToString();

		int iGp = ( int )( m_iScore * GP_PERCENT );

		if(GameSetting.instance.HOTTIME)
		{
			iGp=(int)((float)iGp*1.1f);
		}
		
		SItem rItem = GameManager.instance.ItemData[9];
		rItem = GameManager.instance.GetLevelUpItem( rItem );
		
		Transform tranTextGpPlus = m_objBackRight.transform.FindChild( "Text_GpPlus" );
		ExText textGpPlus = tranTextGpPlus.GetComponent<ExText>();		
		textGpPlus.SetText( string.Empty );

		if( rItem.Equip == true ) {
			float fGp = ( float )iGp;
			fGp *= ( 1.0f + rItem.fRate );
			iGp = ( int )fGp;

			textGpPlus.SetText( Language.Get( "result_gpplus" ) + ( rItem.fRate * 100f ).ToString() + "% " + Language.Get( "result_gpplus1" ) );

			GameObject objGpPlusPosition = ( GameObject ) Instantiate( m_objSmallItem );
			objGpPlusPosition.transform.parent = m_objBackRight.transform.FindChild( "GpPlusPosition" ).transform;
			objGpPlusPosition.transform.localPosition = new Vector3();
			objGpPlusPosition.renderer.material.mainTexture = GameSetting.instance.ItemIconTex( false , rItem.iType );
			GameSetting.instance.SetIconCount( rItem , objGpPlusPosition );
		}

		//줌비버블 AD라면 3배로 추가.
		if(GameManager.instance.ZooZooBubbleEventState)
			iGp = iGp*3;

		Transform tranNumGpPlus = m_objBackRight.transform.FindChild( "Text_NumGpPlus" );
		TextMesh textNumGpPlus = tranNumGpPlus.GetComponent<TextMesh>();
		textNumGpPlus.text = "+" + iGp.ToString();

		if( bSave ) {
			GameManager.instance.Gp += iGp;
			GameManager.instance.TotalEarn += iGp;
		}	
	}

	private void ReadScoreXml( string strFileName , int iReadCount = 0 ) {
		TextAsset textScore = ( TextAsset ) Resources.Load( strFileName );
		string text = textScore.text;

		TinyXmlReader xmlr = new TinyXmlReader( text );

		while( xmlr.Read() ) {
			if( xmlr.tagName == "Zombie" ) {
				if( xmlr.isOpeningTag ) {
					m_iPreCount++;
				}
			}
		}
	}


	private void AskForReview() {
		if( GameManager.instance.Set != 1 ) {
			return;
		}

		if( GameManager.instance.CompleteRateBonus ) {
			return;
		}

		int iStage = GameManager.instance.Stage % BOSS_STAGE;

		//현재세트가 first 시나리오이고 처음 스테이지는 아니고 보스스테이지 등급 팝업때 검토 요청을 한다
		if( 0 < GameManager.instance.Stage && iStage == 0 ) {
			if( false == m_arrPopUp.Contains( "Rate" ) ) {
				m_arrPopUp.Add( "Rate" );
			}
		}
	}

	void RateButtonClicked() {

		GameManager.instance.CompleteRateBonus = true;

		GameObject objBonus = ( GameObject )Instantiate( m_objFeedBonus );

		ExText textFeedBonus = ( objBonus.transform.FindChild( "Animation" ).transform.FindChild( "Text_Message" ) ).GetComponent<ExText>();
		GameObject objFeedBonus = ( objBonus.transform.FindChild( "Animation" ).transform.FindChild( "UI_Item" ).gameObject );

		string strPath = "Textures/Supply/UI_supplies_01";

		textFeedBonus.SetText( Language.Get( "ingame_grenade" ) );
		Texture2D texture = ( Texture2D )Resources.Load( strPath );
		objFeedBonus.renderer.material.mainTexture = texture;

		objBonus.animation.Play( "FeedBonus" );

		GameManager.instance.Grenade = GameManager.instance.Grenade + 5;

		Destroy( objBonus , 2.0f );
	}


	//
	// 화면에 표시될 함수들 경험치바 , 아이콘 벨 경험치 셋팅
	//


	// 경험치 바수정.
	private void SetBarGauge( int iExp ) {
		m_fRefGauge = m_objBar.transform.localScale.x;

		Vector3 vecBar = m_objBar.transform.localScale;
		vecBar.x = m_fRefGauge * GameManager.instance.LevelRate( iExp );

		m_objBar.transform.localScale = vecBar;
	}

	// 경험바 올리는 함수.
	private void StartGaugeAnimation() {

		m_bStartGauge = true;
		m_fGaugeAni = 0.0f;

		Transform tranGp = m_objBackRight.transform.FindChild("Text_NumGp");
		TextMesh textGp = tranGp.GetComponent<TextMesh>();
		textGp.text = GameManager.instance.ViewGp.ToString();
	}

	//계급 아이콘 위치 수정
	private void SetLevelView( int iExp ) {
		Level rLevel = GameManager.instance.GetLevel( iExp );

		Transform tranLv = m_objBackLeft.transform.FindChild("Text_Lv");
		ExText textLv = tranLv.GetComponent<ExText>();
		textLv.SetText(Language.Get( rLevel.strLevel ));

		GameObject objLvIcon = m_objBackLeft.transform.FindChild("UI_icon").gameObject;
		string strPath="Textures/Level/Level_" + rLevel.iId.ToString();
		Texture2D textureLv = ( Texture2D )Resources.Load(strPath);
		objLvIcon.renderer.material.mainTexture = textureLv;
	}

	void StarNextLevel(string strNextScene) {

		//레벨 스테이지 체크
		if(GradePopUpScript.LevelHellGate == true) {
			GameSetting.instance.S_NEXTSCENE = strNextScene;
			strNextScene = "PopUpHellGateIntro";
			GradePopUpScript.LevelHellGate = false;
		}
		
		GameSetting.instance.DestoryAd();
		StartCoroutine( NextLevel( strNextScene ) );
	}

	protected IEnumerator NextLevel( string strScene ) {
		// 버튼 누르고 페이드 속도
		//애니메이션을 돌리는 도중에 버튼을 누를수있으니 끄고아예업습니닷
		SetScript(false);
		CameraFade m_sFade = ( CameraFade )Camera.main.GetComponent(typeof(CameraFade));
		m_sFade.StartFade( GameSetting.instance.FADE_START , 0.30f );

		AsyncOperation async = Application.LoadLevelAsync( strScene );
		yield return async;
	}

	//
	// 랭크의 등급을 구합니다.
	//

	private int GetGrade( float fGrade , float fDamageTaken ) {
		int iGrade = 0;

		if( 0.6 < fGrade && 0.0f == fDamageTaken ) {
			iGrade = ( int )GRADE.GRADE_S;
		}
		else if( 0.5 < fGrade && 20.0f >= fDamageTaken ) {
			iGrade = ( int )GRADE.GRADE_A;
		}
		else if( 0.4 < fGrade && 50.0f >= fDamageTaken ) {
			iGrade = ( int )GRADE.GRADE_B;
		}
		else if( 0.3 < fGrade && 70.0f >= fDamageTaken ) {
			iGrade = ( int )GRADE.GRADE_C;
		}
		else {
			iGrade = ( int )GRADE.GRADE_D;
		}

		return iGrade;
	}

	//
	// Score 수식에 따른 스코어를 리턴함.
	//

	public static int CalculateScore( int iCntZombie , int iCntHeadShot , int iCntHeadShotCombo , float fDamageTaken , float fAccuracy , int iStage ) {
		int iScore = 0;

		//영구버프 HeadShotRate 증가 - 15% 헤드샷 150 > 170
		float fPercentCount = (float)iCntHeadShot * 170f + (float)(iCntZombie - iCntHeadShot) * 160f;

		if( 50 <= iCntHeadShotCombo )
			iCntHeadShotCombo = 50;

		fPercentCount *= ( 1f + fAccuracy * 0.2f - fDamageTaken * 0.1f + (float)iCntHeadShotCombo / (float)iCntZombie * 0.3f );
		fPercentCount *= ( ( float )iStage * 0.03f + 1f );

		Level rLevel = GameManager.instance.GetLevel( GameManager.instance.UserExp );
		float fLevelUp = 1f + rLevel.fPlusExp * GP_PERCENT;

		fPercentCount *= fLevelUp;

		iScore = ( int )( fPercentCount );

		if( 0.0f > iScore ) {
			iScore = 0;
		}

		return iScore;
	}

	private void SetScriptMode( bool bOn )
	{
		ResultManagerScript control = ( ResultManagerScript )GetComponent("ResultManagerScript");
		control.enabled=bOn;	
	}
	
	// 스크립트 설정
	private void SetScript( bool bOn ){
		
		SetScriptMode(bOn);
		
		if( bOn ) {
			
			GameManager.instance.SetView( gameObject , true );
			//batch를 하려면 레이어 작업을 해주어야 하는데 하다보면 orhter assets 에 앱어드 라이브러리 충돌이 있어서 분리.
			GameObject objGrade = m_objBackRight.transform.FindChild( "UI_result_grade" ).gameObject;	
			if( m_eGrade != GRADE.GRADE_S ) {
				GameManager.instance.SetView( objGrade , false );
				objGrade.renderer.enabled = true;
			}

			if( m_bGradeEffect ) {
				GameObject objParticle = m_objBackLeft.transform.FindChild( "GradeParticle" ).gameObject;
				objParticle.active = true;
			}
			animation.Play();
		}
		else {
			animation.Stop();
			GameManager.instance.SetView( gameObject , false );
		}
	}

	//
	// 업데이트
	//

	void UpdateGauge() {
		if( m_bStartGauge ) {

			float fRefGauge = GameManager.instance.LevelRate( m_iAfterExp );

			float fUpdateGauge = fRefGauge / m_fGaugeTime;

			//게이지를 돌린다.
			m_fGaugeAni = m_fGaugeAni + fUpdateGauge * Time.deltaTime;

			// 최대수치가 넘어갔다면 꼭 넣어준다.
			// 최대값을 비교
			if( fRefGauge <= m_fGaugeAni ) {
				m_fGaugeAni = fRefGauge;
				m_bStartGauge = false;
			}

			Vector3 vecBarScale = m_objBar.transform.localScale;
			vecBarScale.x = m_fRefGauge * m_fGaugeAni;

			m_objBar.transform.localScale = vecBarScale;
		}
	}

	void Quit() {
		StarNextLevel( "mission" );
	}
	
	void PressedFacebook(){
		string strViewName="Mission Completed" + GameSetting.instance.FACEBOOK_MENT;
		string strContent="I Cleared Mission " + GameManager.instance.Set.ToString()+"-"+GameManager.instance.Stage.ToString()+".   Rank: "+m_strGrade.ToUpper();
		string strSubContent="Kills: "+m_iCountZombie+" Zombies / HeadShot Combo: "+m_iCountHeadShotCombo+" / Damage Taken: "+m_fDamageTaken;
		GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_MISSION, strViewName, strContent , strSubContent, "1");
		
		if(GameManager.instance.Test())
			CompleteFaceBookFeed(string.Empty);
	}
		
	void PressedTwitter(){
		string strContent="I Cleared Mission " + GameManager.instance.Set.ToString()+"-"+GameManager.instance.Stage.ToString()+".   Rank: "+m_strGrade.ToUpper();
		GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_MISSION, string.Empty, strContent , string.Empty, "1");
	
		if(GameManager.instance.Test())
			CompleteTwitterFeed(true);
	}
	
	void PressedNext() {
		if(m_bZooZooBubbleEventState==false)
				GameManager.instance.Stage += 1;

		if( GameManager.instance.Stage > 30 ) {
			if( GameManager.instance.Set == 5) {
				MissionManagerScript.m_bMissionCompletePopUp = true;
			}
			StarNextLevel( "mission" );
		}
		else {
			StarNextLevel( GameSetting.instance.SCENE_GAME );
		}
	}

	void Update() {
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			Quit();
			return;
		}
		
		UpdateGauge();

		if( 0 < iPhoneToMouse.touchCount ) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch( 0 );
			if( touch.phase == TouchPhase.Ended ) {
				RaycastHit hit;
				Vector3 cPoint = touch.position;
				Ray ray = Camera.main.ScreenPointToRay( cPoint );

				if( Physics.Raycast( ray , out hit ) ) {
					audio.clip = m_sndSelect;
					audio.Play();
					if( "Restart" == hit.collider.gameObject.name ) {
						StarNextLevel( GameSetting.instance.SCENE_GAME );
					}

					if( "Quit" == hit.collider.gameObject.name ) {
						Quit();
					}

				    if( "Store" == hit.collider.gameObject.name ) {
						StarNextLevel( "store" );
					}
					if( "Facebook" == hit.collider.gameObject.name ) {			
						PressedFacebook();
				    }
				    if( "Twitter" == hit.collider.gameObject.name ) {								
						PressedTwitter();
				    }


					if( "Next" == hit.collider.gameObject.name ) {
						PressedNext();
					}
				}
			}
		}
	}

	private void SetPopUp() {
		if( 0 < m_arrPopUp.Count ) {
			if( m_arrPopUp.Contains( "Objective" ) ) {
				m_objPopUpObjective.SendMessage( "SetControl" , gameObject );
				m_objPopUpObjective.SendMessage( "SetScript" , true );
				SetScript( false );
				m_arrPopUp.Remove( "Objective" );
				return;			
			}
			else if( m_arrPopUp.Contains( "Medal" ) ) {
				m_objPopUpMedal.SendMessage( "SetControl" , gameObject );
				m_objPopUpMedal.SendMessage( "SetScript" , true );
				SetScript( false );
				m_arrPopUp.Remove( "Medal" );

				ObjectiveData rObjective = ( ObjectiveData ) m_arrObjective[0];
				if( 0 < rObjective.iGp )
					GameManager.instance.Gp += rObjective.iGp;
				else if( 0 < rObjective.iExp )
					GameManager.instance.UserExp += rObjective.iExp;

				return;			
			}
			else if( m_arrPopUp.Contains( "Level" ) ) {
				m_objPopUpGrade.SendMessage( "SetControl" , gameObject );
				m_objPopUpGrade.SendMessage( "SetScript" , true );
				SetScript( false );
				m_arrPopUp.Remove( "Level" );

				SetLevelView( GameManager.instance.UserExp );
				return;			
			}
			else if( m_arrPopUp.Contains( "Supply" ) ) {

				if ( 0 < m_arrSupply.Count )
				{
					SupplyData rData = ( SupplyData )m_arrSupply[0];

					m_objPopUpSupply.SendMessage( "SetControl" , gameObject );
					m_objPopUpSupply.SendMessage( "SetSupply" , rData );					
					m_objPopUpSupply.SendMessage( "SetScript" , true );
					SetScript(false);
					m_arrSupply.RemoveAt( 0 );

					if( m_arrSupply.Count <= 0 ) {
						m_arrPopUp.Remove( "Supply" );
					}
				}
				return;			
			}
			else if( m_arrPopUp.Contains( "LevelUp" ) ) {
				m_objPopUpGunUpgrade.SendMessage( "SetControl" , gameObject );
				m_objPopUpGunUpgrade.SendMessage( "SetScript" , true );
				SetScript( false );
				
				m_arrPopUp.Remove( "LevelUp" );
				return;			
			}
			else if( m_arrPopUp.Contains ( "SetComplete" )) {
				m_objPopUpManager.CreatePopUp( POPUP_CATEGORY.POPUP_SETCOMPLETE , gameObject , string.Empty );
				SetScript( false );
				m_arrPopUp.Remove( "SetComplete" );
				return;
			}
			else if( m_arrPopUp.Contains( "Daily" ) ) {
				if( 0 < m_arrDailyQuest.Count ) {
					GameManager.instance.m_iDailyKill = ( int )m_arrDailyQuest[0];

					m_objPopUpManager.CreatePopUp( POPUP_CATEGORY.POPUP_DAILYQUESTRESULT , gameObject , string.Empty );
					m_arrDailyQuest.RemoveAt( 0 ); 
					SetScript( false );
					m_arrPopUp.Remove( "Daily" );
				}
			}
			else if( m_arrPopUp.Contains( "Rate" ) ) {
				m_objPopUpManager.CreatePopUp( POPUP_CATEGORY.POPUP_RATE , gameObject , string.Empty );
				SetScript( false );
				m_arrPopUp.Remove( "Rate" );
			}
			else if( m_arrPopUp.Contains( "RandomSale" ) ) {
				m_objPopUpManager.CreatePopUp( POPUP_CATEGORY.POPUP_RANDOMSALE , gameObject  , string.Empty );
				SetScript( false );
				m_arrPopUp.Remove( "RandomSale" );
			}
			else if( m_arrPopUp.Contains ( "NextSetGuide" ) ) {
				m_objPopUpManager.CreatePopUp( POPUP_CATEGORY.POPUP_SETNEXT_GUIDE , gameObject , string.Empty );
				SetScript( false );
				m_arrPopUp.Remove( "NextSetGuide" );				
			}
			
		}
		else {
			SetScript(true);
			GameSetting.instance.DestoryAd();
			GameSetting.instance.Ad(-70f,true);

			/* 페이스북/트위터 체크지만 혹시 몰라 다시호출. */
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, true);
			
			if( GameManager.instance.ZooZooBubbleEventState == true){
				m_bZooZooBubbleEventState = true;
				GameManager.instance.ZooZooBubbleEventState = false;
				SetzoozooBubbleAD();	
			}
			else if(m_bZooZooBubbleEventState==false && GameManager.instance.AppADResult==true){
				SetAppADState();	
			}
			else{
				audio.clip=m_sndResult;
				audio.Play();	
				
				audio.PlayOneShot(m_sndGrade);
			}
		}
	}

	void AllGunMaster() {
		int iCount = GameManager.instance.GetGunMasterCount();
		int iIndex = GameManager.instance.ReportGunMaster( iCount );
		if( 0 < iIndex ) {
			m_objObjective.SendMessage( "NotificationAchievement" , iIndex.ToString() + " " + Language.Get( "achieve_gunmaster" ) );
		}
	}

	void SetObjective() {
		bool bSuccess = true;
		for(int i=0; i<m_arrObjective.Count; i++) {
			ObjectiveData rObjective = ( ObjectiveData )m_arrObjective[i];
			if( false == rObjective.Success ) {
				bSuccess = false;
			}
		}

		if( true == bSuccess ) {
			int iCurSet = GameManager.instance.Set - 1;
			int iGroup = GameManager.instance.GetCurrentGroupNum( iCurSet );

			// 획득했는지 체크
			if( false == GameManager.instance.HasMedal( iCurSet , iGroup ) ) {
				//획득했으면 팝업을 띄웁니다.
				if( false == m_arrPopUp.Contains( "Medal" ) ) {
					m_arrPopUp.Add( "Medal" );
				}
			}		
		}
	}

	void ObjectiveGunMissionClear( int iMission , int iGrade ) {
		GunData rGunData = GameManager.instance.GetGunData( string.Empty );
		for(int i=0; i<m_arrObjective.Count; i++) {
			ObjectiveData rObjective = ( ObjectiveData )m_arrObjective[i];
			if( 5 == rObjective.iKind ) {
				if( true == rObjective.Success ) {
					continue;
				}

				if( rObjective.iValue1 != iMission  ) {
					continue;
				}

				if( rGunData.iId != rObjective.iValue2 ) {
					continue;
				}

				rObjective.Success = true;
				m_objObjective.SendMessage( "NotificationObjective" , Language.Get( rObjective.AddressStr ) );

				if( false == m_arrPopUp.Contains( "Objective" ) ) {
					m_arrPopUp.Add( "Objective" );
				}
			}			
		}
	}

	void ObjectiveMissionClear( int iMission , int iGrade ) {
		for(int i=0; i<m_arrObjective.Count; i++) {
			ObjectiveData rObjective = ( ObjectiveData )m_arrObjective[i];
			if( 4 == rObjective.iKind ) {
				if( true == rObjective.Success ) {
					continue;
				}

				if( rObjective.iValue1 != iMission ) {
					continue;
				}

				// 등급 체크 -1 이면 등급 체킹 하지 않음.				
				if( -1 != rObjective.iValue2 && iGrade < rObjective.iValue2 ) {
					continue;
				}				

				rObjective.Success = true;
				m_objObjective.SendMessage( "NotificationObjective" , Language.Get( rObjective.AddressStr ) );

				if( false == m_arrPopUp.Contains( "Objective" ) ) {
					m_arrPopUp.Add( "Objective" );
				}
			}			
		}
	}


	void ObjectiveGunLevel( int iLevel ) {
		
		for(int iGroup=0; iGroup<4; iGroup++) {
			ArrayList arrObjective = GameManager.instance.GetArrayObjective( GameManager.instance.Set-1 , iGroup );

			for(int j=0; j<arrObjective.Count; j++) {
				ObjectiveData rObjective = ( ObjectiveData )arrObjective[j];
				if( 3 == rObjective.iKind ) {
					if( true == rObjective.Success ) {
						continue;
					}

					
					if( rObjective.iValue1 <= iLevel ) {
						// 수치 비교를 위한 데이터가 있을 경우
						if( 0 <= rObjective.iValue2 ) {
							// 해당 레벨의 갯수를 체크.
							int iLevelCount = GameManager.instance.GetGunLevelCount( GameManager.instance.Set , rObjective.iValue1 );
						
							if( rObjective.iValue2 <= iLevelCount ) {
								rObjective.Success = true;
								m_objObjective.SendMessage( "NotificationObjective" , Language.Get( rObjective.AddressStr ) );

								if( false == m_arrPopUp.Contains( "Objective" ) ) {
									m_arrPopUp.Add( "Objective" );
								}
							}
						}
						// 아닐 경우 성공 처리
						else {
							rObjective.Success = true;
							m_objObjective.SendMessage( "NotificationObjective" , Language.Get( rObjective.AddressStr ) );

							if( false == m_arrPopUp.Contains( "Objective" ) ) {
								m_arrPopUp.Add( "Objective" );
							}
						}
					}
				}			
			}
		}
	}

	void ObjectiveGradeCount() {
		ArrayList[] arrTotalObjective = GameManager.instance.TotalObjective();
		foreach(ArrayList arrGroup in arrTotalObjective) {
			for(int i=0; i<arrGroup.Count; i++) {
				ArrayList arrObjective = ( ArrayList )arrGroup[i];
				for(int j=0; j<arrObjective.Count; j++) {
					ObjectiveData rObjective = ( ObjectiveData )arrObjective[j];
					if( 9 == rObjective.iKind ) {
						if( true == rObjective.Success ) {
							continue;
						}
					
						int iGradeCount = GameManager.instance.GetGradeCount( rObjective.iValue2 );

						if ( rObjective.iValue1 <= iGradeCount )
						{
							rObjective.Success = true;
							m_objObjective.SendMessage( "NotificationObjective" , Language.Get( rObjective.AddressStr ) );

							if( false == m_arrPopUp.Contains( "Objective" ) ) {
								m_arrPopUp.Add( "Objective" );
							}
						}
					}			
				}
			}
		}
	}
	

	private void TestSupply() {
		if( false == m_arrPopUp.Contains( "Supply" ) ) {
			m_arrPopUp.Add( "Supply" );
		}

		ArrayList arrSupply = GameManager.instance.GetArrSupply();
		for(int i=0; i<arrSupply.Count; i++) {
			SupplyData rData = ( SupplyData )arrSupply[i];
			if( eSUPPLY.SUPPLY_RANK_FIRST == rData.m_eType && GameManager.instance.Set == rData.m_iValue1 ) {
				if ( 3 == rData.m_iValue2)
				{
					m_arrSupply.Add(rData);
					continue;
				}else if(4 == rData.m_iValue2){
					m_arrSupply.Add(rData);
					continue;
				}
			}

			if( eSUPPLY.SUPPLY_GUNLEVEL_FIRST == rData.m_eType && GameManager.instance.Set == rData.m_iValue1 && 10 >= rData.m_iValue2) {
				m_arrSupply.Add( rData );
			}
			else if( eSUPPLY.SUPPLY_STAGECLEAR == rData.m_eType && GameManager.instance.Set == rData.m_iValue1 && GameManager.instance.Stage <= rData.m_iValue2) {
				m_arrSupply.Add( rData );
			}
		}
	}

	private void SetSupply( int iRank , int iGunLevel ) {
		ArrayList arrSupply = GameManager.instance.GetArrSupply();
		for(int i=0; i<arrSupply.Count; i++) {
			SupplyData rData = ( SupplyData )arrSupply[i];

			if( true == rData.Success ) {
				continue;
			}

			if( eSUPPLY.SUPPLY_RANK_FIRST == rData.m_eType && GameManager.instance.Set == rData.m_iValue1 && iRank == rData.m_iValue2) {
				if( false == m_arrPopUp.Contains( "Supply" ) ) {
					m_arrPopUp.Add( "Supply" );
				}

				m_arrSupply.Add( rData );
				rData.Success = true;
			}
			else if( eSUPPLY.SUPPLY_GUNLEVEL_FIRST == rData.m_eType && GameManager.instance.Set == rData.m_iValue1 && iGunLevel >= rData.m_iValue2 ) {
				if( false == m_arrPopUp.Contains( "Supply" ) ) {
					m_arrPopUp.Add( "Supply" );
				}
				m_arrSupply.Add( rData );	
				rData.Success = true;		
			}
			else if( eSUPPLY.SUPPLY_STAGECLEAR == rData.m_eType && GameManager.instance.Set == rData.m_iValue1 && GameManager.instance.Stage == rData.m_iValue2 ) {
				if( false == m_arrPopUp.Contains( "Supply" ) ) {
					m_arrPopUp.Add( "Supply" );
				}
				m_arrSupply.Add( rData );
				rData.Success = true;
			}
		}
	}
}
