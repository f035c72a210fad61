using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ZombieManagerScript : MonoBehaviour
{
	private struct ItemData
	{
		public int iId;				// 아이템 번호
		public float fTime;			// 시간
		public float fPosX;			// 처음 등장하는 위치
		public float fPosZ;			// 가는 위치
	}
	
	// 좀비에 대한 정보 구조체
	private struct ZombieData
	{
		/// <summary>
		/// Index of the group list this record is filed in (after ReadXml adds iReadCount); it must
		/// be 0 to MAX_ORGANIZATION-1, because only that many lists exist while parsing.
		/// </summary>
		public int iOrgan;			// 조직체
		/// <summary>
		/// Group and id together form the key "g"+group+"i"+id used for m_arrRefZombie and
		/// m_arrRefMaterial; in ReadXml group 2 also sets m_bShieldZombieShow.
		/// </summary>
		public int iGroup;			// 어떤 유형인가
		public int iId;				// ID
		
		/// <summary>
		/// Stored already multiplied by the mode's time factors; CreateZombie sends it to the clone
		/// as ViewTime and, in hell gate, also derives the spawn delay from it.
		/// </summary>
		public float fTime;			// 시간
		public float fPosX;			// 처음 등장하는 위치
		/// <summary>
		/// Stored already multiplied by the mode's speed factors.
		/// </summary>
		public float fSpeed;		// 속도
		/// <summary>
		/// MOVE_FLY makes CreateZombie also send fFlyHeight to the clone.
		/// </summary>
		public ZOMBIE_MOVE zMove;	// 이동 방법 - 기어가는지 걸어가는지 뛰어가는지
		public float fPosZ;			// 가는 위치
		
		public float fAttackTime;	// 공격하기까지 필요한 시간
		
		public float fFlyHeight;
	}

	/// <summary>
	/// Number of empty group lists created before parsing, so organ values 0 to 9 can be filed.
	/// </summary>
	public const int MAX_ORGANIZATION = 10;				// 조직체 최대
	public bool m_bTest;
	public string m_strGun;
	public int m_iTestSet;
	public int m_iTestStage;
	
	public int m_iTestHellWave;
	public int m_iTestGunLevel;

	
	public bool m_bZooZooBubbleEvent;
	
	public const float ZOMBIE_BOMB_DISTANCE  = 8.0f;	//좀비 수류탄
	/// <summary>
	/// Damage passed to HeadShot by BerserkBomb and, for boss-group zombies, by Bomb, which halves
	/// it beyond ZOMBIE_MIDDLE_Z.
	/// </summary>
	public const float ZOMBIE_BOMB_DAMAGE   = 500.0f;	// 좀비 수류탄 데미지
	
	/// <summary>
	/// Half-width of the spawn strip: each clone's x is MAX_SIDE times a random value in [-1, 1],
	/// so it lies between -0.75 and 0.75.
	/// </summary>
	public const float MAX_SIDE = 0.75f;
	
	/// <summary>
	/// Row count of HellGateSetInfo; hell-gate wave indexes at or past it wrap with the modulo, so
	/// wave 21 reads row 0 again.
	/// </summary>
	private const int MAX_HELL_COUNT = 20;

	public const float ZOMBIEBOSS_DAMAGE_RATE = 0.01f;
	/// <summary>
	/// Z threshold used by Bomb: zombies farther than this take half damage.
	/// </summary>
	private const float ZOMBIE_MIDDLE_Z = 10.0f;

	/// <summary>
	/// Seconds the head-shot text stays on after the last head shot, checked by ViewHeadShot
	/// against m_fZombieTime.
	/// </summary>
	public const float m_fTimeHeadShotView = 0.5f;

	/// <summary>
	/// Highest row read from HELL_LEVEL_VALENCE and HELLGATE_LEVEL_VALENCE; every wave from the
	/// third on uses row 2.
	/// </summary>
	private const int MAX_HELL_LEVEL_VALENCESTAGE = 2;
	/// <summary>
	/// Each hell wave after the first multiplies spawn time by one minus this value once more, so
	/// wave 3 applies 0.97 twice.
	/// </summary>
	public static float HELLWAVE_TIME_DOWNPERCENT  = 0.03f;
	public static float HELLWAVE_SPEED_DOWNPERCENT = 0.01f;
	
	/// <summary>
	/// Same per-wave reduction as the hell-wave values, applied in hell gate.
	/// </summary>
	public static float HELLGATE_TIME_DOWNPERCENT  = 0.03f;
	public static float HELLGATE_SPEED_DOWNPERCENT = 0.011f;
	
	public static float HELL_ENERGY = 2.0f;
	
	/// <summary>
	/// Rows are the wave number minus one (clamped to 2); column 0 scales spawn time and column 1
	/// scales speed, e.g. hell wave 1 turns a time of 10.0 into 5.0.
	/// </summary>
	public float[,] HELL_LEVEL_VALENCE = new float[3, 2] { {0.5f, 0.3f}, {0.5f, 0.3f}, {0.4f, 0.2f} };
	public float[,] HELLGATE_LEVEL_VALENCE = new float[3, 2] { {0.47f, 0.27f}, {0.45f, 0.25f}, {0.4f, 0.2f} };
	
	public const float HP_UP = 0.5f;
	
	public GameObject[] arrRefItem;
	public GameObject m_objGameManager;
	
	// 좀비가 담겨 있는 전체 
	// arrZombieList[조직체,idx][] 이런형식.
	// 조직체로 소속을 판단하여 배열에 넣었다가 우르륵 내보낸다..
	// 레드 그롭 1,2,3이 한팀이면 arrZombieList[0]의 0~2번인덱스안에 1,2,3이 들어있다...
	private ArrayList m_arrZombieList = new ArrayList();
	
	// 실제 게임상에 쓰이는 오브젝트
	private ArrayList m_arrZombieUpdate = new ArrayList();
	
	// 헬게이트의 다음 stage를 위해 미리 부른다
	private ArrayList m_arrHellGateNextZombieList = new ArrayList();
	
	public Dictionary<string, GameObject> m_arrRefZombie 
		= new Dictionary<string, GameObject>();
	
	public Dictionary<string, Material> m_arrRefMaterial 
		= new Dictionary<string, Material>();
	
	public bool isTest = true;
	
	public int stage;
	private bool isZombieList;
	
	/// <summary>
	/// Record count of the prepared next hell-gate stage, counted by ReadNextXml and copied into
	/// m_iInGameZombieCount by SetHellGateNextStage.
	/// </summary>
	private int m_iCopyZombieCount;				// copy연결로 필요한 변수
	
	/// <summary>
	/// Round clock advanced in Update and scaled by HELLGATE_ADDSPEED in hell gate; InitData, the
	/// end of the intro in ViewStage and each group change in ZombieList reset it to zero.
	/// </summary>
	private float m_fZombieTime;				// 시간
	/// <summary>
	/// Live zombie count: ReadXml adds one per record, CreateZombie overwrites it with the clones
	/// spawned so far, ZombieDead subtracts one per kill, and EndProcess acts only when it is zero.
	/// </summary>
	private int m_iInGameZombieCount;			// 인게임에 떠 있는 좀비 갯수
	/// <summary>
	/// Zombies left in the released group; ViewOrganic sets it to that group's size, and reaching
	/// zero in ZombieDead or CheckRemainZombieCount releases the next group through ZombieList.
	/// </summary>
	private int m_iOraganicZombieCount;			// 조직에 따른 좀비 갯수
	
	private const int BOSS_STAGE = 10;			// 10이면 보스
	
	/// <summary>
	/// Group index sent to every clone by ViewOrganic; ZombieList increments it before each release
	/// after the first.
	/// </summary>
	private int m_iCountOrganic;				// 조직을 판단하는 단계
	private bool m_bOrganicChange;				// 조직의 변화를 판단하는것
	
	private int m_iAccumulationKill;			// 누적킬
	private int m_iAccumulationHeadShot;		// 누적헤드샷
	private int m_iAccumulationHellWaveKill;	// 누적 헬웨이브 킬
	private int m_iCurCountMissionKill;			// 현재 미션 킬
	private int m_iCurCountHellWaveKill;		// 현재 헬웨이브 킬
	private int m_iCurCountHellGateKill;		// 게임종료시 갯수 - 그냥 세보는 용도
	private int m_iCurCountHeadShot;			// 헤드샷 갯수
	/// <summary>
	/// Hell-wave kills carried in from the gun's data, so OnDisable can report only this round's
	/// kills as the difference from the current count.
	/// </summary>
	private int m_iPreCountHellWaveKill;		// 전판 헬웨이브 킬
	
	/// <summary>
	/// Kills made while m_bBlitTime is on; ObjectiveKill uses it for objectives whose iValue2 is 0.
	/// </summary>
	private int m_iCountBlitKill;
	private int m_iHeadShotCombo;				// 헤드샷 콤보
	private int m_iMaxHeadShotCombo;			// 가장 높았던 콤보
	private int m_iCntHellWave;					// 몇번째 헬 웨이브
	
	private int m_iCurHellGateBestScore;
	private int m_iCurBossRushBestScore;
	
	private const float BERSERK_BOMB_ARRANGE = 6.0f;
	public static GAMEMODE GameMode = GAMEMODE.GAME_MISSION;
	public static GameData ResultGameData = default(GameData);
	public static bool STAGE_TUTORIAL = false;
	public static bool STAGE_OPTION_NOTI = false;
	private const float MAX_HELLGATEZOMBIETIME = 3.0f;
	private const int MAX_BOSSRUSH_WAVE = 10;
	private const float MAX_GAUGESIZE = 182.0f;
	
	/// <summary>
	/// Row is hell wave number minus one; column 0 is the set and columns 1 to 5 are stage files
	/// picked by the gun's iCategory, which must be 1 to 5, e.g. wave 3 with category 2 loads
	/// BossRush/Stage13.
	/// </summary>
	private int[,] HellWaveSetInfo = new int[10, 6] 
	{ 
		// SetNum, Stage
		{5, 1, 11, 21, 31, 41} ,
		{5, 2, 12, 22, 32, 42} ,
		{5, 3, 13, 23, 33, 43} ,
		{5, 4, 14, 24, 34, 44} ,
		{5, 5, 15, 25, 35, 45} ,	
		{5, 6, 16, 26, 36, 46} ,
		{5, 7, 17, 27, 37, 47} ,
		{5, 8, 18, 28, 38, 48} ,
		{5, 9, 19, 29, 39, 49} ,
		{5, 10, 20, 30, 40, 50}
	};
	
	/// <summary>
	/// Row is hell-gate wave number minus one, wrapped at MAX_HELL_COUNT; column 0 names the Set
	/// folder and one of columns 1 to 5 is picked at random as the stage file.
	/// </summary>
	private int[,] HellGateSetInfo = new int[20, 6] {
		// SetNum, Stage
		//     , 1, 2, 3, 4, 5
		{ 1    , 17, 18, 19, 23, 24 },
		{ 1    , 25, 26, 27, 28, 29 },
		{ 1    , 7, 8, 9, 14, 16 },
		{ 2    , 7, 8, 9, 11, 12 },
		{ 2    , 13, 14, 15, 17, 18},
		{ 2    , 19, 21, 22, 23, 24},
		{ 2    , 25, 26, 27, 28, 29},
		{ 3    , 7, 8, 9, 11, 12},
		{ 3    , 13, 14, 15, 17, 18},
		{ 3    , 19, 21, 22, 23, 24},
		{ 3    , 25, 26, 27, 28, 29},
		{ 4    , 7, 8, 9, 11, 12},
		{ 4    , 13, 14, 15, 17, 18},
		{ 4    , 19, 21, 22, 23, 24},
		{ 4    , 25, 26, 27, 28, 29},
		{ 5    , 7, 8, 9, 11, 12},
		{ 5    , 13, 14, 15, 17, 18},
		{ 5    , 1, 5, 6, 7, 9},
		{ 5    , 5, 6, 11, 16, 18},
		{ 5    , 4, 5, 6, 1, 2}
	};
	
	/// <summary>
	/// Row is Set-1 and column is the gun's iDifficulty; in non-boss mission stages spawn time and
	/// speed are multiplied by one minus this value.
	/// </summary>
	private float[,] MISSION_DIFFICULTY = new float[5,4] { 
		{0.0f, 0.1f, 0.4f, 0.6f },
		{0.0f, 0.1f, 0.4f, 0.6f },
		{0.0f, 0.1f, 0.4f, 0.6f },
		{0.0f, 0.1f, 0.4f, 0.6f },
		{0.0f, 0.1f, 0.4f, 0.6f }
	};
	
	/// <summary>
	/// HP factor by gun difficulty returned by DifficultyEnergy; iDifficulty must be 0 to 3 to
	/// index it.
	/// </summary>
	private float[] MISSION_DIFFICULTY_HP = new float[4] {
		0.0f, 0.2f, 0.3f, 0.5f };
	
	/// <summary>
	/// Row is Set-1 and column is Stage/10; boss stages skip it, so stages 1 to 29 use columns 0 to
	/// 2, e.g. set 2 stage 15 uses 0.25 and turns a time of 10.0 into 7.5.
	/// </summary>
	public float[,] LEVEL_VALENCE = new float[5,3] { 
		{0.10f, 0.15f, 0.25f }, 
		{0.15f, 0.25f, 0.35f }, 
		{0.25f, 0.35f, 0.40f }, 
		{0.35f, 0.50f, 0.55f }, 
		{0.40f, 0.54f, 0.76f } 
	};
	
	private bool m_bHeadShot;								// 헤드샷을 했는가 안했는가
	private float m_fTimeHeadShot;							// 헤드샷을 한 시간
	/// <summary>
	/// Length of the intro fade; ViewStage ends the intro once m_fZombieTime passes it, and Awake
	/// shortens it to 0.5 in hell gate.
	/// </summary>
	private float m_fTimeMissionView = 3.0f;				// 미션 뷰. 3초
	public float m_fTimeNewScoreView = 1.0f;				// 뉴스코어를 획득한 시간
	public float m_fTimeAlertView = 3.0f;					// 경고 뷰
	private bool m_bAlert;									// 경고를 했는가?
	private bool m_bNewScore;								// 신기록 달성
	private bool m_bObjective;								// objective정보를 획득했나?
	/// <summary>
	/// Column into MISSION_DIFFICULTY and MISSION_DIFFICULTY_HP, copied from the selected gun in
	/// Init.
	/// </summary>
	private int m_iMissionDifficulty;						// 총마다 가진 난이도
	
	private float m_fTimeObjective;							// objective목표시간
	
	/// <summary>
	/// Set number from column 0 of the current hell-wave or hell-gate row, exposed through
	/// HellWaveSet.
	/// </summary>
	private int m_iHellWaveSet;
	
	
	private bool m_bStage;

	// effect 좀비 폭발 이펙트
	public GameObject m_objEffBomb;
	
	private bool m_bMissionFail;
	
	private bool m_bBlitTime;
	
	private bool m_bPause;
	
	private Color m_cChangeColor;
	private float m_fChangeZombieColor;
	
	private	GunData m_gGun;

	// 튜토리얼 파일
	public TutorialScript m_sTutorial;
	public AudioClip m_sndHeadShot;
	public AudioClip m_sndAlert;
	public AudioClip m_sndClear;
	public AudioClip m_sndBossClear;
	
	public bool m_bShieldZombieShow;
	
	private GameObject m_objBackGroud;					// 배경
	
	public UiObjectiveScript m_objObjective;			// objective Ui
	private GameObject m_objTxtHeadShot;					// txtHeadShot 
	private GameObject m_objTxtAlert;						// txtAlert
	
	private Animation m_aniTotalKill;
	
	private TextMesh m_txtTotalKill;
	private TextMesh m_txtCurrentKill;
		
	private ExText m_txtHeadShot;			// 그놈의 헤드샷
	private GameObject m_objTxtMission;					// 미션 텍스트
	private GameObject m_objTxtMissionReady;				// 준비.
	public GameObject m_objUiBackGround;
	
	private ArrayList m_arrObjective;
	
	public int HellWaveSet
	{
		get { return m_iHellWaveSet; }
	}
	
	public int CurHellWaveKill
	{
		get { return m_iCurCountHellWaveKill; }
	}
	
	/// <summary>
	/// When both GameManager.instance.Test() and m_bTest are true, replaces stage, set, gun name
	/// and the hell-wave counter with inspector values and saves m_iTestGunLevel as the kill total
	/// of the gun returned for an empty name; Awake runs it after Init so its counter is not reset
	/// there.
	/// </summary>
	private void TestStage()
	{
		if(GameManager.instance.Test() && m_bTest)
		{
			GameManager.instance.Stage = m_iTestStage;
			GameManager.instance.Set = m_iTestSet;
			GameManager.instance.strGun = m_strGun;
			
			// static 처리
			m_iCntHellWave = m_iTestHellWave;
			
			// 총 레벨 설정
			GunData gunData = GameManager.instance.GetGunData( "" );
			gunData.TotalKill = m_iTestGunLevel;
			gunData.SaveTotalKill();
		}
	}
	
	// ui요소들 초기화
	private void Init()
	{
		// static 처리
		InitData();
		// Resets per-round counters and flags before Awake picks the mode; the static GameMode and
		// tutorial flags are reset too, since static fields keep their values across scene loads.
		m_iInGameZombieCount = 0;
		m_iCurCountHeadShot = 0;
		m_iCountBlitKill = 0;
		m_iMaxHeadShotCombo = 0;
		m_iCntHellWave = 1;
		m_iHellGateScore = 0;
		
		m_bBerserk = false;
		m_bBerserkZombie = false;
		m_fBerserkTime = 0.0f;
		m_fBerserkZombieTime = 0.0f;
		m_iBerserkScore = 0;
		// Both factors live on the shared GameSetting instance and are changed by the berserk
		// states, so each round starts them at 1.
		GameSetting.instance.HELLGATE_ADDSPEED = 1.0f;
		GameSetting.instance.HELLGATE_INPUTMOVE = 1.0f;
		
		m_bOrganicChange = false;		
		m_bHeadShot = false;
		m_bNewScore = false;
	
		m_bAlert = false;	
		m_bBlitTime = false;

		m_bPause = false;
		m_bOrganicChange = false;
		
		STAGE_TUTORIAL = false;
		STAGE_OPTION_NOTI = false;
		
		// The selected gun supplies the difficulty column and, in hell wave, the stored hell-wave
		// kills.
		m_gGun = GameManager.instance.GetGunData( GameManager.instance.strGun );
		m_iMissionDifficulty = m_gGun.iDifficulty;
		
		GameSetting.instance.OBJECTIVE_CLEAR = false;
		
		// 이건 게임 시작할때마다 무조건 0으로.
		GameMode = GAMEMODE.GAME_MISSION;
		m_bObjective = false;
	}
	
	private void SetObject()
	{
		// Each HUD object is found by name; if one is missing, Find returns null and the member
		// access after it throws.
		m_txtTotalKill	= GameObject.Find( "txtNumTotalKill" ).GetComponent<TextMesh>();
		m_txtCurrentKill	= GameObject.Find( "txtNumCurrentKill" ).GetComponent<TextMesh>();
		
		ExText txtMessageTotalKill = GameObject.Find( "txtTotalKill" ).GetComponent<ExText>();
		ExText txtMessageCurrentKill = GameObject.Find( "txtCurrentKill" ).GetComponent<ExText>();
		
		txtMessageTotalKill.strAddress = "ingame_totalkill";
		txtMessageTotalKill.SetText( Language.Get( "ingame_totalkill" ) );		
		txtMessageCurrentKill.strAddress = "ingame_kill";
		txtMessageCurrentKill.SetText( Language.Get( "ingame_kill" ) );		
		
		m_objTxtHeadShot = GameObject.Find( "txtHeadShot" ).gameObject;
		// Head-shot and alert texts start hidden until a head shot or a new group shows them.
		m_objTxtHeadShot.renderer.enabled = false;
		
		m_txtHeadShot = GameObject.Find( "txtHeadShot" ).GetComponent<ExText>();
		
		m_objTxtAlert = GameObject.Find( "txtFinal" ).gameObject;
		m_objTxtAlert.renderer.enabled = false;
		
		m_objTxtMission = GameObject.Find( "txtMission" ).gameObject;
		m_objTxtMissionReady = GameObject.Find( "txtMissionReady" ).gameObject;
	}
	
	private void Awake()
	{
		if(isTest)
		{
			// The inspector stage replaces the stored one before anything below reads it.
			GameManager.instance.Stage = stage;
		}
		
		// CreateZombie sets timeScale to 0 while spawning mission zombies, so it is restored to 1
		// first.
		Time.timeScale = 1;
		// Init must precede TestStage, whose hell-wave override it would otherwise reset, and
		// SetObject must precede StageView, which uses the HUD references.
		Init();
		TestStage();
		SetObject();
		
		// 헬웨이브
		if(31 == GameManager.instance.Stage)
		{
			// Stage 31: kill counters start from the gun's stored hell-wave kills, and
			// LoadHellScript reads the wave file and picks a random background.
			GameMode = GAMEMODE.GAME_HELLWAVE;
			m_iCurCountHellWaveKill = m_gGun.HellWaveKill;
			m_iPreCountHellWaveKill = m_gGun.HellWaveKill;
			LoadHellScript();
			m_iHeadShotCombo = 0;
			m_iMaxHeadShotCombo = 0;
			GameManager.instance.m_bHellMode = true;
			
			ExText txtMessageTotalKill = GameObject.Find( "txtTotalKill" ).GetComponent<ExText>();
			txtMessageTotalKill.strAddress = "ingame_hellwavetotalkill";
			txtMessageTotalKill.SetText( Language.Get( "ingame_hellwavetotalkill" ) );
			
			m_iAccumulationKill = GameManager.instance.TotalKill;
			m_iAccumulationHeadShot = GameManager.instance.TotalHeadShot;
			m_iAccumulationHellWaveKill = GameManager.instance.HellWaveMaxKill;
		}
		// 헬게이트
		else if(32 == GameManager.instance.Stage)
		{
			// Stage 32: the score replaces the kill labels and the intro lasts half a second.
			m_fTimeMissionView = 0.5f;
			GameMode = GAMEMODE.GAME_HELLGATE;
			m_iCurCountHellGateKill = 0;
			m_iCntHellWave = 1;
			GameManager.instance.CurrentHellGateScore = 0;
			GameManager.instance.BerserkBonusScore = 0;
			
			GameObject.Find( "txtTotalKill" ).SetActive( false );
			ExText txtMessageCurrentKill = GameObject.Find( "txtCurrentKill" ).GetComponent<ExText>();
			txtMessageCurrentKill.strAddress = "ingame_score";
			txtMessageCurrentKill.SetText( Language.Get( "ingame_score" ) );
			
			// Must be false before LoadHellGateScript starts ReadNextXml, which sets it to true
			// once the next stage is parsed.
			m_bCompleteNextStage = false;
			LoadHellGateScript();
			// Set 1 stage 1 gives StageInfo id 1, but in hell gate SetStage loads the HellGate
			// prefab as the background.
			SetStage( 1, 1 );
			m_iHeadShotCombo = 0;
			GameManager.instance.m_bHellMode = true;
			
			// 버서크 ui
			m_objBerserk = (GameObject)Instantiate( Resources.Load( "Game/Berserk" ) );
			m_objBerserk.transform.parent = m_objUicamera.transform;
			m_objBerserk.transform.localPosition = new Vector3( -185, 110, 92 );
			
			m_objRefBerserkGauge[0] = m_objBerserk.transform.FindChild( "BerserkGuage1st" ).gameObject;
			m_objRefBerserkGauge[1] = m_objBerserk.transform.FindChild( "BerserkGuage2nd" ).gameObject;
			m_objRefBerserkGauge[2] = m_objBerserk.transform.FindChild( "BerserkGuage3rd" ).gameObject;
			
			m_objRefBerserkAni[0] = m_objBerserk.transform.FindChild( "BerserkIcon1st" ).gameObject;
			m_objRefBerserkAni[1] = m_objBerserk.transform.FindChild( "BerserkIcon2nd" ).gameObject;
			m_objRefBerserkAni[2] = m_objBerserk.transform.FindChild( "BerserkIcon3rd" ).gameObject;
			
			// All gauges and icons are hidden, then gauge 0 is shown as the starting bar.
			SetBerserkObject();
			m_objBerserkGauge = m_objRefBerserkGauge[0];
			m_objBerserkGauge.SetActive( true );
			
			m_objBerserkGaugeBack = m_objBerserk.transform.FindChild( "BerserkGuageBack" ).gameObject;
			m_sprBerserkiConGauge = m_objRefBerserkAni[0].transform.FindChild( "Icon" ).GetComponent<Sprite>();
			
			// With a berserk score and count of 0 both modes stay at their Non values, so these
			// calls only set the gauge scale to 0.
			SetBerserk();
			SetBerserkZombie();
			
			m_iAccumulationKill = 0;
		}
		// 미션
		else
		{
			// Any other stage is a mission; stage 0 is the tutorial, and set 1 stage 1 starts the
			// control-sensitivity notice when the intro ends.
			if(0 == GameManager.instance.Stage)
			{
				STAGE_TUTORIAL = true;
			}
			else if(1 == GameManager.instance.Stage && 1 == GameManager.instance.Set)
			{
				STAGE_OPTION_NOTI = true;
			}
			
			GameManager.instance.m_bHellMode = false;
			LoadScript();
			SetStage( 0, 0 );
			
			m_iAccumulationKill = GameManager.instance.TotalKill;
			m_iAccumulationHeadShot = GameManager.instance.TotalHeadShot;
			m_iCurCountMissionKill = 0;
			m_iMaxHeadShotCombo = 0;
			// The head-shot combo carries over from the previous mission through
			// m_iContinueHeadShotCombo, which SaveMissionGameData stores.
			m_iHeadShotCombo = GameManager.instance.m_iContinueHeadShotCombo;
		}
		
		// Sets the intro text and m_bStage, which ViewStage then fades out in Update.
		StageView();
		m_objUiBackGround.transform.localPosition = new Vector3( -20, -12, 90 );
		
		// Best scores are cached here so SetHellGateScore can raise them during play.
		m_iCurHellGateBestScore = GameManager.instance.HellGateBestScore;
		m_iCurBossRushBestScore = GameManager.instance.BossRushBestScore;
		
		GameManager.instance.m_DataAchievement.SetCurrentHellWaveKill();
		GameManager.instance.m_DataAchievement.SetCurrentGunMaster();
		
		ChangeTotalKill();
		SetObjective();
	}
	
	
	private GameObject m_objBerserk;
	private Sprite m_sprBerserkiConGauge;
	private GameObject[] m_objRefBerserkGauge = new GameObject[3];
	private GameObject[] m_objRefBerserkAni = new GameObject[3];
	private GameObject m_objBerserkGauge;
	private GameObject m_objBerserkAni;
	private GameObject m_objBerserkGaugeBack;
	
	private float m_fBerserKGaugeSize;
	private bool m_bBerserk;
	private bool m_bBerserkZombie;
	private float m_fBerserkTime;
	private float m_fBerserkZombieTime;
	
	private int m_iBerserkScore;
	private int m_iHellGateScore;
	
	public GameObject m_objUicamera;
	
	private BERSERK_MODE m_eBerserk = BERSERK_MODE.BerserkNon;
	private int m_iBerserkCount;
	private float[] BERSERK_INPUT = new float[] {1.0f, 1.15f, 1.35f, 1.5f};
	private float[] BERSERK_TIME = new float[] { 6.0f, 6.0f, 6.0f };
	private float[,] BERSERK_ADDSCORE_RATE = new float[,] { {1.0f, 1.5f, 1.7f, 1.9f, 2.1f, 2.3f}
		, {1.0f, 2.0f, 2.2f, 2.4f, 2.6f, 2.8f }
		, {1.0f, 4.0f, 4.2f, 4.4f, 4.6f, 4.8f} };
		
	private float[] BERSERK_ADDTIME = new float[] { 0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f };
	
	private BERSERK_ZOMBIE_MODE m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieNon;
	private bool m_bCompleteNextStage;
	
	private float m_fMaxBerserkTime;
	
	/// <summary>
	/// Sets the berserk object.
	/// </summary>
	private void SetBerserkObject()
	{
		// 초기화
		for(int i = 0; i < m_objRefBerserkGauge.Length; i++)
		{
			// Hides every gauge and icon; SetBerserk calls this before enabling the pair for the
			// new level.
			m_objRefBerserkGauge[i].active = false;
		}
		
		for(int i = 0; i < m_objRefBerserkAni.Length; i++)
		{
			m_objRefBerserkAni[i].active = false;
			GameManager.instance.SetView( m_objRefBerserkAni[i], false );
		}	
	}
	
	// 벌서크
	private void SetBerserk()
	{
		// Maps m_iBerserkScore to a berserk level and a gauge fill with cumulative thresholds 200,
		// 600 and 1000; e.g. a score of 350 passes 200 but not 600, so the level is BerserkOne and
		// the fill is (350 - 200) / 400 = 0.375.
		BERSERK_MODE prevMode = m_eBerserk;
		
		float fRate = 0.0f;
		
		int[] iGaugeSize = new int[] {200, 400, 400};
		int[] iGaugeStack = new int[] { iGaugeSize[0], iGaugeSize[0] + iGaugeSize[1], iGaugeSize[0] + iGaugeSize[1] + iGaugeSize[2] };
		
		// 게이지 판단
		if(iGaugeStack[2] <= m_iBerserkScore)
		{
			m_eBerserk = BERSERK_MODE.BerserkThree;
			fRate = 1.0f;
		}
		else if(iGaugeStack[1] <= m_iBerserkScore)
		{
			float fScore = m_iBerserkScore - iGaugeStack[1];
			fRate = fScore / iGaugeSize[2];
			m_eBerserk = BERSERK_MODE.BerserkTwo;
		}
		else if(iGaugeStack[0] <= m_iBerserkScore)
		{
			float fScore = m_iBerserkScore - iGaugeStack[0];
			fRate = fScore / iGaugeSize[1];
			m_eBerserk = BERSERK_MODE.BerserkOne;
		}
		else
		{
			// Below 200 the fill is score / 200, and this range also stops the berserk timer.
			fRate = (float)m_iBerserkScore / iGaugeSize[0];
			m_eBerserk = BERSERK_MODE.BerserkNon;
			m_bBerserk = false;
		}
		
		// Gauges, icons, input factor and duration change only when the level changes; further
		// kills within a level just resize the bar.
		if(prevMode != m_eBerserk)
		{
			// The GameManager object receives the new level by SendMessage.
			m_objGameManager.SendMessage( "SetBerserk", (object)m_eBerserk );
			switch(m_eBerserk)
			{
				case BERSERK_MODE.BerserkNon:
					m_objBerserkGauge = m_objRefBerserkGauge[0];
					m_objBerserkAni = m_objRefBerserkAni[0];
					GameSetting.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[0];
					m_fMaxBerserkTime = 0.0f;
					break;
				
				case BERSERK_MODE.BerserkOne:
					m_objBerserkGauge = m_objRefBerserkGauge[1];
					m_objBerserkAni = m_objRefBerserkAni[0];
					GameSetting.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[1];
					// Duration is the base 6 seconds plus 0 to 5 from the upgrade level, e.g.
					// Berserk_Lv1 of 2 gives 8 seconds; the upgrade levels must be 0 to 5 to index
					// BERSERK_ADDTIME.
					m_fMaxBerserkTime = BERSERK_TIME[0] + BERSERK_ADDTIME[GameManager.instance.Berserk_Lv1];
					break;
										
				case BERSERK_MODE.BerserkTwo:
					m_objBerserkGauge = m_objRefBerserkGauge[2];
					m_objBerserkAni = m_objRefBerserkAni[1];
					GameSetting.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[2];
					
					m_fMaxBerserkTime = BERSERK_TIME[1] + BERSERK_ADDTIME[GameManager.instance.Berserk_Lv2];
					break;
				
				case BERSERK_MODE.BerserkThree:
					m_objBerserkGauge = m_objRefBerserkGauge[2];
					m_objBerserkAni = m_objRefBerserkAni[2];
					GameSetting.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[3];
					m_fMaxBerserkTime = BERSERK_TIME[2] + BERSERK_ADDTIME[GameManager.instance.Berserk_Lv3];
					break;
			}
			
			SetBerserkObject();
			m_objBerserkGauge.active = true;
			
			// The icon sprite is looked up on the icon object chosen by the switch, so the switch
			// must run first.
			m_sprBerserkiConGauge = m_objBerserkAni.transform.FindChild( "Icon" ).GetComponent<Sprite>();
			
			// Entering any berserk level shows the icon animation, restarts the countdown and
			// blasts nearby zombies through BerserkBomb.
			if(m_eBerserk != BERSERK_MODE.BerserkNon)
			{
				GameManager.instance.SetView( m_objBerserkAni, true );
				
				m_objBerserkAni.active = true;
				m_objBerserkAni.animation.Play();
				m_bBerserk = true;
				m_fBerserkTime = 0.0f;
				
				BerserkBomb();
			}
		}
		
		SetBerserkGauge( fRate );
	}
	
	// 벌서크
	private void SetBerserkZombie()
	{
		// Maps m_iBerserkCount to a zombie-speed level with thresholds 250, 500 and 750, e.g. 520
		// gives BerserkZombieTwo and a clock factor of 1.4; only the top level sets
		// m_bBerserkZombie, which starts the 3-second timer in UpdateBerserkZombieTime.
		BERSERK_ZOMBIE_MODE prevMode = m_eBerserkZombie;
		
		int[] iGaugeSize = new int[] {250, 250, 250};
		int[] iGaugeStack = new int[] { iGaugeSize[0], iGaugeSize[0] + iGaugeSize[1], iGaugeSize[0] + iGaugeSize[1] + iGaugeSize[2] };
		
		if(iGaugeStack[2] <= m_iBerserkCount)
		{
			m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieThree;
			m_bBerserkZombie = true;
		}
		else if(iGaugeStack[1] <= m_iBerserkCount)
		{
			float fScore = m_iBerserkCount - iGaugeStack[1];
			m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieTwo;
		}
		else if(iGaugeStack[0] <= m_iBerserkCount)
		{
			float fScore = m_iBerserkCount - iGaugeStack[0];
			m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieOne;
		}
		else
		{
			m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieNon;
			m_bBerserkZombie = false;
		}
		
		if(prevMode != m_eBerserkZombie)
		{
			switch(m_eBerserkZombie)
			{
				case BERSERK_ZOMBIE_MODE.BerserkZombieNon:
					GameSetting.instance.HELLGATE_ADDSPEED = 1.0f;
					break;
					
				case BERSERK_ZOMBIE_MODE.BerserkZombieOne:
					GameSetting.instance.HELLGATE_ADDSPEED = 1.2f;
					break;
				
				
				case BERSERK_ZOMBIE_MODE.BerserkZombieTwo:
					GameSetting.instance.HELLGATE_ADDSPEED = 1.4f;
					break;
				
				
				case BERSERK_ZOMBIE_MODE.BerserkZombieThree:
					GameSetting.instance.HELLGATE_ADDSPEED = 1.6f;
					m_fBerserkZombieTime = 0.0f;
					
					m_bBerserkZombie = true;
					
					break;
			}
			
			// Runs only on a level change, after HELLGATE_ADDSPEED holds the new factor, so every
			// child's SetAniTime runs with it.
			SetHellGateAniTime();

		}
	}
	
	private void AddBerserkZombie( bool bHeadShot )
	{
		// Nothing is added while the top speed level is active. ZombieDead calls this before
		// incrementing the combo, so a body kill adds 45, the first two head shots of a streak add
		// 30 each, and later head shots in the streak add nothing.
		if(!m_bBerserkZombie)
		{
			if(bHeadShot)
			{
				if(1 >= m_iHeadShotCombo)
				{
					m_iBerserkCount += 30;
				}
			}
			else
			{
				m_iBerserkCount += 45;
			}
		}
		
		SetBerserkZombie();
	}
	
	private void SetBerserkGauge( float fSize )
	{
		// Only the x scale changes, so the bar fills horizontally with fSize from 0 to 1.
		Vector3 vScale = m_objBerserkGauge.transform.localScale;
		vScale.x = fSize;
		m_objBerserkGauge.transform.localScale = vScale;
	}
	
	private void SetHellGateAniTime()
	{
		for(int i = 0; i < this.transform.GetChildCount(); i++)
		{
			GameObject obj = this.transform.GetChild(i).gameObject;
			ZombieScript zombieScript = obj.GetComponent("ZombieScript") as ZombieScript;
			zombieScript.SetAniTime();
		}
	}
	
	private void SetHellGateScore( bool bHeadShot )
	{
		// Base points are 10 for a body kill, 30 for a head shot and 45 when the combo before this
		// kill is above 1; the berserk rate then multiplies them and the result is truncated, e.g.
		// 45 at BerserkTwo with Berserk_Lv2 of 1 gives 90.
		int iScore = 0;
		if(bHeadShot)
		{
			iScore = 30;
			
			// 하드코딩~
			if(1 < m_iHeadShotCombo)
			{
				iScore = 45;
			}
		}
		else
		{
			iScore = 10;
		}
		
		// 버서크 파워
		float fRate = 1.0f;
		switch(m_eBerserk)
		{
			case BERSERK_MODE.BerserkOne:
				fRate = BERSERK_ADDSCORE_RATE[0, GameManager.instance.Berserk_Lv1];
				break;
				
			case BERSERK_MODE.BerserkTwo:
				fRate = BERSERK_ADDSCORE_RATE[1, GameManager.instance.Berserk_Lv2];
				break;
			
			case BERSERK_MODE.BerserkThree:
				fRate = BERSERK_ADDSCORE_RATE[2, GameManager.instance.Berserk_Lv3];
				break;

		}
		
		float fScore = (float)iScore * fRate;
		iScore = (int)fScore;
		
		// The same points feed the berserk gauge, which resets on timeout, and the round score,
		// which only grows.
		m_iBerserkScore += iScore;
		m_iHellGateScore += iScore;
		
		GameManager.instance.BerserkBonusScore = m_iBerserkScore;
		GameManager.instance.CurrentHellGateScore = m_iHellGateScore;
		
		if(m_iCurHellGateBestScore < m_iHellGateScore)
		{
			m_iCurHellGateBestScore = m_iHellGateScore;
		}
		
		// This method runs in every mode; in hell wave the score also raises the boss-rush best
		// that SaveHellWaveData stores.
		if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			if(m_iCurBossRushBestScore < m_iHellGateScore)
			{
				m_iCurBossRushBestScore = m_iHellGateScore;
			}
		}
	}
	
	private void SetScript( bool bOn )
	{
		ZombieManagerScript zombieManagerScript = this.GetComponent( "ZombieManagerScript" ) as ZombieManagerScript;
		zombieManagerScript.enabled = bOn;
	}
	
	public float DifficultyEnergy()
	{
		// E.g. difficulty 2 returns 0.3.
		return MISSION_DIFFICULTY_HP[m_iMissionDifficulty];
	}
	
	// 배경 변경
	private void SetStage( int iHellSet = 0, int iHellStage = 0 )
	{
		// Reads Scripts/StageInfo, takes texture, tint and zombie colour rate from the entry whose
		// id matches, and rebuilds the background from them.
		TextAsset xmlFile = (TextAsset)Resources.Load( "Scripts/StageInfo" );
		string xmlText = xmlFile.text;
		TinyXmlReader reader = new TinyXmlReader( xmlText );
		
		int iSet = GameManager.instance.Set;
		int iStage = GameManager.instance.Stage;
		
		if(STAGE_TUTORIAL)
		{
			// The tutorial stage 0 borrows stage 1's entry.
			iStage = 1;
		}
		
		// Both hell modes use the caller's set and stage instead of GameManager's.
		if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			iSet = iHellSet;
			iStage = iHellStage;
		}
		else if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			iSet = iHellSet;
			iStage = iHellStage;
		}

		// Ids run across sets, e.g. set 3 stage 7 looks up id 67.
		iStage = iStage + (iSet - 1) * 30;
		
		int iTexture = 1;
		
		bool bRead = false;
		
		int iR = 0;
		int iG = 0;
		int iB = 0;
		
		// Defaults hold when no entry matches: texture 1, no tint and a colour rate of 1.
		float fZombieRate = 1.0f;
		
		while( reader.Read() )
		{
			if(reader.tagName == "StageInfo" && reader.isOpeningTag)
			{
				// bRead is cleared for each StageInfo element and stays set for the rest of it
				// once its id matches, so fields read before the id tag in an element are ignored.
				bRead = false;
				while( reader.Read( "StageInfo" ) )
				{
					if(reader.tagName == "id" && reader.isOpeningTag)
					{
						int iID = Convert.ToInt32( reader.content );
						if(iStage == iID)
						{
							bRead = true;
						}
					}
					
					if( bRead )
					{
						if(reader.tagName == "Texture" && reader.isOpeningTag)
						{
							iTexture = Convert.ToInt32( reader.content );
						}
						
						if(reader.tagName == "r" && reader.isOpeningTag)
						{
							iR = Convert.ToInt32( reader.content );
						}
						
						if(reader.tagName == "g" && reader.isOpeningTag)
						{
							iG = Convert.ToInt32( reader.content );
						}
						
						if(reader.tagName == "b" && reader.isOpeningTag)
						{
							iB = Convert.ToInt32( reader.content );
						}
						
						if(reader.tagName == "ZombieRate" && reader.isOpeningTag)
						{
							fZombieRate = (float)Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
						}
					}
				}
			}
		}
		
		// Unity's bool conversion is false for a missing or destroyed object; the old background
		// is removed so calls once per hell wave do not stack backgrounds.
		if((bool)m_objBackGroud)
		{
			Destroy( m_objBackGroud );
		}
		
		string strTextureName = string.Empty;
		// In hell gate the tint and colour rate are not set here and keep their current values.
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			strTextureName = "Game/HellGate";
			m_objBackGroud = (GameObject)Instantiate( Resources.Load( strTextureName ) );
		}
		else
		{			
			if(STAGE_TUTORIAL)
			{
				strTextureName = "Game/BackGround/BackGroundtutorial";
			}
			else
			{
				strTextureName = "Game/BackGround/BackGround" + iTexture.ToString();
			}
			
			m_objBackGroud = (GameObject)Instantiate( Resources.Load( strTextureName ) );
			
			// Raw StageInfo tint, later multiplied by m_fChangeZombieColor and sent to each clone
			// as ChangeStageColor.
			m_cChangeColor = new Color( (float)iR / 255.0f, (float)iG / 255.0f, (float)iB / 255.0f );
			
			// The background tint starts at half white and adds the stage colour, e.g. r = 51
			// gives 0.5 + 0.2 = 0.7.
			Color cChange = (Color.white / 2.0f);
			cChange.r += (float)iR / 255.0f;
			cChange.g += (float)iG / 255.0f;
			cChange.b += (float)iB / 255.0f;
			
			Renderer[] renderBG = m_objBackGroud.GetComponentsInChildren<Renderer>();
			
			foreach(Renderer bg in renderBG)
			{
				// renderer.material gives each renderer its own material instance, so the tint
				// leaves the shared asset unchanged.
				bg.material.SetColor( "_TintColor", cChange );
			}
			
			m_fChangeZombieColor = fZombieRate;
		}
	}

	// Use this for initialization
	private void Start ()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView( "Game Screen" );
		
		GameManager.instance.InitMedal();
		GameManager.instance.LoadObjectiveData();
		
		// Spawning starts from the lists Awake filled, after medals and objective data are loaded.
		StartCoroutine( CreateZombie() );
	}
	
	// 현재 인게임의 웨이브를 설정한다.
	public void SetPause( bool bPause )
	{
		// m_bPause makes OnDisable skip saving and keeps CreateZombie from restoring timeScale;
		// the current wave is also copied to GameManager.
		m_bPause = bPause;
		GameManager.instance.CurrentHellWave = m_iCntHellWave;
	}
	
	private void OnDisable()
	{
		// A disable while paused or in the tutorial saves nothing.
		if(m_bPause)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
		
		// MissionPlay
		// 변경된 토탈킬수의 수치 만큼 할당, Set도.
		if(GameMode == GAMEMODE.GAME_MISSION)
		{
			// This round's kills are the running total minus the stored total, e.g. 1250 against
			// 1200 gives 50 for the set and for today's count.
			int iKillCount = m_iAccumulationKill - GameManager.instance.TotalKill;
			
			GameManager.instance.TotalKill = m_iAccumulationKill;
			GameManager.instance.TotalHeadShot = m_iAccumulationHeadShot;
			GameManager.instance.SetSetTotalKill( GameManager.instance.Set, iKillCount );
			GameManager.instance.HeadShotCombo = m_iHeadShotCombo;
			
			SetDaily( iKillCount );
		}
		// HellWave
		else if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			GameManager.instance.CurrentHellWave = m_iCntHellWave;
			GameManager.instance.CurrentHellWaveMaxKill = m_iCurCountHellWaveKill;		// 이건 이번판 무조건 들어감
			GameManager.instance.CurrentHellKill = m_iCurCountHellWaveKill - m_iPreCountHellWaveKill;
			GameManager.instance.HellWaveMaxKill = m_iAccumulationHellWaveKill;			// 딱 최대기록만 들어감, Total은 따로
			
			// SaveHellWaveData may already have stored the total at a wave end, so this difference
			// counts only kills since that save.
			int iKillCount = m_iAccumulationKill - GameManager.instance.TotalKill;
			GameManager.instance.TotalKill = m_iAccumulationKill;
			GameManager.instance.TotalHeadShot = m_iAccumulationHeadShot;
			GameManager.instance.HellTotalKill += iKillCount;
			
			GameManager.instance.HeadShotCombo = m_iHeadShotCombo;
			
			SetDaily( iKillCount, true );
			
		}
		// HellGate
		else if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			// HellGateBestScore receives this round's score; the result screen values come from
			// SaveHellGateData.
			GameManager.instance.HellGateBestScore = m_iHellGateScore;
			SaveHellGateData();
			
			SetDaily( m_iCurCountHellGateKill );
		}

		// Marks this scene as the previous one and restores normal time for the next scene.
		GameSetting.instance.S_PRESCENE = "Game1";
		Time.timeScale = 1;
	}

	private void SetDaily( int iKillCount, bool HellwaveState = false )
	{
		// After GameManager's day check, kills are added to today's total; calls with
		// HellwaveState true leave BeforTodayTotalKill unchanged, and hell wave makes such calls
		// at every save.
		GameManager.instance.DailyQuestDayCheck();
		if(!HellwaveState)
		{
			GameManager.instance.BeforTodayTotalKill = GameManager.instance.TodayTotalKill;
		}
		
		GameManager.instance.TodayTotalKill += iKillCount;
	}
	
	private void SetObjective()
	{
		// Awake calls this last, so m_arrObjective is filled before any kill reaches the Objective
		// methods.
		m_arrObjective = GameManager.instance.GetArrayObjective( GameManager.instance.Set - 1, -1 );
	}
	
	public void SetBlitItem( bool bOn )
	{
		// While on, mission and hell-wave kills also count toward m_iCountBlitKill.
		m_bBlitTime = bOn;
	}
	
	// 스테이지 뷰 , HeadShot false, Alert false
	private void StageView()
	{
		// Clears alert and head-shot texts, moves the mission texts into view and sets m_bStage so
		// ViewStage fades the intro out.
		m_bAlert = false;
		m_objTxtAlert.renderer.enabled = false;
		m_objTxtAlert.animation.Stop();
		
		m_bHeadShot = false;
		m_objTxtHeadShot.renderer.enabled = false;
		
		m_objTxtMission.transform.localPosition = new Vector3( 0, 14, 89 );
		m_objTxtMissionReady.transform.localPosition = new Vector3( 0, -19, 89 );
				
		ExText txtMission = m_objTxtMission.GetComponent<ExText>();
		string[] strMissionName = new string[3] { "ingame_bossmission1", "ingame_bossmission2", "ingame_finalbossmission" };
		
		//미션플레이
		if(GameMode == GAMEMODE.GAME_MISSION)
		{
			if(STAGE_TUTORIAL)
			{
				txtMission.SetText( Language.Get( "mission_tutorial" ) );
			}
			else if(GameManager.instance.ZooZooBubbleEventState)
			{
				txtMission.SetText( "Special Stage" );
			}
			else if(0 == GameManager.instance.Stage % 10)
			{		
				// Stages 10, 20 and 30 map to indexes 0, 1 and 2; stage 0 also passes the modulo
				// test but the tutorial branch catches it first.
				int iIdx = GameManager.instance.Stage / 10 - 1;
				txtMission.SetText( Language.Get( strMissionName[iIdx] ) );
			}
			else
			{
				// Ordinary stages show as set-stage, e.g. 2-7.
				txtMission.SetText( GameManager.instance.Set.ToString()  + "-" + GameManager.instance.Stage.ToString() );
			}
		}
		else if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			txtMission.SetText( Language.Get( "ingame_pausehell" ) + " " + m_iCntHellWave.ToString() );
		}
		else if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			m_objTxtMissionReady.active = false;
			
			txtMission.SetText( "" );
		}
		
		m_bStage = true;
	}
	
	private void InitData()
	{
		m_fZombieTime = 0;
		m_iCountOrganic = 0;	
	}
	
	private void AchieveMentTotalKill()
	{
		// Each AchieveMent method skips hell gate and the tutorial, passes the new total to
		// GameManager, and shows a notice when it returns a qualifying index.
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
	
		int iIdx = GameManager.instance.ReportTotalKill( m_iAccumulationKill );
		// Here any nonzero index triggers the notice; the combo and hell-wave versions require a
		// positive one.
		if(0 != iIdx)
		{
			m_objObjective.NotificationAchievement( iIdx.ToString() + " " + Language.Get( "achieve_totalkill" ) );
		}
	}
	
	private void AchieveMentHeadShot()
	{
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}

		int iIdx = GameManager.instance.ReportTotalHeadShot( m_iAccumulationHeadShot );
		if(0 != iIdx)
		{
			m_objObjective.NotificationAchievement( iIdx.ToString() + " " + Language.Get( "achieve_headshotkill" ) );
		}
	}
	
	private void AchieveMentHeadShotCombo()
	{
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
		
		int iIdx = GameManager.instance.ReportTotalHeadShotCombo( m_iHeadShotCombo );
		if(0 < iIdx)
		{
			m_objObjective.NotificationAchievement( iIdx.ToString() + " " + Language.Get( "achieve_headshotcombo" ) );
		}
	}
	
	private void AchieveMentHellWave()
	{
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
	
		int iIdx = GameManager.instance.ReportHellWaveKill( m_iAccumulationHellWaveKill );
		if(0 < iIdx)
		{
			m_objObjective.NotificationAchievement( iIdx.ToString() + " " + Language.Get( "achieve_hellkill" ) );
		}
	}
	
	private void ObjectiveHeadShotCombo()
	{
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
		
		// Each unfinished head-shot-combo objective whose iValue1 the current combo reaches is
		// marked and announced; objectives already marked Success are skipped.
		for(int i = 0; i < m_arrObjective.Count; i++)
		{
			ObjectiveData tempObj = (ObjectiveData)m_arrObjective[i];
			if((int)OBJECTIVE.OBJECTIVE_HEADSHOTCOMBO == tempObj.iKind)
			{
				if(tempObj.Success)
				{
					continue;
				}
				
				int iCombo = m_iHeadShotCombo;
				if( iCombo >= tempObj.iValue1 )
				{
					tempObj.Success = true;
					m_objObjective.NotificationObjective( Language.Get( tempObj.AddressStr ) );
				}
			}
		}
	}
	
	/// <summary>
	/// Objectives the hell wave kill.
	/// </summary>
	private void ObjectiveHellWaveKill()
	{
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
		
		for(int i = 0; i < m_arrObjective.Count; i++)
		{
			ObjectiveData tempObj = (ObjectiveData)m_arrObjective[i];
			// 헬웨이브 킬 종류의 오브젝티브
			if((int)OBJECTIVE.OBJECTIVE_HELLWAVEKILL == tempObj.iKind)
			{
				if(tempObj.Success)
				{
					continue;
				}
				
				// The best hell-wave kill count, not the current run, is compared with iValue1.
				int iKill = m_iAccumulationHellWaveKill;
				if( iKill >= tempObj.iValue1 )
				{
					tempObj.Success = true;
					m_objObjective.NotificationObjective( Language.Get( tempObj.AddressStr ) );
				}
			}
		}
	}
	
	
	/// <summary>
	/// Objectives the kill.
	/// </summary>
	private void ObjectiveKill()
	{
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			return;
		}
		
		if(STAGE_TUTORIAL)
		{
			return;
		}
		
		for(int i = 0; i < m_arrObjective.Count; i++)
		{
			ObjectiveData tempObj = (ObjectiveData)m_arrObjective[i];
			///! @오브젝티브창     킬 종류의 오브젝티브
			if((int)OBJECTIVE.OBJECTIVE_KILL == tempObj.iKind)
			{
				if(tempObj.Success)
				{
					continue;
				}
				
				int iKill = 0;
				
				// An iValue2 of 0 counts only kills made during blit time; any other value counts
				// the accumulated total.
				if(0 == tempObj.iValue2)
				{
					iKill = m_iCountBlitKill;
				}
				else
				{
					iKill = m_iAccumulationKill;
				}
				
				if(tempObj.iValue1 <= iKill)
				{
					tempObj.Success = true;
					m_objObjective.NotificationObjective( Language.Get( tempObj.AddressStr ) );
				}
			}
		}
	}
	
	// 좀비를 보여준다.
	public void ZombieView( bool bView )
	{
		GameObject[] arrZombiePool;
		// With bView true zombies get View(true), background sprites are hidden and weapons stop
		// rendering; false shows sprites and weapons again.
		arrZombiePool = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject obj in arrZombiePool )
		{
			obj.SendMessage( "View", bView );
		}
		
		Sprite[] arrBackSprite = m_objBackGroud.GetComponentsInChildren<Sprite>();
		foreach(Sprite image in arrBackSprite)
		{
			image.Hide( bView );
			image.enabled = !bView;
		}
		
		
		// 무기
		GameObject[] arrWeaponPool  = GameObject.FindGameObjectsWithTag("Weapon");
		foreach(GameObject objWeapon in arrWeaponPool)
		{
			objWeapon.renderer.enabled = !bView;
			
		}
		
	}
	
	/// <summary>
	/// Increses the head shot.
	/// </summary>
	private void IncreseHeadShot( bool bComboShot )
	{
		// Combo, lifetime head shots and best combo update even in the tutorial, which returns
		// before the text, the round count and the combo achievement and objective checks.
		m_iHeadShotCombo++;
		
		m_iAccumulationHeadShot++;
		
		if(m_iMaxHeadShotCombo < m_iHeadShotCombo)
		{
			m_iMaxHeadShotCombo = m_iHeadShotCombo;
		}

		// Combo shots do not replay the head-shot sound.
		if(!bComboShot)
		{
			audio.clip = m_sndHeadShot;
			audio.Play();				
		}

		
		if(STAGE_TUTORIAL)
		{
			return;
		}
		
		m_bHeadShot = true;
		
		// ViewHeadShot hides the text m_fTimeHeadShotView seconds after this time stamp.
		m_fTimeHeadShot = m_fZombieTime;
		
		// 기록을 위한 해드샷
		m_iCurCountHeadShot++;
		
		if(bComboShot)
		{
			m_txtHeadShot.SetText( Language.Get( "ingame_combo2" ) + m_iHeadShotCombo.ToString() );
		}
		else
		{
			m_txtHeadShot.SetText( Language.Get( "ingame_combo" ) + m_iHeadShotCombo.ToString() );
		}
		
		AchieveMentHeadShotCombo();
		
		ObjectiveHeadShotCombo();
		
		m_objTxtHeadShot.renderer.enabled = m_bHeadShot;

	}
	
	/// <summary>
	/// Respawns the zombie and update.
	/// </summary>
	/// <param name='ICount'>
	/// I count.
	/// </param>
	private void RespawnZombie( int ICount )
	{
		m_iOraganicZombieCount	+= ICount;
		m_iInGameZombieCount 	+= ICount;
	}
	
	/// <summary>
	/// Checks the remain zombie count.
	/// </summary>
	/// <returns>
	/// The remain zombie count.
	/// </returns>
	private IEnumerator CheckRemainZombieCount()
	{		
		// Hell-gate watchdog started by CreateZombie(true): every 3 seconds it recounts the group
		// from the clone list and, if a nonzero count drops to zero, releases the next group; if
		// no clone remains, it zeroes the live count and calls EndProcess.
		while(true)
		{
			yield return new WaitForSeconds( MAX_HELLGATEZOMBIETIME );
			
			//m_iOraganicZombieCount이 0이면 ZombieList호출
			if( 0 != m_iOraganicZombieCount )
			{
				// The recount from the clone list replaces the value kept by ZombieDead.
				m_iOraganicZombieCount = CheckOrganicZombieCount();
				
				if(0 == m_iOraganicZombieCount)
				{
					Debug.Log("ZombieList Called");
					ZombieList();
				}
			}
			
			//인게임에 떠 있는 전체 좀비수가 0이면 EndProcess호출.
			int cnt = 0;
			
			for(int i = 0; i < m_OnZombieList.Count; i++)
			{
				// Unity's overloaded comparison treats destroyed clones as null, so destroyed
				// zombies drop out of this count.
				if( m_OnZombieList[i] != null )
				{
					cnt++;
				}
			}
			
			if( 0 == cnt)
			{
				m_iInGameZombieCount = 0;
				Debug.Log( "EndProcess Called" );
				EndProcess();
			}
		}
	}
	
	/// <summary>
	/// Checks the organic zombie count.
	/// </summary>
	private int CheckOrganicZombieCount()
	{
		// Counts clones whose Animation is enabled and whose m_bDie is false, skipping null
		// entries.
		int iCountOrganicZombieCount = 0;
		for(int i = 0; i < m_OnZombieList.Count; i++)
		{		
			ZombieScript zombieScript = m_OnZombieList[i];
			if(null == zombieScript)
			{
				continue;
			}
			
			// 애니메이션이 Enabled된 상태이고 죽지 않은 좀비
			if(zombieScript.animation.enabled && !zombieScript.m_bDie)
			{
				iCountOrganicZombieCount++;
			}
		}
		
		return iCountOrganicZombieCount;
	}
	
	/// <summary>
	/// Zombie dead.
	/// </summary>
	/// <param name='bHeadShot'>
	/// If set to <c>true</c> b head shot.
	/// </param>
	/// <param name='bComboShot'>
	/// If set to <c>true</c> b combo shot.
	/// </param>
	public void ZombieDead(  bool bHeadShot, bool bComboShot = false )
	{
		// After a mission failure kills change no counters and trigger no end.
		if(m_bMissionFail)
		{
			return;
		}
		
		// Both counts drop by one per kill; the group count is tested after the mode counters and
		// head-shot handling below.
		m_iInGameZombieCount--;				// 인게임에 떠 있는 좀비수 -1
		m_iOraganicZombieCount--;			// 조직에 따른 좀비 -1
		
		if(GameMode == GAMEMODE.GAME_MISSION)
		{
			m_iCurCountMissionKill++;		// 현재 미션 킬수
			if(m_bBlitTime)
			{
				m_iCountBlitKill++;
			}
		}
		else if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			m_iCurCountHellWaveKill++;	// 현재 헬웨이브 킬수
			if(m_bBlitTime)
			{
				m_iCountBlitKill++;
			}
		}
		else if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			m_iCurCountHellGateKill++;	// 현재 헬게이트 킬수
			
			// SetBerserk runs before SetHellGateScore adds this kill's points, so the level and
			// gauge reflect the score up to the previous kill.
			SetBerserk();
			AddBerserkZombie( bHeadShot );
		}
		
		if(bHeadShot)
		{
			// 템 먹고 폭탄터지면 Snd재생 안되는거 막음. 아이템 먹은 상태에서 좀비 죽었는데 템 폭발로
			// 좀비 죽어서 snd재생하면 지들끼리 난리남.
			IncreseHeadShot( bComboShot );
			
			// A head shot raises the combo first, so the achievement sees the updated totals.
			AchieveMentHeadShot();
        }
		// 좀비 죽임
		else
		{
			// Any body kill breaks the head-shot combo.
			m_iHeadShotCombo = 0;
		}
		
		// 조직이 0이면 새로운 Organic 리스트 불러옴		
		if(0 == m_iOraganicZombieCount)
		{
			// When this kill empties the current group, the next group is released.
			ZombieList();
		}
		
		// Score is updated in every mode, and the berserk score is sent with IncreseZombieKill to
		// the GameManager object.
		SetHellGateScore( bHeadShot );
		m_objGameManager.SendMessage( "IncreseZombieKill",  m_iBerserkScore );
		
		if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			// The best hell-wave kill count rises as soon as the current run passes it.
			if(m_iAccumulationHellWaveKill < m_iCurCountHellWaveKill)
			{
				m_iAccumulationHellWaveKill = m_iCurCountHellWaveKill;
				AchieveMentHellWave();
			}
			
			ObjectiveHellWaveKill();
		}
		
		m_iAccumulationKill++;
		AchieveMentTotalKill();
		ObjectiveKill();
		
		ChangeTotalKill();
		
		// Runs after every kill but acts only once the live count reaches zero.
		EndProcess();
	}

	
	private void ChangeTotalKill()
	{
		if(GameMode == GAMEMODE.GAME_MISSION)
		{
			m_txtCurrentKill.text = m_iCurCountMissionKill.ToString();
			m_txtTotalKill.text = m_iAccumulationKill.ToString();
		}
		else if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			m_txtCurrentKill.text = m_iCurCountHellWaveKill.ToString();
			m_txtTotalKill.text = m_iAccumulationHellWaveKill.ToString();
		}
		else if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			// In hell gate only the current label changes and shows the score, since Awake
			// deactivates the total-kill label.
			m_txtCurrentKill.text = m_iHellGateScore.ToString();
		}
	}
	
	// 미션 실패
	private void MissionFailed()
	{
		// The flag makes ZombieDead and MissionEndGame ignore later calls; hell wave also saves
		// its progress at once.
		m_bMissionFail = true;
		if(GameMode == GAMEMODE.GAME_HELLWAVE)
		{
			SaveHellWaveData();
		}
	}
	
	/// <summary>
	/// Ends the process.
	/// </summary>
	private void EndProcess()
	{
		// When no zombies remain, hell wave either ends after wave 10 and loads the result scene
		// or clears items, advances, saves, reloads and respawns; hell gate advances and applies
		// the prepared stage if it is ready; missions end the game.
		if(0 == m_iInGameZombieCount)
		{
			if(GameMode == GAMEMODE.GAME_HELLWAVE)
			{
				// 10 라운드가 끝나면
				if(MAX_BOSSRUSH_WAVE == m_iCntHellWave)
				{
					SaveHellWaveData();
					
					GameManager.instance.MissionPlayCount++;
					GameManager.instance.BossRushBadgeCount++;

					Application.LoadLevel( "ResultBossRush" );
				}
				else
				{
					GameObject objBoss = GameObject.Find( "BossGuage" ).gameObject;
					Vector3 vScale = new Vector3(1.0f, 1.0f, 1.0f);
					objBoss.transform.localScale = vScale;
					ClearHellItem();
					
					
					// The counter must rise before SaveHellWaveData and LoadHellScript, which both
					// read it.
					m_iCntHellWave++;
							
					// 현재 세이브 정보와 새로운 Load정보를 구분해서 저장한다.
					SaveHellWaveData();						// 헬웨이브에대해서만 세이브정보를 저장한다.

					m_objGameManager.SendMessage( "HellRefresh" );

					LoadHellScript();
					// InitData resets the clock and group counter, and StageView restarts the
					// intro for the new wave.
					InitData();	
					StageView();
					
					StartCoroutine( CreateZombie() );
				}
			}
			// 헬게이트
			 else if(GameMode == GAMEMODE.GAME_HELLGATE)
			{
				ClearHellItem();
				
				m_iCntHellWave++;
				
				Debug.Log("wAVE" + m_iCntHellWave.ToString());
				
				// If ReadNextXml has not finished, it applies the stage itself when done, provided
				// the live count is still zero.
				if(m_bCompleteNextStage)
				{
					SetHellGateNextStage();
				}
			}
			// 보스 처치
			else
			{
				MissionEndGame();
			}
		}
	}
	
	private void SetHellGateNextStage()
	{
		// The flag is cleared first so EndProcess and ReadNextXml cannot both apply the same
		// stage.
		m_bCompleteNextStage = false;
		
		m_arrZombieList.Clear();
		
		m_arrZombieUpdate.Clear();
		
		// A shallow copy sharing the inner group lists; LoadHellGateNextScript adds new inner
		// lists instead of clearing these, so preparing the following stage leaves this copy
		// intact.
		m_arrZombieList = new ArrayList( m_arrHellGateNextZombieList );
			
		// The live count starts at the prepared record count; CreateZombie then overwrites it as
		// clones are spawned.
		m_iInGameZombieCount = m_iCopyZombieCount;
		InitData();	
		StartCoroutine( CreateZombie( true ) );
		
		// Preparation of the stage after this one begins at once, using the already incremented
		// wave number.
		StartCoroutine( LoadHellGateNextScript() );
		
		//스테이지 변경 뷰
		Instantiate( arrRefItem[1] );
	}
	
	
	private void SaveHellGateData()
	{
		// Fills the static ResultGameData for the result screen.
		ResultGameData.iCountZombieKill = m_iCurCountHellGateKill;
		ResultGameData.iCountZombieHeadShot = m_iCurCountHeadShot;
		ResultGameData.iCountHeadShotCombo = m_iMaxHeadShotCombo;
	}
	
	/// <summary>
	/// Saves the hell wave data.
	/// </summary>		
	private void SaveHellWaveData()
	{
		// Called at each wave end, at the final wave and on failure; the kill difference makes
		// each call add only kills since the previous save.
		GameManager.instance.HellWaveMaxKill = m_iAccumulationHellWaveKill;
		
		int iKillCount = m_iAccumulationKill - GameManager.instance.TotalKill;
		
		GameManager.instance.TotalKill = m_iAccumulationKill;
		GameManager.instance.HeadShotCombo = m_iMaxHeadShotCombo;
		
		GameManager.instance.HellTotalKill += iKillCount;
		
		GameManager.instance.TotalHeadShot = m_iAccumulationHeadShot;
		
		GameManager.instance.BossRushBestScore = m_iCurBossRushBestScore;
		
		
		// 현재로는 총단위기때문에 최고기록을 저장해준다.
		m_gGun.HellWave = m_iCntHellWave;
		m_gGun.HellWaveKill = m_iCurCountHellWaveKill;
		
		SetDaily( iKillCount, true );
	}
	
	/// <summary>
	/// Clears the hell item.
	/// </summary>
	private void ClearHellItem()
	{
		// 웨폰 아이템 클리어
		GameObject[] weapon = GameObject.FindGameObjectsWithTag( "Weapon" );
		// Destroys every object tagged Weapon, ItemShell or ItemHp between waves.
		int weaponSize = weapon.Length;
		
		if(0 < weaponSize)
		{
			for(int i = 0; i < weaponSize; i++)
			{
				Destroy( weapon[i] );
			}
		} 
		
		// ShellItem 클리어
		GameObject[] shell = GameObject.FindGameObjectsWithTag( "ItemShell" );
		int shellSize = shell.Length;
		
		if(0 < shellSize)
		{
			for(int i = 0; i < shellSize; i++)
			{
				Destroy( shell[i] );
			}
		}
		
		// HpItem 클리어
		GameObject[] hp = GameObject.FindGameObjectsWithTag( "ItemHp" );
		int hpSize = hp.Length;
		
		if(0 < hpSize)
		{
			for(int i = 0; i < hpSize; i++)
			{
				Destroy( hp[i] );
			}
		}		
	}
	
	/// <summary>
	/// Missions the end game.
	/// </summary>
	private void MissionEndGame()
	{
		if(m_bMissionFail)
		{
			return;
		}
		
		// Stage 30 also shows a boss-clear notice for the set.
		if(30 == GameManager.instance.Stage)
		{
			m_objObjective.NotificationAchievement( GameManager.instance.Set.ToString() + "Boss Clear" );
		}
		
		SaveMissionGameData();
	
		// Results are stored before EndGame is sent, so the receiver sees this round's counts.
		m_objGameManager.SendMessage( "EndGame", m_objGameManager );
		
		// 보스 스테이지면 보스 클리어 사운드(튜토리얼 제외), 그 외에는 클리어 사운드
		if(0 == GameManager.instance.Stage % 10)
		{
			// Stage 0 passes the modulo test, so the tutorial needs this branch to get the normal
			// clear sound.
			if(STAGE_TUTORIAL)
			{
				audio.clip = m_sndClear;
			}
			else
			{
				audio.clip = m_sndBossClear;
			}
		}
		else
		{
			audio.clip = m_sndClear;
		}
		
		audio.Play();
	}
	
	private void SaveMissionGameData()
	{
		// stage 내의 데이터.
		ResultGameData.iCountZombieKill = m_iCurCountMissionKill;
		ResultGameData.iCountZombieHeadShot = m_iCurCountHeadShot;
		ResultGameData.iCountHeadShotCombo = m_iMaxHeadShotCombo;
		
		GameManager.instance.m_iContinueHeadShotCombo = m_iHeadShotCombo;
	}
	
	/// <summary>
	/// Alls the kill.
	/// </summary>
	private void AllKill()
	{
		// Calls HeadShot(10000) on each child that OnHide reports as shown; every child must carry
		// a ZombieScript.
		for(int i = 0; i < this.transform.GetChildCount(); i++)
		{
			GameObject obj = this.transform.GetChild(i).gameObject;
			ZombieScript zombieScript = obj.GetComponent("ZombieScript") as ZombieScript;
			
			if(!zombieScript.OnHide())
			{
				zombieScript.HeadShot( 10000 );
			}
		}
	}
	
	/// <summary>
	/// Bomb의 전체좀비객체에 대한 정의
	/// 폭탄의 이펙트와 폭탄의 사용유무,
	/// 남는무기제거
	/// 폭탄의 데미지처리
	/// </summary>
	public void Bomb()
	{
		// 이펙트
		GameObject objEff = (GameObject)Instantiate(m_objEffBomb);
		Destroy( objEff, 0.5f );
		
		for(int i = 0; i < this.transform.GetChildCount(); i++)
		{
			GameObject obj = this.transform.GetChild(i).gameObject;
			ZombieScript zombieScript = obj.GetComponent("ZombieScript") as ZombieScript;
			
			// 죽지 않은 좀비만 확인을 한다.
			float fRate = 1.0f;
			if(!zombieScript.OnHide())
			{
				bool bRate = false;
				if(zombieScript.m_iGroup == ZOMBIEGROUP.ZOMBIE_BOSS)
				{
					bRate = true;
				}
				
				if(bRate)
				{
					if(ZOMBIE_MIDDLE_Z < zombieScript.transform.position.z)
					{
						fRate = 0.5f;
					}
					
					zombieScript.HeadShot( ZOMBIE_BOMB_DAMAGE * fRate );
				}		
				// 좀비들...
				else
				{
					if(ZOMBIE_MIDDLE_Z < zombieScript.transform.position.z)
					{
						fRate = zombieScript.MAX_ENERGY * 0.5f;
					}
					else
					{
						fRate = zombieScript.MAX_ENERGY;
					}
					
					zombieScript.HeadShot( fRate );
				}
			}
		}
		
		// 무기
		GameObject[] ItemPool = GameObject.FindGameObjectsWithTag( "Weapon" );
		
		if(0 < ItemPool.Length)
		{

			for(int i = 0; i < ItemPool.Length; i++)
			{
				// Weapons receive a Destroy message instead of being destroyed directly.
				ItemPool[i].SendMessage( "Destroy" );
			}
		}
	}
	
	/// <summary>
	/// Berserks the bomb.
	/// </summary>
	protected void BerserkBomb()
	{
		// Sends BombShake to the GameManager object, then deals ZOMBIE_BOMB_DAMAGE as a head shot
		// to each shown child closer than z 6.
		m_objGameManager.SendMessage( "BombShake" );
		
		Vector3 objPos = this.transform.position;
		for(int i = 0; i < this.transform.GetChildCount(); i++)
		{
			GameObject obj = this.transform.GetChild(i).gameObject;
			ZombieScript zombieScript = obj.GetComponent("ZombieScript") as ZombieScript;
			
			// 가까이 있는 죽지 않은 좀비만 확인을 한다.
			if(BERSERK_BOMB_ARRANGE > zombieScript.transform.position.z && !zombieScript.OnHide())
			{
				zombieScript.HeadShot( ZOMBIE_BOMB_DAMAGE );
			}
		}
	}

	public void ZombieBomb( Vector3 vPos, bool bHeadShot )
	{
		// The effect appears 0.5 higher at double size; each shown child then takes 50, as a head
		// shot when bHeadShot is set, whatever its distance.
		m_objGameManager.SendMessage( "ZombieBombShake" );
		vPos.y += 0.5f;
		// 이펙트
		GameObject objEff = (GameObject)Instantiate( m_objEffBomb, vPos, m_objEffBomb.transform.localRotation);
		Vector3 vScale = objEff.transform.localScale * 2.0f;
		objEff.transform.localScale = vScale;
		Destroy( objEff, 0.5f );
		
		for(int i = 0; i < this.transform.GetChildCount(); i++)
		{
			GameObject obj = this.transform.GetChild(i).gameObject;
			ZombieScript zombieScript = obj.GetComponent("ZombieScript") as ZombieScript;
			
			// 죽지 않은 좀비만 확인을 한다.
			if(!zombieScript.OnHide())
			{
				if(bHeadShot)
				{
					zombieScript.HeadShot( 50 );
				}
				else
				{
					zombieScript.Damage( 50 );
				}
			}
		}
	}
	
	// 스테이지 뷰를 보여준 뒤 미션 텍스트를 치운다.
	private void ViewStage()
	{
		if(m_bStage)
		{
			m_objUiBackGround.renderer.enabled = true;
			
			Color cColor = m_objUiBackGround.renderer.material.color;
			// Overlay alpha falls linearly over m_fTimeMissionView, e.g. 1.5 s into a 3 s intro
			// gives 0.5.
			cColor.a = 1.0f - (m_fZombieTime / m_fTimeMissionView);
			m_objUiBackGround.renderer.material.color = cColor;
			
			if(m_fTimeMissionView < m_fZombieTime)
			{
				// Ending the intro moves the texts away, resets the clock and releases the first
				// group through ViewOrganic.
				m_bStage = false;

				m_objTxtMission.transform.position = new Vector3( 240, 245, -0.01f );
				m_objTxtMissionReady.transform.localPosition = new Vector3( 0, 200, 89 );
				
				m_fZombieTime = 0;
				
				m_objUiBackGround.renderer.enabled = false;
				
				ViewOrganic();
				
				if(STAGE_TUTORIAL)
				{
					m_sTutorial.SetState( TUTORIAL.TUTORIAL_START );
				}
				
				if(STAGE_OPTION_NOTI)
				{
					GameObject.Find( "ControlSensitivity" ).SendMessage( "OnStart" );
				}
				
				// 헬모드면 아이템 2개 나옴
				if(GameMode == GAMEMODE.GAME_HELLWAVE)
				{
					// Each hell wave starts with both reference items placed.
					Instantiate( arrRefItem[0] );
					Instantiate( arrRefItem[1] );
				}
			}
		}
	}
	
	/// <summary>
	/// Views the head shot.
	/// </summary>
	private void ViewHeadShot()
	{
		if(m_bHeadShot && (m_fTimeHeadShot + m_fTimeHeadShotView) < m_fZombieTime )
		{
			m_bHeadShot = false;
			m_objTxtHeadShot.renderer.enabled = m_bHeadShot;
		}
	}
	
	/// <summary>
	/// Alerts the view.
	/// </summary>
	private void ViewAlert()
	{
		// ZombieList resets the clock to 0 when it shows the alert, so the alert hides after 3
		// seconds of round time.
		if(m_bAlert && (m_fTimeAlertView) < m_fZombieTime)
		{
			m_objTxtAlert.renderer.enabled = false;
			m_objTxtAlert.animation.Stop();
			m_bAlert = false;
		}
	}
	
	public float GetZombieTiem()
	{
		return m_fZombieTime;
	}
	
	void Update ()
	{
		// In hell gate the round clock runs faster by HELLGATE_ADDSPEED, e.g. a 0.02 step at level
		// Two adds 0.028, while the berserk timers use the unscaled step.
		float fTime = GameManager.instance.GetGameTime( false );
		
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			float fHellGateTime = fTime * GameSetting.instance.HELLGATE_ADDSPEED;
			m_fZombieTime += fHellGateTime;
		}
		else
		{
			m_fZombieTime += fTime;
		}
		
		ViewStage();
		ViewHeadShot();
		ViewAlert();
		
		if(GameMode == GAMEMODE.GAME_HELLGATE)
		{
			UpdateBerserkTime( fTime );
			UpdateBerserkZombieTime( fTime );
		}
	}
	
	private void UpdateBerserkTime( float fTime )
	{
		if(m_bBerserk)
		{
			m_fBerserkTime += fTime;
			
			// The icon gauge shrinks from MAX_GAUGESIZE to 0 over the berserk duration, e.g. 2 s
			// into 8 s gives (1 - 0.25) * 182 = 136.5.
			float fGaugeSize = ( 1.0f  - m_fBerserkTime / m_fMaxBerserkTime ) * MAX_GAUGESIZE;
			
			m_sprBerserkiConGauge.height = fGaugeSize;
			
			Vector2 vPixel = m_sprBerserkiConGauge.pixelDimensions;
			vPixel.y = fGaugeSize;
			m_sprBerserkiConGauge.pixelDimensions = vPixel;
			
			m_sprBerserkiConGauge.SetLeftPixel();
			
			// On timeout the score is zeroed, so SetBerserk returns to BerserkNon and resets the
			// input factor.
			if(m_fMaxBerserkTime < m_fBerserkTime)
			{
				m_iBerserkScore = 0;
				m_fBerserkTime = 0.0f;
				m_bBerserk = false;
				SetBerserk();
			}
		}
	}
	
	private void UpdateBerserkZombieTime( float fTime )
	{
		if(m_bBerserkZombie)
		{
			m_fBerserkZombieTime += fTime;
			// The top zombie-speed level lasts 3 seconds, then the count is zeroed and
			// SetBerserkZombie restores normal speed.
			if(m_fBerserkZombieTime > 3.0f)
			{
				m_fBerserkZombieTime = 0.0f;
				m_bBerserkZombie = false;
				m_iBerserkCount = 0;
				SetBerserkZombie();
			}
		}
	}

	// MAX_ORGANIZATION개의 ArrayList를 생성한다.
	private void InitZombieList()
	{
		// Rebuilds the outer list with MAX_ORGANIZATION empty group lists that ReadXml files
		// records into.
		m_arrZombieList.Clear();
		
		for(int i = 0; i < MAX_ORGANIZATION; i++)
		{
			ArrayList arrTemp = new ArrayList();
			m_arrZombieList.Add( arrTemp );
		}
	}
	
	
	// 현재 헬웨이브에 맞는 스크립트를 불러온다.
	private void LoadHellScript()
	{
		// Wave numbers start at 1, so wave 1 reads row 0; the table has 10 rows, one per wave up
		// to MAX_BOSSRUSH_WAVE.
		int iCntHellWave = m_iCntHellWave-1;
		
		m_iHellWaveSet	= HellWaveSetInfo[iCntHellWave, 0];
		
		GunData gunData = GameManager.instance.GetGunData( "" );
		int iStage = HellWaveSetInfo[iCntHellWave, gunData.iCategory];
				
		
		string strFileName = "Scripts/Game/BossRush/Stage" + iStage.ToString();
		
		InitZombieList();
		ReadXml( strFileName );
		
		int iCntArr = 0;
		for(int i = 0; i < m_arrZombieList.Count; i++)
		{
			ArrayList arrTemp = (ArrayList)m_arrZombieList[i];
			if(0 < arrTemp.Count)
			{
				iCntArr++;
			}
		}
		
		for(int i = 0; i < m_arrZombieList.Count; i++)
		{
			ArrayList arrTemp = ( ArrayList )m_arrZombieList[i];
			if(0 == arrTemp.Count)
			{
				// After removing an empty group, i steps back so the list that shifts into slot i
				// is checked too.
				m_arrZombieList.Remove( arrTemp );
				i--;
			}
		}
		
		// Integer Random.Range excludes its maximum, so the background comes from set 1 to 5 and
		// stage 1 to 30.
		int iRandSet = UnityEngine.Random.Range( 1, 6 );
		int iRandStage = UnityEngine.Random.Range( 1, 31 );
		SetStage( iRandSet, iRandStage );
	}
	
	// CreateZombie에서 실제 게임 오브젝트로 변환됨...
	private void LoadHellGateScript()
	{
		// Row is the current wave minus one, wrapped at 20, and the column is 1 to 5 at random;
		// e.g. wave 2 with a roll of 3 loads Set1/Stage27.
		int iStage = m_iCntHellWave - 1;
		if(MAX_HELL_COUNT <= iStage)
		{
			iStage %= MAX_HELL_COUNT;
		}
		
		m_iHellWaveSet	= HellGateSetInfo[iStage, 0];
		
		// 정해진 셋트 일부를 돈다.
		int iRand = UnityEngine.Random.Range( 1, 6 );
		
		int iStage1 = HellGateSetInfo[iStage, iRand];
		
		// 셋트는 스테이지 0번 인덱스에 저장되어 있음
		string strFileName = "Scripts/Game/Set" + m_iHellWaveSet.ToString() + "/Stage" + iStage1.ToString() ;
		
		InitZombieList();
		ReadXml( strFileName );
		
		// 빈 데이터 삭제
		for(int i = 0; i < m_arrZombieList.Count; i++)
		{
			ArrayList arrTemp = ( ArrayList )m_arrZombieList[i];
			if(0 == arrTemp.Count)
			{
				// Empty groups are removed, stepping i back so the next list is not skipped.
				m_arrZombieList.Remove( arrTemp );
				i--;
			}
		}
		
		// 다음에 불러올 시나리오
		StartCoroutine( LoadHellGateNextScript() );
	}
	
	public IEnumerator LoadHellGateNextScript()
	{
		// Reads row m_iCntHellWave, one ahead of the current wave's row, because it prepares the
		// following stage.
		int iStage = m_iCntHellWave;
		if(MAX_HELL_COUNT <= iStage)
		{
			iStage %= MAX_HELL_COUNT;
		}
		
		int iSet = HellGateSetInfo[iStage, 0];
		
		// 정해진 셋트 일부를 돈다.
		int iRand = UnityEngine.Random.Range( 1, 6 );
		
		int iStage1 = HellGateSetInfo[iStage, iRand];
		
		// 셋트는 스테이지 0번 인덱스에 저장되어 있음
		string strFileName = "Scripts/Game/Set" + iSet.ToString() + "/Stage" + iStage1.ToString() ;
		
		m_arrHellGateNextZombieList.Clear();
			
		for(int i = 0; i < MAX_ORGANIZATION; i++)
		{
			ArrayList arrTemp = new ArrayList();
			m_arrHellGateNextZombieList.Add( arrTemp );
		}
		
		// ReadNextXml parses as its own coroutine, one record per frame, while this coroutine
		// finishes after one frame.
		StartCoroutine( ReadNextXml( strFileName ) );
		
		yield return null;
	}
	
	/// <summary>
	/// Reads the next xml.
	/// </summary>
	/// <param name='strFileName'>
	/// Str file name.
	/// </param>
	public IEnumerator ReadNextXml( string strFileName )
	{
		m_iCopyZombieCount = 0;
		
		TextAsset xmlFile = ( TextAsset )Resources.Load( strFileName );
		string xmlText = xmlFile.text;
		
		TinyXmlReader reader = new TinyXmlReader( xmlText );
		
		// The wave these records will be played in, one past the current wave.
		int iCntHellWave = m_iCntHellWave + 1;
		
		while(reader.Read())
		{		
			if(reader.tagName == "Zombie" && reader.isOpeningTag)
			{
				ZombieManagerScript.ZombieData Zdata;
				
				Zdata = new ZombieManagerScript.ZombieData();
				
				m_iCopyZombieCount++;
				while(reader.Read( "Zombie" ))
				{
					
					if(reader.tagName == "organ" && reader.isOpeningTag)			// organ이면
					{
			
						Zdata.iOrgan = Convert.ToInt32( reader.content );	// int로 Convert
					}
					
					if(reader.tagName == "group" && reader.isOpeningTag)			// 그룹
					{
						
						Zdata.iGroup = Convert.ToInt32( reader.content );	// int로 Convert
					}
					
					if(reader.tagName == "id" && reader.isOpeningTag)				// id
					{
						
						Zdata.iId = Convert.ToInt32( reader.content );		// int로 Convert
					}
					
					if(reader.tagName == "Time" && reader.isOpeningTag)				// 시간
					{
						
						Zdata.fTime = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
						
						// Hell-gate example: wave 2 uses row 1 with 0.45, then one 3% cut, so 10.0
						// becomes 4.5 and then 4.365.
						int iStage = iCntHellWave - 1;
						int iLvStage = iStage;
						if(MAX_HELL_LEVEL_VALENCESTAGE < iStage)
						{
							iLvStage = MAX_HELL_LEVEL_VALENCESTAGE;
						}
						
						float HellWaveBaseTime = GameMode == GAMEMODE.GAME_HELLWAVE ? HELL_LEVEL_VALENCE[iLvStage, 0] : HELLGATE_LEVEL_VALENCE[iLvStage, 0];

						if(1 < iCntHellWave)
						{
							// 기본 시간 줄여줌.
							Zdata.fTime *= HellWaveBaseTime;
							
							for(int i = 1; i < iCntHellWave; i++)
							{
								float fTempTime = GameMode == GAMEMODE.GAME_HELLWAVE ? HELLWAVE_TIME_DOWNPERCENT : HELLGATE_TIME_DOWNPERCENT;
								Zdata.fTime *= 1.0f - fTempTime;
							}
						}
						else
						{
							// 기본 시간 줄여줌.
							Zdata.fTime *= HellWaveBaseTime;
						}
					}
					
					if(reader.tagName == "PosX" && reader.isOpeningTag)				// X좌표
					{
						
						Zdata.fPosX = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
					
					if(reader.tagName == "Speed" && reader.isOpeningTag)			// 속도
					{
						
						Zdata.fSpeed = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
						
						int iStage = iCntHellWave - 1;
						int iLvStage = iStage;
						if(MAX_HELL_LEVEL_VALENCESTAGE < iStage)
						{
							iLvStage = MAX_HELL_LEVEL_VALENCESTAGE;
						}
						
						float HellWaveBaseSpeed = GameMode == GAMEMODE.GAME_HELLWAVE ? HELL_LEVEL_VALENCE[iLvStage, 1] : HELLGATE_LEVEL_VALENCE[iLvStage, 1];
						
						if(1 < iCntHellWave)
						{
							// 기본 속도 줄여줌.
							Zdata.fSpeed *= HellWaveBaseSpeed;
							
							for(int i = 1; i < m_iCntHellWave; i++)
							{
								float fTempTime = GameMode == GAMEMODE.GAME_HELLWAVE ? HELLWAVE_SPEED_DOWNPERCENT : HELLGATE_SPEED_DOWNPERCENT;
								Zdata.fSpeed *= 1.0f - fTempTime;
							}
						}
						else
						{
							// 기본 속도 줄여줌.
							Zdata.fSpeed *= HellWaveBaseSpeed;
						}
					}
					
					if(reader.tagName == "Move" && reader.isOpeningTag)				// 이동 방식 - GROUND, WALK, RUN, CR, FLY
					{
						
						int iMove = Convert.ToInt32( reader.content );			// int로 컨버트
						Zdata.zMove = ( ZOMBIE_MOVE )iMove;					// 열거형으로 캐스팅
					}
					
					if(reader.tagName == "PosZ" && reader.isOpeningTag)				// 좌표로 가는 위치
					{
						
						Zdata.fPosZ = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
					
					if(reader.tagName == "AttackTime" && reader.isOpeningTag)		// 공격 주기
					{
						
						Zdata.fAttackTime = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
					
					//하드코딩
					if(reader.tagName == "FlyHeight" && reader.isOpeningTag)
					{
						Zdata.fFlyHeight = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
				}
				// 딕셔너리에 미리 받아 놓음.
				
				string strKeyName = "g" + Zdata.iGroup.ToString() 
												+ "i" + Zdata.iId.ToString();
				
				// Prefabs are loaded once per group and id key and cached for CreateZombie.
				if(!m_arrRefZombie.ContainsKey( strKeyName ))
				{
					string strName = "Game/ZombieTest/Group" + Zdata.iGroup.ToString() + "/Zombie" + Zdata.iId.ToString();
					GameObject gTemp = ( GameObject )Resources.Load( strName );
					m_arrRefZombie.Add( strKeyName, gTemp );
				}

				// iOrgan must be within the MAX_ORGANIZATION lists created by
				// LoadHellGateNextScript.
				ArrayList arrTemp = ( ArrayList )m_arrHellGateNextZombieList[Zdata.iOrgan];				// arrayList 참조
				
				arrTemp.Add( Zdata );						// 조직체 배열에 데이터 넣기
				
				m_arrHellGateNextZombieList[Zdata.iOrgan] = arrTemp;						// 그것을 다시 넣어준다.
				
				// Yields one frame per record so the next stage loads gradually during play.
				yield return null;
			}
		}
		
		for(int i = 0; i < m_arrHellGateNextZombieList.Count; i++)
		{
			ArrayList arrTemp = ( ArrayList )m_arrHellGateNextZombieList[i];
			if(0 == arrTemp.Count)
			{
				m_arrHellGateNextZombieList.Remove( arrTemp );
				i--;
			}
		}
		
		// Marks the stage ready; if the field is already empty it is applied at once, otherwise
		// EndProcess applies it when the live count reaches zero.
		m_bCompleteNextStage = true;
		
		if(0 == m_iInGameZombieCount)
		{
			SetHellGateNextStage();
		}
	}
	
	private void LoadScript()
	{
		
		// The event flag is refreshed from the daily setting; with it on, any non-tutorial stage
		// loads Set1/Stage31.
		GameManager.instance.ZooZooBubbleEventState = GameManager.instance.ZooZooBubbleDaily;

		string strSet = GameManager.instance.Set.ToString();
		string strFileName;
		if(STAGE_TUTORIAL)
		{
			strFileName = "Scripts/Game/Set" + strSet + "/Stage" + GameManager.instance.Stage;
		}
		else
		{
			if(GameManager.instance.ZooZooBubbleEventState)
			{
				strFileName = "Scripts/Game/Set1/Stage31";
			}
			else
			{
				strFileName = "Scripts/Game/Set" + strSet + "/Stage" + GameManager.instance.Stage;
			}
		}
		
		// 리스트 초기화		
		InitZombieList();
		
		ReadXml( strFileName );
		
		// 계속 빈 데이터가 들어가있으면 프레임이 떨어짐.
		// 이 곳서 체크하여 빈 데이터를 빼준다.
		for(int i = 0; i < m_arrZombieList.Count; i++)
		{
			ArrayList arrTemp = ( ArrayList )m_arrZombieList[i];
			if(0 == arrTemp.Count)
			{
				m_arrZombieList.Remove( arrTemp );
				i--;
			}
		}
	}
	/// <summary>
	/// Parses each Zombie element into a ZombieData, scales its time and speed for the mode, caches
	/// its prefab and appends it to the group list at organ plus iReadCount.
	/// </summary>
	private void ReadXml( string strFileName, int iReadCount = 0 )
	{
		//참조데이터
		TextAsset xmlFile = ( TextAsset )Resources.Load( strFileName );
		string xmlText = xmlFile.text;
		// Xml읽는 객체
		TinyXmlReader reader = new TinyXmlReader( xmlText );
		
		while(reader.Read())
		{		
			// Zombie를 먼저 체크함.
			if(reader.tagName == "Zombie" && reader.isOpeningTag)
			{
				ZombieManagerScript.ZombieData Zdata;
				
				Zdata = new ZombieManagerScript.ZombieData();
				
				// 차후에 적용을 하기 위해 넣음.
				m_iInGameZombieCount++;
				
				// Zombie일 때 컨텐트 단위로 읽어들임.
				while(reader.Read( "Zombie" ))
				{
					if(reader.tagName == "organ" && reader.isOpeningTag)			// organ이면
					{
						Zdata.iOrgan = Convert.ToInt32( reader.content );	// int로 Convert
						Zdata.iOrgan += iReadCount;
					}
					
					if(reader.tagName == "group" && reader.isOpeningTag)			// 그룹
					{
						Zdata.iGroup = Convert.ToInt32( reader.content );	// int로 Convert
						
						if(2 == Zdata.iGroup)
						{
							m_bShieldZombieShow = true;
						}
					}
					
					if(reader.tagName == "id" && reader.isOpeningTag)				// id
					{
						Zdata.iId = Convert.ToInt32( reader.content );		// int로 Convert
					}
					
					if(reader.tagName == "Time" && reader.isOpeningTag)				// 시간
					{
						Zdata.fTime = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
						
						if(GameMode != GAMEMODE.GAME_MISSION)
						{
							// Hell-wave example: wave 3 uses row 2 with 0.4 and then two 3% cuts,
							// so 10.0 becomes 4.0 and then about 3.764.
							int iStage = m_iCntHellWave - 1;
							int iLvStage = iStage;
							if(MAX_HELL_LEVEL_VALENCESTAGE < iStage)
							{
								iLvStage = MAX_HELL_LEVEL_VALENCESTAGE;
							}
							
							float HellWaveBaseTime = GameMode == GAMEMODE.GAME_HELLWAVE ? HELL_LEVEL_VALENCE[iLvStage, 0] : HELLGATE_LEVEL_VALENCE[iLvStage, 0];
							
							if(1 < m_iCntHellWave)
							{
								// 기본 시간 줄여줌.
								Zdata.fTime *= HellWaveBaseTime;
								
								for(int i = 1; i < m_iCntHellWave; i++)
								{
									float fTempTime = GameMode == GAMEMODE.GAME_HELLWAVE ? HELLWAVE_TIME_DOWNPERCENT : HELLGATE_TIME_DOWNPERCENT;
									Zdata.fTime *= 1.0f - fTempTime;
								}
							}
							else
							{
								// 기본 시간 줄여줌.
								Zdata.fTime *= HellWaveBaseTime;
							}
						}
						else
						{
							// 보스 스테이지 아닐때
							if(0 != GameManager.instance.Stage % 10)
							{
								// Missions scale by set, stage tier and gun difficulty, but boss
								// stages keep the file's values; e.g. set 1 stage 5 with
								// difficulty 2 gives 10.0 * 0.9 * 0.6 = 5.4.
								int iSetValence = GameManager.instance.Set - 1;
								int iLevelValence = GameManager.instance.Stage / 10;
								Zdata.fTime *= (1.0f - LEVEL_VALENCE[iSetValence, iLevelValence]);
								
								Zdata.fTime *= (1.0f - MISSION_DIFFICULTY[iSetValence, m_iMissionDifficulty]);
							}
						}
					}
					
					if(reader.tagName == "PosX" && reader.isOpeningTag)				// X좌표
					{
						Zdata.fPosX = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
					
					if(reader.tagName == "Speed" && reader.isOpeningTag)			// 속도
					{
						Zdata.fSpeed = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
						
						if(GameMode != GAMEMODE.GAME_MISSION)
						{
							int iStage = m_iCntHellWave - 1;
							int iLvStage = iStage;
							if(MAX_HELL_LEVEL_VALENCESTAGE < iStage)
							{
								iLvStage = MAX_HELL_LEVEL_VALENCESTAGE;
							}
							
							float HellWaveBaseSpeed = GameMode == GAMEMODE.GAME_HELLWAVE ? HELL_LEVEL_VALENCE[iLvStage, 1] : HELLGATE_LEVEL_VALENCE[iLvStage, 1];
							
							if(1 < m_iCntHellWave)
							{
								// 기본 속도 줄여줌.
								Zdata.fSpeed *= HellWaveBaseSpeed;
								
								for(int i = 1; i < m_iCntHellWave; i++)
								{
									float fTempTime = GameMode == GAMEMODE.GAME_HELLWAVE ? HELLWAVE_SPEED_DOWNPERCENT : HELLGATE_SPEED_DOWNPERCENT;
									Zdata.fSpeed *= 1.0f - fTempTime;
								}
							}
							else
							{
								// 기본 속도 줄여줌.
								Zdata.fSpeed *= HellWaveBaseSpeed;
							}
						}
						else
						{
							// 보스 스테이지 아닐때
							if(0 != GameManager.instance.Stage % 10)
							{
								// Set은 1~5, 배열번호로는 0~4
								int iSetValence = GameManager.instance.Set - 1;
								
								// Speed uses the same factors as time, e.g. the same stage turns a
								// speed of 1.0 into 0.54.
								int iLevelValence = GameManager.instance.Stage / 10;
								Zdata.fSpeed *= (1.0f - LEVEL_VALENCE[iSetValence, iLevelValence]);
								
								Zdata.fSpeed *= (1.0f - MISSION_DIFFICULTY[iSetValence, m_iMissionDifficulty]);
							}
						}
					}
					
					if(reader.tagName == "Move" && reader.isOpeningTag)				// 이동 방식 - GROUND, WALK, RUN, CR, FLY
					{
						int iMove = Convert.ToInt32( reader.content );			// int로 컨버트
						Zdata.zMove = ( ZOMBIE_MOVE )iMove;					// 열거형으로 캐스팅
					}
					
					if(reader.tagName == "PosZ" && reader.isOpeningTag)				// 좌표로 가는 위치
					{
						Zdata.fPosZ = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
					
					if(reader.tagName == "AttackTime" && reader.isOpeningTag)		// 공격 주기
					{
						Zdata.fAttackTime = (float)Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
					
					//하드코딩
					if(reader.tagName == "FlyHeight" && reader.isOpeningTag)
					{
						Zdata.fFlyHeight = ( float )Convert.ToDouble( reader.content, System.Globalization.CultureInfo.InvariantCulture );
					}
				}
				
				// 딕셔너리에 미리 받아 놓음.
				string id = "g" + Zdata.iGroup.ToString()
					+ "i" + Zdata.iId.ToString();
				
				// Prefabs are loaded once per key and reused by every later record and by
				// CreateZombie.
				if(!m_arrRefZombie.ContainsKey( id ))
				{
					string name = "Game/ZombieTest/Group" + Zdata.iGroup.ToString() + "/Zombie" + Zdata.iId.ToString();
					GameObject gTemp = ( GameObject )Resources.Load( name );
					m_arrRefZombie.Add( id, gTemp );
				}

				// Organ plus iReadCount must be 0 to MAX_ORGANIZATION-1 to find a list.
				ArrayList arrTemp = ( ArrayList )m_arrZombieList[Zdata.iOrgan];				// arrayList 참조
				
				arrTemp.Add( Zdata );						// 조직체 배열에 데이터 넣기 - m_arrZombieList는 2차원 ArrayList
				
				m_arrZombieList[Zdata.iOrgan] = arrTemp;						// 그것을 다시 넣어준다.
			}
		}
		
	}
	
	/// <summary>
	/// Zombies the list.
	/// </summary>
	private void ZombieList()
	{
		// Acts only while a group is queued and the group count is zero or less; in missions
		// outside the tutorial each new group also fills the boss gauge and shows the alert with
		// sound.
		if(0 < m_arrZombieUpdate.Count && 0 >= m_iOraganicZombieCount)
		{
			
			if(1 <= m_arrZombieUpdate.Count )
			{
				if(GameMode == GAMEMODE.GAME_HELLGATE )
				{
					// Resetting the clock restarts the alert and head-shot timers from the group
					// change.
					m_fZombieTime = 0;
				}
				else
				{
					
					m_fZombieTime = 0;
					m_bHeadShot = false;
					m_objTxtHeadShot.renderer.enabled = false;
					
					if(!STAGE_TUTORIAL)
					{
						// 경고
						GameObject objBoss = GameObject.Find( "BossGuage" ).gameObject;
						Vector3 vScale = new Vector3(1.0f, 1.0f, 1.0f);
						objBoss.transform.localScale = vScale;
						
						m_objTxtAlert.renderer.enabled = true;
						m_objTxtAlert.animation.Stop();
						m_objTxtAlert.animation.Play();
						
						m_bAlert = true;
						
						audio.PlayOneShot( m_sndAlert );
						GameObject.Find( "BackSound" ).SendMessage( "SetAlertSound" );
					}
				}
			}
			
			// The group index rises before ViewOrganic sends it to the clones.
			m_iCountOrganic++;
			
			ViewOrganic();
		}
	}
	
	/// <summary>
	/// Changes the organic.
	/// </summary>
	protected void ChangeOrganic()
	{
		// Drops the released group from the head of the queue; in the tutorial each release
		// advances the tutorial state.
		ArrayList arrTemp = ( ArrayList )m_arrZombieUpdate[0];
		m_arrZombieUpdate.Remove( arrTemp );				// 지워준다.
		
		if(STAGE_TUTORIAL)
		{
			m_sTutorial.NextState();
		}
	}

	/// <summary>
	/// Clones from the latest CreateZombie run, cleared at its start and used by the hell-gate
	/// counters.
	/// </summary>
	private List<ZombieScript> m_OnZombieList = new List<ZombieScript>();
	
	/// <summary>
	/// 좀비의 생성부, 배치 및 정보
	/// </summary>
	/// <returns>
	/// The zombie.
	/// </returns>
	public IEnumerator CreateZombie( bool bHellGate = false )
	{
		// Missions and hell wave freeze time while spawning; hell gate keeps time running and
		// restarts the watchdog, using the string form that StopCoroutine by name requires.
		if(!bHellGate)
		{
			Time.timeScale = 0;
		}
		else
		{
			StopCoroutine( "CheckRemainZombieCount" );
			
			StartCoroutine( "CheckRemainZombieCount" );
		}
		
		//object 전부 클리어
		m_OnZombieList.Clear();
		
		// Each group becomes one list of hidden clones appended to m_arrZombieUpdate in group
		// order.
		for(int i = 0; i < m_arrZombieList.Count; i++)
		{
			ArrayList arrTemp = ( ArrayList )m_arrZombieList[i];	// 현재의 배열 순서대로 설정하여 생성한다.
			
			ArrayList arrUpdatTemp = new ArrayList();
			
			for(int j = 0; j < arrTemp.Count; j++)
			{				
				ZombieData tempzombie = ( ZombieData )arrTemp[j];
				
				string strKeyName = "g" + tempzombie.iGroup.ToString()
					+ "i" + tempzombie.iId.ToString();
				
				// The key must have been cached by ReadXml or ReadNextXml, or the dictionary
				// indexer throws KeyNotFoundException.
				GameObject gTemp = m_arrRefZombie[strKeyName];
				
				Vector3 pos = gTemp.transform.position;
				
				float fRandom = UnityEngine.Random.Range( -1.0f, 1.0f );
				
				// Only x is randomised; y and z come from the prefab.
				pos.x = MAX_SIDE * fRandom;
				
				GameObject tZombie = ( GameObject )(Instantiate( gTemp, pos, gTemp.transform.rotation ));
				tZombie.transform.parent = this.gameObject.transform;
				
				// 해당 좀비의 매니저는 나다.
				tZombie.SendMessage( "SetManager", this.GetComponent<ZombieManagerScript>() );			// 좀비에서 관리자를 생성한다.
				
				tZombie.SendMessage("SetiD", tempzombie.iId );
				tZombie.SendMessage( "SetGroup", tempzombie.iGroup );
				
				tZombie.SendMessage( "SetOrganic", tempzombie.iOrgan );						// 좀비에서 Organic을 생성한다.
				
				tZombie.SendMessage( "ViewTime", tempzombie.fTime );						// 좀비에서 View시간을 세팅한다.
				
				tZombie.SendMessage( "SetMove", tempzombie.zMove );
				
				tZombie.SendMessage( "SetUser", m_objGameManager );
				
				tZombie.SendMessage( "SetAttackTime", tempzombie.fAttackTime );
				
				tZombie.SendMessage( "ChangeStageColor", m_cChangeColor * m_fChangeZombieColor );
				
				m_OnZombieList.Add( tZombie.GetComponent<ZombieScript>() );
				// The live count tracks clones created so far in this run.
				m_iInGameZombieCount = m_OnZombieList.Count;

				// 플라이좀비
				if(tempzombie.zMove == ZOMBIE_MOVE.MOVE_FLY)
				{
					tZombie.SendMessage( "SetFlyHeight", tempzombie.fFlyHeight );
				}
				
				//여기에서 머터리얼을 설정한다.
				if(!m_arrRefMaterial.ContainsKey( strKeyName ))
				{
					// The first renderer's material instance on the first clone of a key is
					// cached; every clone of that key then shares it through sharedMaterial.
					Transform[] AllData = tZombie.GetComponentsInChildren<Transform>();
					
					foreach(Transform Obj in AllData)
					{
						if(Obj.renderer)
						{
							m_arrRefMaterial.Add( strKeyName, Obj.renderer.material );
							break;
						}
					}
				}
				
				//전체 트랜스폼을 가져온다.
				Transform[] tAllData = tZombie.GetComponentsInChildren<Transform>();
				foreach(Transform Obj in tAllData)
				{
					if(Obj.renderer)
					{
						Obj.renderer.sharedMaterial = m_arrRefMaterial[strKeyName];
						break;
					}
				}
				
				// Clones start hidden; ViewOrganic later sends them the group index.
				tZombie.SendMessage( "Hide" );
				arrUpdatTemp.Add( tZombie );
				
				if(bHellGate)
				{
					// Hell gate spaces spawns by fTime / (5000 * wave), e.g. fTime 5 in wave 2
					// waits 0.0005 s; other modes spawn one clone per frame.
					yield return new WaitForSeconds( (tempzombie.fTime / (5000.0f * (float)m_iCntHellWave)) );
				}
				else
				{
					yield return null;
				}
			}
			
			m_arrZombieUpdate.Add( arrUpdatTemp );
		}
		
		// Time resumes only when the game is not paused.
		if(!bHellGate && !m_bPause)
		{
			Time.timeScale = 1;
		}
		
		// Later hell-gate waves run no intro, so the first group is released as soon as spawning
		// ends.
		if(GameMode == GAMEMODE.GAME_HELLGATE && 1 < m_iCntHellWave)
		{
			ViewOrganic();
		}
	}
	
	/// <summary>
	/// Views the organic.
	/// </summary>
	protected void ViewOrganic()
	{
		// m_iOraganicZombieCount는 배열의 갯수를 의미.
		ArrayList arrTemp = ( ArrayList )m_arrZombieUpdate[0];
		// Needs at least one queued group, or indexing the head throws; the group count comes from
		// the head, every queued clone receives the current index, and ChangeOrganic then pops the
		// head.
		m_iOraganicZombieCount = arrTemp.Count;

		for(int i = 0; i < m_arrZombieUpdate.Count; i++)
		{
			ArrayList arrTemp1 = ( ArrayList )m_arrZombieUpdate[i];
			
			for(int j = 0; j < arrTemp1.Count; j++)
			{
				GameObject obj = ( GameObject )arrTemp1[j];
				obj.SendMessage( "ViewOrganic", m_iCountOrganic );
			}
		}
		
		
		ChangeOrganic();
	}
}
