/*
 * Runs the gun-selection screen, a strip of seven pages moved sideways by this object's transform
 * x. Page index m_iObjective runs from 0 (home) through 6, and m_vBasic holds the strip's resting
 * x. Each frame, Update either animates a scroll started by Scroll or reads touch input. A tap on
 * a strip that is at rest raycasts into a Pressed* handler, and a drag snaps to a page. Most
 * handlers open a popup and call SetScript(false), which stops input until something enables the
 * component again. SetScript(true) queues event popups that SetPopUp shows one at a time.
 * OnDisable saves the page and position so they can be restored later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectManagerScript : MonoBehaviour
{
	/// <summary>
	/// Values run 0..6 in the same order as the page index held in m_iObjective, where 0 is the
	/// home page and 6 the last page.
	/// </summary>
	public enum SELECT_PAGE
	{
		HOME,
		SET1,
		SET2,
		SET3,
		SET4,
		SET5,
		HELLGATE
	}

	/// <summary>
	/// Same value as the literal 6 used for the last page in InitPosition, UpdateScroll,
	/// MoveScorll, ArrowMove and SetArrowView.
	/// </summary>
	private const int UPDATE_NOTICE_PAGE = 6;

	/// <summary>
	/// Pages are indexed 0..6, giving seven in all.
	/// </summary>
	private const int TOTAL_PAGE = 7;

	/// <summary>
	/// World x of page 0 at rest, and also the left limit for both dragging and snapping.
	/// </summary>
	private const float MAX_LEFT_X = 240f;

	/// <summary>
	/// Screen offsets handed to ViewAdPopCorn whenever the strip rests exactly on FIRST_POSITION.
	/// </summary>
	private const float POPICORN_X = 5f;

	private const float POPICORN_Y = 60f;

	/// <summary>
	/// Same value as the 80-unit fling distance tested in UpdateInput.
	/// </summary>
	private const float m_fTouchMove = 80f;

	/// <summary>
	/// Resting position of the home page. Update compares it with transform.position by exact
	/// equality, so the ad only shows once a scroll has snapped fully home.
	/// </summary>
	private Vector3 FIRST_POSITION = new Vector3(MAX_LEFT_X, -160f, -100f);

	/// <summary>
	/// Right clamp for drags and snaps, also sent to SelectStartScript through SetRightX. For
	/// example, if SCREEN_WIDTH were 480 this gives 7*480 - 240 = 3120.
	/// </summary>
	private float MAX_RIGHT_X = 7f * GameSetting.SCREEN_WIDTH - GameSetting.SCREEN_WIDTH / 2f;

	/// <summary>
	/// Resting position of page 6, six screen widths right of the home page. It is static, so Awake
	/// rebuilds it on every scene load using the current SCREEN_WIDTH.
	/// </summary>
	public static Vector3 LAST_POSITION = new Vector3(MAX_LEFT_X + (float)GameSetting.SCREEN_WIDTH * 6f, -160f, -100f);

	private SelectState m_eSelectState;

	public PopUpManager m_objPopUpManager;

	public GameObject m_objControlWeaponPopUp;

	public GameObject m_objControlBar;

	public GameObject m_objControlBarScroll;

	public GameObject m_objOption;

	public PopUpScript m_sPopUpMessage;

	public GameObject m_objPopUpMedal;

	public GameObject m_objPopUpGunInfo;

	public GameObject m_objObjective;

	public GameObject m_objFacebook;

	public GameObject m_objFeedBonus;

	private GameObject m_objPopUpAchievement;

	/// <summary>
	/// Horizontal screen-pixel distance of the current touch from where it began.
	/// </summary>
	private float m_fDeltaX;

	/// <summary>
	/// Target and resting position of the strip. Drags are measured from it, scrolls stop on it,
	/// and OnDisable saves it.
	/// </summary>
	private Vector3 m_vBasic;

	/// <summary>
	/// Screen position where the current touch began.
	/// </summary>
	private Vector2 m_vTouch;

	/// <summary>
	/// True while UpdateScroll animates. Update reads no input during that time.
	/// </summary>
	private bool m_bScroll;

	/// <summary>
	/// World units per second, fixed once per scroll by Scroll.
	/// </summary>
	private float m_fScrollSpeed;

	/// <summary>
	/// Value of m_fTime when the touch began, used for the 0.8-second fling window.
	/// </summary>
	private float m_fTouchTime;

	/// <summary>
	/// Either +1 or -1. It gives the direction of the scroll and of the page step, and must point
	/// toward m_vBasic for UpdateScroll to stop there.
	/// </summary>
	private int m_iDir;

	public AudioClip m_sndSelect;

	/// <summary>
	/// Sum of Time.deltaTime over frames where this component updates. It does not advance while
	/// the component is disabled.
	/// </summary>
	private float m_fTime;

	/// <summary>
	/// Current page index. Pages 0 and 6 send SetMove true to the control bar, and gun pages 1..5
	/// send false.
	/// </summary>
	private int m_iObjective;

	private TextMesh m_txtObjective;

	/// <summary>
	/// Set once a touch has started while input was being read. An Ended phase without it is
	/// ignored.
	/// </summary>
	private bool m_bTouch;

	/// <summary>
	/// First-in, first-out queue of POPUP_CATEGORY values. SetScript(true) appends to it and
	/// SetPopUp removes from the front.
	/// </summary>
	private ArrayList m_arrPopUp = new ArrayList();

	public GameObject m_objUpdateNotice;

	/// <summary>
	/// Expects at least two objects. SetButton shows element 1 when sound is on and element 0 when
	/// it is off.
	/// </summary>
	public GameObject[] m_arrSound;

	/// <summary>
	/// Static, so it survives scene reloads. OnDisable and PressedGun write it, and InitPosition
	/// reads it on every visit after the first.
	/// </summary>
	public static Vector3 m_vLastPosition;

	/// <summary>
	/// SelectMenu shows both control bars, refreshes medals and indicators, and shows the arrows.
	/// SelectGun opens the weapon popup, disables this component and hides the bars and arrows. The
	/// new state is stored only after these views change.
	/// </summary>
	private void SetState(SelectState sState)
	{
		switch (m_eSelectState)
		{
		case SelectState.SelectMenu:
			break;
		case SelectState.SelectGun:
			break;
		}
		switch (sState)
		{
		case SelectState.SelectMenu:
			GameManager.instance.SetView(m_objControlBar, true);
			GameManager.instance.InitMedal();
			m_objControlBar.SendMessage("SetMedal");
			m_objControlBar.SendMessage("SetIndicate");
			GameManager.instance.SetView(m_objControlBarScroll, true);
			m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective);
			SetArrowView();
			break;
		case SelectState.SelectGun:
			GameManager.instance.SetView(m_objControlWeaponPopUp, true);
			SetScript(false);
			GameManager.instance.SetView(m_objControlBar, false);
			GameManager.instance.SetView(m_objControlBarScroll, false);
			SetArrowView(false);
			break;
		}
		m_eSelectState = sState;
	}

	/// <summary>
	/// m_vBasic is reset to FIRST_POSITION before InitPosition, so a first visit starts on the home
	/// page. Later visits overwrite it with the saved position.
	/// </summary>
	private void Init()
	{
		m_vBasic = FIRST_POSITION;
		m_iObjective = GameManager.instance.m_iObjective;
		InitPosition();
		m_bScroll = false;
		m_bTouch = false;
		SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
		GameManager.instance.SetView(m_objControlWeaponPopUp, false);
		GameManager.instance.m_DataAchievement.SetCurrentGunCollect();
		SetArrowView();
	}

	/// <summary>
	/// On the first entry to the screen, control goes to SelectStartScript and this component is
	/// disabled. On later entries the saved page and position are restored.
	/// </summary>
	private void InitPosition()
	{
		// StartSelect is set inside this branch, so every later entry takes the else branch.
		if (!GameManager.instance.StartSelect)
		{
			SelectStartScript sSelectStart = GetComponent("SelectStartScript") as SelectStartScript;
			sSelectStart.enabled = true;
			sSelectStart.SendMessage("SetRightX", MAX_RIGHT_X);
			sSelectStart.SendMessage("OnEnable");
			SelectManagerScript sSelectManager = GetComponent("SelectManagerScript") as SelectManagerScript;
			sSelectManager.enabled = false;
			GameManager.instance.StartSelect = true;
			m_objControlBar.SendMessage("SetMove", true);
			m_objControlBarScroll.SendMessage("SetNum", -1);
			ObjectiveUnLock();
		}
		else
		{
			transform.position = m_vLastPosition;
			// Pages 0 and 6 get SetMove true, and gun pages get false, matching MoveScorll and
			// ArrowMove.
			if (m_iObjective == 0 || m_iObjective == 6)
			{
				m_objControlBar.SendMessage("SetMove", true);
			}
			else
			{
				m_objControlBar.SendMessage("SetMove", false);
			}
			m_vBasic = m_vLastPosition;
			m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective);
		}
	}

	/// <summary>
	/// Resets time scale and medals, then hides objects that depend on platform, indicators and
	/// purchases. Each GameObject.Find target has to exist in the scene for these lines to succeed.
	/// </summary>
	private void Awake()
	{
		Time.timeScale = 1f;
		GameManager.instance.InitMedal();
		// Static fields keep their values across loads, so the last-page position is recomputed
		// here from the current screen width.
		LAST_POSITION = new Vector3(240f + (float)GameSetting.SCREEN_WIDTH * 6f, -160f, -100f);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPhoneSettings.generation == iPhoneGeneration.iPad2Gen || iPhoneSettings.generation == iPhoneGeneration.iPad3Gen)
			{
				GameObject obj = GameObject.Find("title_FeedBack").gameObject;
				GameManager.instance.SetView(obj, false);
			}
			if (GameSetting.instance.DataTrans)
			{
				GameObject objTransTouch = GameObject.Find("DataTrans_Touch").gameObject;
				GameManager.instance.SetView(objTransTouch, false);
			}
		}
		GameObject objLeaderboards = GameObject.Find("title_leaderboards").gameObject;
		GameManager.instance.SetView(objLeaderboards, false);
		GameObject objLeaderboardsBack = GameObject.Find("title_leaderboards_back").gameObject;
		GameManager.instance.SetView(objLeaderboardsBack, false);
		GameObject objDataTrans = GameObject.Find("DataTrans").gameObject;
		GameManager.instance.SetView(objDataTrans, false);
		GameObject objDataTransBack = GameObject.Find("DataTrans_back").gameObject;
		GameManager.instance.SetView(objDataTransBack, false);
		GameObject objDataTransTouch = GameObject.Find("DataTrans_Touch").gameObject;
		GameManager.instance.SetView(objDataTransTouch, false);
		GunData gunData = GameManager.instance.GetGunData("Vector");
		GunData gunDataCamouflage = GameManager.instance.GetGunData("AK-47_Camouflage");
		if (!GameSetting.instance.CanIndicate("INDICATE_TROPHY"))
		{
			GameObject objTrophy = GameObject.Find("TouchTrophy").gameObject;
			GameManager.instance.SetView(objTrophy, false);
		}
		// The camouflage gun's two "new" badges are hidden if its indicator can no longer be shown
		// or the gun is already bought. The Vector block below applies the same rule with
		// SetActivie.
		if (!GameSetting.instance.CanIndicate("INDICATE_AK47CAMOU"))
		{
			GameManager.instance.SetView(GameObject.Find("AK-47_camou_New").gameObject, false);
			GameManager.instance.SetView(GameObject.Find("AK-47_camou_New2").gameObject, false);
		}
		else if (gunDataCamouflage.Purchase)
		{
			GameManager.instance.SetView(GameObject.Find("AK-47_camou_New").gameObject, false);
			GameManager.instance.SetView(GameObject.Find("AK-47_camou_New2").gameObject, false);
		}
		if (!GameSetting.instance.CanIndicate("INDICATE_VECTOR"))
		{
			GameManager.instance.SetActivie(GameObject.Find("Vector_New").gameObject, false);
			GameManager.instance.SetActivie(GameObject.Find("Vector_New2").gameObject, false);
		}
		else if (gunData.Purchase)
		{
			GameManager.instance.SetActivie(GameObject.Find("Vector_New").gameObject, false);
			GameManager.instance.SetActivie(GameObject.Find("Vector_New2").gameObject, false);
		}
		if (!GameSetting.instance.CanIndicate("INDICATE_TROPHY"))
		{
			GameObject objTouchTrophy = GameObject.Find("TouchTrophy").gameObject;
			GameManager.instance.SetView(objTouchTrophy, false);
		}
		GameObject objIGun = GameObject.Find("iGun").gameObject;
		GameManager.instance.SetView(objIGun, false);
		GameObject objHotTime = GameObject.Find("btnHotTime").gameObject;
		GameManager.instance.SetView(objHotTime, false);
	}

	/// <summary>
	/// Init runs after the state is set to SelectMenu. The notice download starts only while
	/// m_bUpdateNewState is false, and UpdatePicture sets that flag first, so it runs at most once
	/// while the flag stays set.
	/// </summary>
	private void Start()
	{
		GameSetting.instance.FadeIn(gameObject);
		m_eSelectState = SelectState.SelectMenu;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			LogManager.instance.IsJainbreake();
		}
		EtceteraAndroid.hideProgressDialog();
		AndroidGoogleAnalytics.instance.SendView("Select Screen");
		Init();
		if (!GameSetting.instance.m_bUpdateNewState)
		{
			StartCoroutine(UpdatePicture());
		}
	}

	private void SetAppADState()
	{
		StartCoroutine(GetAppADState());
	}

	/// <summary>
	/// Posts the market category and expects a JSON reply with "Result" and "Id". The ad is shown
	/// only when Result prints as "True" and PlayerPrefs holds 0 (or nothing) under the Id key. The
	/// image, then the text, are fetched before this component is disabled.
	/// </summary>
	private IEnumerator GetAppADState()
	{
		string strMarket = string.Empty;
		bool bAppADState = false;
		strMarket = "Google";
		WWWForm form = new WWWForm();
		form.AddField("Category", "gunzombie." + strMarket);
		string strAdress = "http://203.0.113.10:8080/";
		WWW www = new WWW(strAdress + "AppADState.aspx", form);
		yield return www;
		if (www.error == null)
		{
			Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			// Any failed request or false result leaves bAppADState false, and no popup is made.
			if (bool.TrueString == dic["Result"].ToString())
			{
				int checkid = PlayerPrefs.GetInt(dic["Id"].ToString(), 0);
				if (checkid == 0)
				{
					bAppADState = true;
				}
			}
		}
		if (bAppADState)
		{
			WWW wwwTexture = new WWW(strAdress + "images/AD" + strMarket + ".png");
			yield return wwwTexture;
			if (wwwTexture.error == null)
			{
				GameObject oSelectAD = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/UI_AppAD"));
				oSelectAD.SendMessage("SetControl", gameObject);
				GameObject objTexture = oSelectAD.transform.FindChild("TextureAppAD").gameObject;
				objTexture.renderer.material.mainTexture = wwwTexture.texture;
				WWW wwwText = new WWW(strAdress + "notice" + strMarket + "ADText.xml");
				yield return wwwText;
				if (wwwText.error == null)
				{
					GameManager.instance.ADTextLoad(wwwText.text);
					ArrayList arrADText = GameManager.instance.GetADTextx(Language.CurrentLanguage().ToString());
					int iCount = 0;
					while (iCount < arrADText.Count)
					{
						// The popup needs one child named Text_0, Text_1, and so on for each line
						// GetADTextx returns for the current language.
						oSelectAD.transform.FindChild("Text_" + iCount).GetComponent<ExText>().SetText(arrADText[iCount].ToString());
						iCount++;
					}
				}
				// Runs once the image has loaded, even if the text request failed. In that case
				// the popup keeps its default text.
				SetScript(false);
			}
		}
	}

	/// <summary>
	/// Asks the server which kind of notice exists. A reply of "TextTexture", "Text" or "Texture"
	/// downloads those parts, and "false", an error or any other reply downloads nothing. The view
	/// flag is set when every requested part arrives. The title-text flag is set only for replies
	/// that include text.
	/// </summary>
	private IEnumerator UpdatePicture()
	{
		bool bTitleNoticeCheck = false;
		bool bUpdateNewTitleTextState = false;
		// Set before the request, so a failed download is not retried on the next Start.
		GameSetting.instance.m_bUpdateNewState = true;
		string NoticeAdress = string.Empty;
		GameObject oUpdate = GameObject.Find("btnUpdateNews").gameObject;
		NoticeAdress = "Google";
		WWWForm form = new WWWForm();
		form.AddField("Category", "gunzombie." + NoticeAdress);
		WWW www = new WWW("http://203.0.113.10/TestUpdateNew.php", form);
		yield return www;
		if (www.error != null)
		{
			bTitleNoticeCheck = false;
		}
		else if (www.text != "false")
		{
			switch (www.text)
			{
			case "TextTexture":
			{
				WWW wwwTexture3 = new WWW("http://203.0.113.10/notice/notice" + NoticeAdress + ".png");
				yield return wwwTexture3;
				WWW wwwText4 = new WWW("http://203.0.113.10/notice/notice" + NoticeAdress + ".txt");
				yield return wwwText4;
				// A texture is applied only when both the image and the text arrived. A partial
				// success leaves both flags false.
				if (wwwTexture3.error == null && wwwText4.error == null)
				{
					GameObject oWindow2 = oUpdate.transform.FindChild("Window").gameObject;
					GameObject oPush2 = oWindow2.transform.FindChild("Back").transform.FindChild("AddPush").gameObject;
					oPush2.transform.localPosition = new Vector3(0f, 0f, 100f);
					oPush2.renderer.material.mainTexture = wwwTexture3.texture;
					oPush2.transform.localPosition = new Vector3(0f, 0f, -5f);
					GameManager.instance.PopUpNoticeTexture = wwwTexture3.texture;
					GameManager.instance.NoticeTextLoad(wwwText4.text);
					bTitleNoticeCheck = true;
					bUpdateNewTitleTextState = true;
				}
				break;
			}
			case "Text":
			{
				WWW wwwText3 = new WWW("http://203.0.113.10/notice/notice" + NoticeAdress + ".txt");
				yield return wwwText3;
				if (wwwText3.error == null)
				{
					GameManager.instance.NoticeTextLoad(wwwText3.text);
					bTitleNoticeCheck = true;
					bUpdateNewTitleTextState = true;
				}
				break;
			}
			case "Texture":
			{
				WWW wwwTexture2 = new WWW("http://203.0.113.10/notice/notice" + NoticeAdress + ".png");
				yield return wwwTexture2;
				if (wwwTexture2.error == null)
				{
					GameObject oWindow = oUpdate.transform.FindChild("Window").gameObject;
					GameObject oPush = oWindow.transform.FindChild("Back").transform.FindChild("AddPush").gameObject;
					oPush.transform.localPosition = new Vector3(0f, 0f, 100f);
					oPush.renderer.material.mainTexture = wwwTexture2.texture;
					oPush.transform.localPosition = new Vector3(0f, 0f, -5f);
					GameManager.instance.PopUpNoticeTexture = wwwTexture2.texture;
					bTitleNoticeCheck = true;
				}
				break;
			}
			}
		}
		// What came down is what the news popup and the options' update title show.
		GameSetting.instance.m_bUpdateNewViewState = bTitleNoticeCheck;
		GameManager.instance.NoticeTitleTextState = bUpdateNewTitleTextState;
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Runs whenever SetScript(false) disables the component, not only on scene exit. That is how
	/// every opened popup saves the current page and resting position for later restoration.
	/// </summary>
	private void OnDisable()
	{
		GameManager.instance.m_iObjective = m_iObjective;
		m_vLastPosition = m_vBasic;
		GameSetting.instance.S_PRESCENE = "Select";
		GameSetting.instance.UnViewAdPopCorn();
	}

	private void iPhonealertButtonClicked(string positiveButton)
	{
		if (Language.Get("popup_datatrans_yes") == positiveButton)
		{
		}
	}

	/// <summary>
	/// Speed is chosen so the remaining distance takes fTime seconds. For example, a 300-unit gap
	/// with fTime 0.15 gives 2000 units per second. Calls during a running scroll are ignored, and
	/// callers must set m_iDir first.
	/// </summary>
	private void Scroll(float fTime)
	{
		if (!m_bScroll)
		{
			float f = m_vBasic.x - transform.position.x;
			float fDist = Mathf.Abs(f);
			m_bScroll = true;
			m_fScrollSpeed = fDist / fTime;
		}
	}

	/// <summary>
	/// Moves toward m_vBasic each frame. Once it reaches or passes the target, it snaps exactly
	/// onto it, which lets Update's equality test against FIRST_POSITION succeed. Arriving on page
	/// 6 plays the update notice, and any other page stops it.
	/// </summary>
	private void UpdateScroll()
	{
		if (m_bScroll)
		{
			Vector3 vPos = transform.position;
			vPos.x += m_fScrollSpeed * Time.deltaTime * (float)m_iDir;
			// The test depends on direction: moving right stops at x >= target, and moving left or
			// not moving stops at x <= target.
			if (((m_iDir <= 0) ? (vPos.x <= m_vBasic.x) : (vPos.x >= m_vBasic.x)) ? true : false)
			{
				m_bScroll = false;
				vPos.x = m_vBasic.x;
				if (m_iObjective == 6)
				{
					m_objUpdateNotice.SendMessage("Play");
				}
				else
				{
					m_objUpdateNotice.SendMessage("Stop");
				}
			}
			transform.position = vPos;
		}
	}

	private void LateSetPopUp()
	{
		SetScript(true);
	}

	/// <summary>
	/// Shows one queued popup per call, disabling input and marking its indicator. Only the three
	/// handled categories open anything, and any other dequeued value is dropped. With the queue
	/// empty, input is enabled and either the app ad or the bubble bonus may follow, with the ad
	/// taking priority.
	/// </summary>
	private void SetPopUp()
	{
		if (0 < m_arrPopUp.Count)
		{
			POPUP_CATEGORY ePopUp = (POPUP_CATEGORY)(int)m_arrPopUp[0];
			m_arrPopUp.RemoveAt(0);
			if (ePopUp == POPUP_CATEGORY.POPUP_EVENTSUPPLY)
			{
				SetScript(false);
				m_objPopUpManager.CreatePopUp(ePopUp, gameObject, string.Empty);
				GameSetting.instance.SetIndicate("INDICATE_SUPPLY", true);
			}
			if (ePopUp == POPUP_CATEGORY.POPUP_EVENTHOTTIME)
			{
				SetScript(false);
				m_objPopUpManager.CreatePopUp(ePopUp, gameObject, string.Empty);
				GameSetting.instance.SetIndicate("INDICATE_HOTTIME", true);
			}
			if (ePopUp == POPUP_CATEGORY.POPUP_DAILYQUEST)
			{
				SetScript(false);
				m_objPopUpManager.CreatePopUp(ePopUp, gameObject, string.Empty);
				GameSetting.instance.SetIndicate("INDICATE_DAILYQUEST", true);
			}
		}
		else
		{
			SetScript(true);
			if (GameManager.instance.AppADLoad)
			{
				SetAppADState();
			}
			else if (GameSetting.instance.CanIndicate("INDICATE_ZOOZOOBUBBLE") && GameManager.instance.ZooZooBubbleEventPackage)
			{
				GameSetting.instance.SetIndicate("INDICATE_ZOOZOOBUBBLE", true);
				SetZooZooBubblePopUp();
			}
		}
	}

	/// <summary>
	/// SetScript(true) fills the popup queue before SetPopUp reads it. Reversing these two calls
	/// would leave the queue empty.
	/// </summary>
	private void StartMenu()
	{
		Init();
		SetScript(true);
		SetPopUp();
	}

	/// <summary>
	/// Looks up the first SelectManagerScript on this object to enable or disable it. Enabling
	/// appends categories without checking for existing entries, so repeated calls can queue the
	/// same popup more than once.
	/// </summary>
	private void SetScript(bool bOn)
	{
		SelectManagerScript sSelectManager = GetComponent("SelectManagerScript") as SelectManagerScript;
		sSelectManager.enabled = bOn;
		if (bOn)
		{
			if (GameSetting.instance.CanIndicate("INDICATE_SUPPLY"))
			{
				m_arrPopUp.Add(POPUP_CATEGORY.POPUP_EVENTSUPPLY);
			}
			if (GameSetting.instance.CanIndicate("INDICATE_HOTTIME"))
			{
				m_arrPopUp.Add(POPUP_CATEGORY.POPUP_EVENTHOTTIME);
			}
			else if (GameSetting.instance.HOTTIMETITLE && GameManager.instance.CanEventHotTimePopup)
			{
				m_arrPopUp.Add(POPUP_CATEGORY.POPUP_EVENTHOTTIME);
			}
			if (GameSetting.instance.CanIndicate("INDICATE_DAILYQUEST"))
			{
				m_arrPopUp.Add(POPUP_CATEGORY.POPUP_DAILYQUEST);
			}
		}
	}

	private void StarNextLevel(string strNextScene)
	{
		StartCoroutine(GameSetting.instance.NextLevel(gameObject, strNextScene));
	}

	private void OnStart()
	{
		m_objControlBar.SendMessage("SetScript", true);
	}

	private void SetGunInformation(GameObject objGun)
	{
		SetState(SelectState.SelectGun);
		m_objPopUpGunInfo.SendMessage("SetScript", true);
		m_objPopUpGunInfo.SendMessage("OnStart", objGun);
	}

	/// <summary>
	/// In the current set (Set - 1), groups 0..3 are scanned. Each unfinished objective with iKind
	/// 7 succeeds once that set's purchase count reaches iValue1. For example, with iValue1 3 and 3
	/// guns bought, it succeeds and a notification is sent.
	/// </summary>
	private void ObjectiveUnLock()
	{
		int iPurchaseCount = GameManager.instance.GetGunPurchaseCount(GameManager.instance.Set - 1);
		for (int i = 0; i < 4; i++)
		{
			ArrayList arrayObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, i);
			for (int j = 0; j < arrayObjective.Count; j++)
			{
				ObjectiveData objectiveData = (ObjectiveData)arrayObjective[j];
				if (objectiveData.iKind != 7)
				{
					continue;
				}
				if (objectiveData.Success)
				{
					continue;
				}
				if (objectiveData.iValue1 <= iPurchaseCount)
				{
					objectiveData.Success = true;
					m_objObjective.SendMessage("NotificationObjective", Language.Get(objectiveData.AddressStr));
				}
			}
		}
		ObjectiveAllUnlock();
		SetObjective();
	}

	private void ObjectiveAllUnlock()
	{
		ArrayList[] arrTotal = GameManager.instance.TotalObjective();
		int iPurchaseCount = 0;
		// iPurchaseCount is cumulative, so objectives in set i are compared with guns bought in sets 0..i
		// rather than in set i alone.
		for (int i = 0; i < arrTotal.Length; i++)
		{
			iPurchaseCount += GameManager.instance.GetGunPurchaseCount(i);
			ArrayList arrSet = arrTotal[i];
			for (int j = 0; j < arrSet.Count; j++)
			{
				ArrayList arrGroup = (ArrayList)arrSet[j];
				for (int k = 0; k < arrGroup.Count; k++)
				{
					ObjectiveData objectiveData = (ObjectiveData)arrGroup[k];
					if (objectiveData.iKind != 8)
					{
						continue;
					}
					if (objectiveData.Success)
					{
						continue;
					}
					if (objectiveData.iValue1 <= iPurchaseCount)
					{
						objectiveData.Success = true;
						m_objObjective.SendMessage("NotificationObjective", Language.Get(objectiveData.AddressStr));
					}
				}
			}
		}
		// Receives the purchase total summed over every set in the loop above, and announces any
		// count above zero.
		int iCollect = GameManager.instance.ReportGunCollect(iPurchaseCount);
		if (0 < iCollect)
		{
			m_objObjective.SendMessage("NotificationAchievement", iCollect.ToString() + " " + Language.Get("achieve_guncollect"));
		}
	}

	/// <summary>
	/// All objectives in the list for group -1 of the current set are checked. If every one has
	/// succeeded and the current group has no medal, the medal popup opens. The reward comes from
	/// the first objective: its GP if positive, otherwise its experience.
	/// </summary>
	private void SetObjective()
	{
		bool bAllSuccess = true;
		ArrayList arrayObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
		for (int i = 0; i < arrayObjective.Count; i++)
		{
			ObjectiveData objectiveData = (ObjectiveData)arrayObjective[i];
			if (!objectiveData.Success)
			{
				bAllSuccess = false;
			}
		}
		if (bAllSuccess)
		{
			int iSet = GameManager.instance.Set - 1;
			int currentGroupNum = GameManager.instance.GetCurrentGroupNum(iSet);
			if (!GameManager.instance.HasMedal(iSet, currentGroupNum))
			{
				m_objPopUpMedal.SendMessage("SetControl", gameObject);
				m_objPopUpMedal.SendMessage("SetScript", true);
				SetScript(false);
				ObjectiveData sFirstObjective = (ObjectiveData)arrayObjective[0];
				if (0 < sFirstObjective.iGp)
				{
					GameManager.instance.Gp += sFirstObjective.iGp;
				}
				else if (0 < sFirstObjective.iExp)
				{
					GameManager.instance.UserExp += sFirstObjective.iExp;
				}
			}
		}
	}

	/// <summary>
	/// Records the gun and page and saves the position before any popup opens. Guns with a cash
	/// price, or pages whose item 17 is purchased, go straight to the info popup. Otherwise the
	/// previous set needs at least one purchase, and CompleteLevel must pass. For example, category
	/// 3 checks set index 1 and names set 2 in the message.
	/// </summary>
	private void PressedGun(GameObject objHit)
	{
		string name = objHit.name;
		GameManager.instance.strGun = name;
		GameManager.instance.Set = m_iObjective;
		m_vLastPosition = m_vBasic;
		GunData gunData = GameManager.instance.GetGunData(name);
		// Category 1 has no previous set, so its count is set to 1 and passes the check.
		int iPrevPurchaseCount = 1;
		if (gunData.iCategory != 1)
		{
			iPrevPurchaseCount = GameManager.instance.GetGunPurchaseCount(gunData.iCategory - 2);
		}
		SItem item = GameManager.instance.GetItem(17, m_iObjective);
		bool purchased = item.Purchased;
		if (gunData.fCashPrice != 0f)
		{
			SetGunInformation(objHit);
		}
		else if (!purchased)
		{
			if (1 > iPrevPurchaseCount)
			{
				audio.clip = m_sndSelect;
				audio.Play();
				int iPrevSet = gunData.iCategory - 1;
				string strMessage = Language.Get("popup_text01") + " " + (iPrevSet).ToString() + Language.Get("popup_text02");
				m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_SETUNLOCK, gameObject, strMessage);
				SetScript(false);
			}
			else if (!GameManager.instance.CompleteLevel(gunData))
			{
				audio.clip = m_sndSelect;
				audio.Play();
				// Difficulty 2 shows popup_text05, and every other difficulty shows popup_text06.
				string strKey = (gunData.iDifficulty != 2) ? "popup_text06" : "popup_text05";
				m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_SETUNLOCK, gameObject, Language.Get(strKey));
				SetScript(false);
			}
			else
			{
				SetGunInformation(objHit);
			}
		}
		else
		{
			SetGunInformation(objHit);
		}
	}

	/// <summary>
	/// Sends PageClose to page_gun01 through page_gun05.
	/// </summary>
	private void SetPageBack()
	{
		for (int i = 1; i <= 5; i++)
		{
			GameObject.Find("page_gun0" + i).gameObject.SendMessage("PageClose");
		}
	}

	private void PressedStore()
	{
		StarNextLevel("Store");
		audio.clip = m_sndSelect;
		audio.Play();
	}

	/// <summary>
	/// If hell gate is locked, a popup explains why. Otherwise a checklist is created as a child of
	/// the main camera at z 20, with this object as its controller. Input is disabled in both
	/// cases.
	/// </summary>
	private void PressedHellGate()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		if (!GameSetting.instance.CanHellGate())
		{
			m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_HELLGATEUNLOCK, gameObject, string.Empty);
			SetScript(false);
		}
		else
		{
			GameObject objCheckList = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Select/Gun_CheckList_UI"));
			objCheckList.transform.parent = Camera.main.transform;
			objCheckList.transform.localPosition = new Vector3(0f, 0f, 20f);
			objCheckList.SendMessage("SetControl", gameObject);
			SetScript(false);
		}
	}

	/// <summary>
	/// The trophy indicator is marked and its badge hidden before the list opens, so the badge
	/// stays hidden on later visits.
	/// </summary>
	private void PressedThropy()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		GameSetting.instance.SetIndicate("INDICATE_TROPHY", true);
		GameObject obj = GameObject.Find("TouchTrophy").gameObject;
		GameManager.instance.SetView(obj, false);
		GameObject objTrophyList = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/TrophyListPopUp"));
		objTrophyList.transform.parent = Camera.main.transform;
		objTrophyList.transform.localPosition = new Vector3(0f, 0f, 10f);
		objTrophyList.SendMessage("SetControl", gameObject);
		SetScript(false);
	}

	/// <summary>
	/// Jumps straight to page 6 from any page. Since no page lies to the right of 6, direction +1
	/// always points toward the target.
	/// </summary>
	private void PressedHellGateMove()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		m_iObjective = 6;
		m_objControlBarScroll.SendMessage("SetNum", m_iObjective);
		Vector3 vTarget = m_vBasic;
		vTarget.x = FIRST_POSITION.x + (float)GameSetting.SCREEN_WIDTH * 6f;
		m_vBasic = vTarget;
		m_iDir = 1;
		Scroll(0.6f);
	}

	private void PressedStat()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		SetScript(false);
		m_objControlBar.SendMessage("PressedStat");
	}

	private void PressedOption()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		SetScript(false);
		m_objControlBar.SendMessage("SetScript", false);
		m_objOption.SendMessage("CreateView", gameObject);
	}

	private void PressedAchievement()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		m_objPopUpAchievement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/Achievementspopup"));
		m_objPopUpAchievement.transform.parent = Camera.main.transform;
		m_objPopUpAchievement.transform.localPosition = new Vector3(0f, 0f, 10f);
		m_objPopUpAchievement.SendMessage("SetControl", gameObject);
		SetScript(false);
	}

	private void PressedGacha()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		SetScript(false);
		m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_GACHA, gameObject, string.Empty);
	}

	private void PressedLeaderBoard()
	{
		audio.clip = m_sndSelect;
		audio.Play();
	}

	private void PressedDataTrans()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		GameObject obj = GameObject.Find("DataTrans_Touch").gameObject;
		GameManager.instance.SetView(obj, false);
	}

	private void PressedLike()
	{
		EtceteraAndroid.showWebView(GameSetting.instance.FACEBOOK_LIKE);
	}

	/// <summary>
	/// Returns to page 0 from any page, scrolling left.
	/// </summary>
	private void PressedHome()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		m_iObjective = 0;
		m_objControlBarScroll.SendMessage("SetNum", m_iObjective);
		Vector3 vTarget = m_vBasic;
		vTarget.x = FIRST_POSITION.x;
		m_vBasic = vTarget;
		m_iDir = -1;
		Scroll(0.6f);
		SetArrowView();
	}

	private void PressedUISimOption()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		GameManager.instance.m_bSelectOption = GameManager.EOption.Option_General;
		SetScript(false);
		m_objOption.SendMessage("CreateView", gameObject);
	}

	private void PressedSound()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		// The toggle is stored in GameManager, and the two icons are swapped to match.
		GameManager.instance.SoundOnOFF = !GameManager.instance.SoundOnOFF;
		SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
	}

	private void EventBudda()
	{
		SetScript(false);
		m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_EVENTBUDDA, gameObject, string.Empty);
	}

	private void PressedDailyQuest()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		SetScript(false);
		m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_DAILYQUEST, gameObject, string.Empty);
	}

	private void PressedWebFacebook()
	{
		EtceteraAndroid.showWebView(GameSetting.instance.FACEBOOK_LIKE);
	}

	/// <summary>
	/// A Began phase records the touch start. A Moved phase drags the strip from m_vBasic, clamped
	/// to [MAX_LEFT_X, MAX_RIGHT_X]. An Ended phase either treats the touch as a tap or snaps to a
	/// page.
	/// </summary>
	private void UpdateInput()
	{
		if (0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				m_fDeltaX = 0f;
				m_vTouch = touch.position;
				m_fTouchTime = m_fTime;
				m_bTouch = true;
			}
			if (touch.phase == TouchPhase.Moved)
			{
				if (m_bTouch)
				{
					m_fDeltaX = touch.position.x - m_vTouch.x;
					// Converts the pixel offset into a world offset through the camera. With the
					// camera in its usual orientation, moving the finger right lowers the strip's
					// x.
					Vector3 vDrag = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f)) - Camera.main.ScreenToWorldPoint(new Vector3(m_fDeltaX, 0f, 0f));
					Vector3 vPos = m_vBasic;
					vPos.x += vDrag.x;
					if (MAX_LEFT_X > vPos.x)
					{
						vPos.x = MAX_LEFT_X;
					}
					if (MAX_RIGHT_X < vPos.x)
					{
						vPos.x = MAX_RIGHT_X;
					}
					transform.position = vPos;
				}
				else
				{
					m_fDeltaX = 0f;
					m_vTouch = touch.position;
					m_fTouchTime = m_fTime;
					m_bTouch = true;
				}
			}
			if (touch.phase == TouchPhase.Ended)
			{
				if (m_bTouch)
				{
					m_bTouch = false;
				}
				else
				{
					return;
				}
				float f = transform.position.x - m_vBasic.x;
				// A tap requires the strip to be within 6 units of rest on both x and y. Larger
				// offsets count as a drag.
				if (6f > Mathf.Abs(f) && 6f > Mathf.Abs(transform.position.y - m_vBasic.y))
				{
					RaycastHit hitInfo;
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray, out hitInfo))
					{
						string name = hitInfo.collider.gameObject.name;
						// A gun tag and the name checks below are separate, so a tagged object
						// whose name matches a case runs both.
						if (hitInfo.collider.CompareTag("Ui_Gun"))
						{
							PressedGun(hitInfo.collider.gameObject);
						}
						switch (name)
						{
						case "title_store":
							PressedStore();
							break;
						case "btnHellGate":
							PressedHellGate();
							break;
						case "UI_Trophy":
							PressedThropy();
							break;
						case "btnMoveHellGate":
							PressedHellGateMove();
							break;
						case "title_stats":
							PressedStat();
							break;
						case "title_option":
							PressedOption();
							break;
						case "title_achievements":
							PressedAchievement();
							break;
						case "title_leaderboards":
							PressedLeaderBoard();
							break;
						case "title_sound_off":
							PressedSound();
							break;
						case "title_Gacha":
							PressedGacha();
							break;
						case "title_Editor2":
							StarNextLevel("Test");
							break;
						case "DataTrans":
							PressedDataTrans();
							break;
						case "title_Facebook":
							PressedWebFacebook();
							break;
						case "Like":
							PressedLike();
							break;
						case "FacebookLike":
							PressedWebFacebook();
							GameSetting.instance.SetIndicate("INDICATE_FACEBOOKLIKE", true);
							GameManager.instance.SetView(hitInfo.collider.gameObject, false);
							break;
						case "UI_DailyQuest":
							PressedDailyQuest();
							break;
						case "Rate":
							GameSetting.instance.AskForReview();
							break;
						case "UI_sim_option":
							PressedUISimOption();
							break;
						case "btnTitle":
							PressedHome();
							break;
						}
						if ("title_FeedBack" == name)
						{
							EtceteraAndroid.showEmailComposer("feedback@studio.example", "KILL ZOMIBE JAKARTA FEEDBACK(Android)", string.Empty, true);
						}
						if ("btnHotTime" == name)
						{
							SetScript(false);
							audio.clip = m_sndSelect;
							audio.Play();
							m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_EVENTHOTTIME, gameObject, string.Empty);
						}
						if ("btnRemoveAD" == name)
						{
							GameSetting.instance.m_iMissionImteAD = 14;
							GameSetting.instance.m_bMissionItemAD = true;
							PressedStore();
						}
						if ("btnUpdateNews" == name)
						{
							SetScript(false);
							audio.clip = m_sndSelect;
							audio.Play();
							m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_EVENTUPDATENEWS, gameObject, string.Empty);
						}
						if ("Arrow_Left" == name)
						{
							ArrowMove(-1);
						}
						if ("Arrow_Right" == name)
						{
							ArrowMove(1);
						}
						// Any raycast hit returns here, so a tap never scrolls. A miss falls
						// through to the snap below, which pulls the strip back.
						return;
					}
				}
				// Keeps m_vBasic's y equal to the strip's, so later drags built from m_vBasic
				// don't shift it vertically.
				m_vBasic.y = transform.position.y;
				float fDist = Mathf.Abs(f);
				// The page changes after a drag of more than half a screen, or a quick fling of
				// over 80 units within 0.8 seconds. For example, with SCREEN_WIDTH 480, f = -300
				// exceeds 240, so MoveScorll goes one page left.
				if (fDist > (float)GameSetting.SCREEN_WIDTH / 2f)
				{
					MoveScorll(f);
				}
				else if (m_fTime < m_fTouchTime + 0.8f && fDist > 80f)
				{
					MoveScorll(f);
				}
				else
				{
					// Springs back to the current page, pointing m_iDir toward m_vBasic.
					m_iDir = ((!(m_vBasic.x <= transform.position.x)) ? 1 : (-1));
				}
				Scroll(0.15f);
			}
		}
		// On Android, Unity reports the back key as Escape, which opens the quit dialog.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EtceteraAndroid.showAlert(Language.Get("popup_quit"), Language.Get("popup_quittext"), Language.Get("popup_quityes"), Language.Get("popup_quitno"));
		}
	}

	private void Update()
	{
		// Compares the whole position, so the ad shows only when y and z also match exactly.
		if (FIRST_POSITION == transform.position)
		{
			GameSetting.instance.ViewAdPopCorn(POPICORN_X, POPICORN_Y);
		}
		else
		{
			GameSetting.instance.UnViewAdPopCorn();
		}
		m_fTime += Time.deltaTime;
		// Each frame either scrolls or reads input, never both.
		if (m_bScroll)
		{
			UpdateScroll();
		}
		else
		{
			UpdateInput();
		}
	}

	/// <summary>
	/// Steps one page in the sign's direction. A positive offset moves to the next page and target
	/// x + SCREEN_WIDTH, clamped to the limits. The index itself is not clamped here.
	/// </summary>
	private void MoveScorll(float fDifValue)
	{
		m_iDir = ((0f < fDifValue) ? 1 : (-1));
		m_iObjective += m_iDir;
		m_objControlBarScroll.SendMessage("SetNum", m_iObjective);
		// Page 0 has no set number, so SetSetNum is only sent for other pages.
		if (m_iObjective != 0)
		{
			m_objControlBar.SendMessage("SetSetNum", m_iObjective);
		}
		Vector3 vTarget = m_vBasic + new Vector3((float)GameSetting.SCREEN_WIDTH * (float)m_iDir, 0f);
		if (MAX_LEFT_X > vTarget.x)
		{
			vTarget.x = MAX_LEFT_X;
		}
		if (MAX_RIGHT_X < vTarget.x)
		{
			vTarget.x = MAX_RIGHT_X;
		}
		m_vBasic = vTarget;
		if (m_iObjective == 0)
		{
			m_objControlBar.SendMessage("SetMove", true);
		}
		else if (m_iObjective == 6)
		{
			m_objControlBar.SendMessage("SetMove", true);
		}
		else
		{
			m_objControlBar.SendMessage("SetMove", false);
		}
		SetArrowView();
	}

	private void SetButton(GameObject[] arrButton, bool bOn)
	{
		if (bOn)
		{
			arrButton[0].renderer.enabled = false;
			arrButton[1].renderer.enabled = true;
		}
		else
		{
			arrButton[0].renderer.enabled = true;
			arrButton[1].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Grants 20000 GP and sets CompleteRateBonus. It plays the bonus animation on a copy of
	/// m_objFeedBonus, which is destroyed after 2 seconds.
	/// </summary>
	private void SetZooZooBubblePopUp()
	{
		GameManager.instance.CompleteRateBonus = true;
		GameObject objBonus = (GameObject)UnityEngine.Object.Instantiate(m_objFeedBonus);
		ExText txtMessage = objBonus.transform.FindChild("Animation").transform.FindChild("Text_Message").GetComponent<ExText>();
		GameObject objItem = objBonus.transform.FindChild("Animation").transform.FindChild("UI_Item").gameObject;
		string strTexture = "Textures/Supply/UI_supplies_03";
		txtMessage.SetText("20000 GP");
		Texture2D mainTexture = (Texture2D)Resources.Load(strTexture);
		objItem.renderer.material.mainTexture = mainTexture;
		objBonus.animation.Play("FeedBonus");
		GameManager.instance.Gp += 20000;
		UnityEngine.Object.Destroy(objBonus, 2f);
	}

	/// <summary>
	/// Ignored when going left on page 0 or right on page 6. The target is computed from the page
	/// index, so page 2 rests at FIRST_POSITION.x + 2 * SCREEN_WIDTH, whatever the current offset.
	/// </summary>
	private void ArrowMove(int iDir)
	{
		if ((m_iObjective != 0 || iDir != -1) && (m_iObjective != 6 || iDir != 1))
		{
			m_iDir = iDir;
			m_iObjective += iDir;
			Vector3 vTarget = m_vBasic;
			vTarget.x = FIRST_POSITION.x + (float)GameSetting.SCREEN_WIDTH * (float)m_iObjective;
			m_vBasic = vTarget;
			m_objControlBarScroll.SendMessage("SetNum", m_iObjective);
			if (m_iObjective != 0)
			{
				m_objControlBar.SendMessage("SetSetNum", m_iObjective);
			}
			Scroll(0.15f);
			if (m_iObjective == 0)
			{
				m_objControlBar.SendMessage("SetMove", true);
			}
			else if (m_iObjective == 6)
			{
				m_objControlBar.SendMessage("SetMove", true);
			}
			else
			{
				m_objControlBar.SendMessage("SetMove", false);
			}
			SetArrowView();
		}
	}

	/// <summary>
	/// The left arrow pulses if any earlier set other than set 1 is playable. The right arrow
	/// pulses if a later set is playable and the set before it has at least one gun bought. Page 0
	/// shows no arrows, page 6 shows only the left one, and other pages show both. bSetView false
	/// hides both at the end.
	/// </summary>
	private void SetArrowView(bool bSetView = true)
	{
		GameObject objArrowLeft = transform.FindChild("Arrow_Left").gameObject;
		GameObject objArrowRight = transform.FindChild("Arrow_Right").gameObject;
		bool bLeftPlay = false;
		bool bRightPlay = false;
		for (int i = 1; i <= 5; i++)
		{
			bool setPlayState = GameManager.instance.GetSetPlayState(i);
			if (m_iObjective == 0)
			{
				bLeftPlay = false;
				bRightPlay = false;
			}
			else if (i < m_iObjective)
			{
				if (setPlayState && i != 1)
				{
					bLeftPlay = true;
				}
			}
			else
			{
				// In this branch i >= m_iObjective, so the condition only skips the current page
				// itself.
				if (m_iObjective == i || i <= m_iObjective)
				{
					continue;
				}
				// Index i - 2 is the zero-based index of set i - 1, the set just before i.
				int gunPurchaseCount = GameManager.instance.GetGunPurchaseCount(i - 2);
				if (setPlayState && 1 <= gunPurchaseCount)
				{
					bRightPlay = true;
				}
			}
		}
		if (bLeftPlay)
		{
			objArrowLeft.animation.Play();
		}
		else
		{
			objArrowLeft.animation.Stop();
		}
		if (bRightPlay)
		{
			objArrowRight.animation.Play();
		}
		else
		{
			objArrowRight.animation.Stop();
		}
		if (m_iObjective == 0)
		{
			GameManager.instance.SetView(objArrowLeft, false);
			GameManager.instance.SetView(objArrowRight, false);
		}
		else if (m_iObjective == 6)
		{
			GameManager.instance.SetView(objArrowLeft, true);
			GameManager.instance.SetView(objArrowRight, false);
		}
		else
		{
			GameManager.instance.SetView(objArrowLeft, true);
			GameManager.instance.SetView(objArrowRight, true);
		}
		if (!bSetView)
		{
			GameManager.instance.SetView(objArrowLeft, false);
			GameManager.instance.SetView(objArrowRight, false);
		}
	}

	/// <summary>
	/// Calls Change on every SelectGunScript under the page object named page_gun0 followed by the
	/// current page index.
	/// </summary>
	private void SetUnlock()
	{
		string name = "page_gun0" + this.m_iObjective;
		GameObject objPage = GameObject.Find(name).gameObject;
		SelectGunScript[] componentsInChildren = objPage.transform.GetComponentsInChildren<SelectGunScript>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].Change();
		}
	}
}
