/*
 * Runs the in-game store screen: a strip of 15 item slots that the player scrolls sideways, buys
 * or equips items from, plus a queue of result popups shown one at a time. Start builds the slots,
 * picks a starting slot and, after a failed mission, turns the run's kills, objectives, daily
 * quest thresholds and sale chance into string tags in a popup queue. SetPopUp shows the
 * highest-priority queued popup and disables this component; it only refreshes the slots and
 * re-enables input once the queue is empty. Update either animates a scroll toward a target
 * position or reads touches, which lead to scrolling, buying, equipping, gacha or leaving the
 * scene.
 */
using UnityEngine;
using System.Collections;

public class StoreManagerScript : MonoBehaviour
{
	/// <summary>
	/// One instance per slot, indexed by slot number; ChangeItem and GetPuchaseItem rely on slot
	/// index N matching ItemData[N] and the name "SlotN".
	/// </summary>
	private GameObject[] m_arrItemSlot = new GameObject[15];
	public AudioClip m_sndSelect;

	// object
	public GameObject m_objSlot;
	public GameObject m_objSlotGacha;
	public GameObject m_objSmallItem;
	public GameObject m_objBarScroll;

	/// <summary>
	/// Queue of popup tags such as "Daily", "Medal" or "RandomSale". Most producers check Contains
	/// first, but SetDaily can add "Daily" more than once, and each SetPopUp pass removes only one
	/// copy.
	/// </summary>
	private ArrayList m_arrPopUp = new ArrayList();
	public PopUpManager m_objPopUpManager;
	/// <summary>
	/// Kill thresholds reached today whose result popup is still pending, oldest first; SetPopUp
	/// consumes index 0 each time it shows the daily popup.
	/// </summary>
	private ArrayList m_arrDailyQuest = new ArrayList();
	private FixedProbability m_cFixedProbability;

	// item
	private float fDeltaX;
	private Vector2 touchPosition;
	/// <summary>
	/// Strip position when the current touch or arrow press began; drags are drawn relative to it
	/// and ButtonScroll aims one slot away from it.
	/// </summary>
	private Vector3 m_vBasePosition;
	/// <summary>
	/// Leftmost and rightmost allowed strip x positions, set in CreateItemSlot; ButtonScroll clamps
	/// every target between them.
	/// </summary>
	private Vector3 m_vLeft;
	private Vector3 m_vRight;
	private Vector3 m_vMove;
	/// <summary>
	/// Distance between neighbouring slots, both when laying them out and when snapping the strip.
	/// </summary>
	private const float ITEM_INTERVAL = 480f;
	private bool m_bScroll;
	/// <summary>
	/// Units per second for the current auto-scroll, chosen so the move takes 0.15 seconds.
	/// </summary>
	private float m_fScrollSpeed;
	/// <summary>
	/// +1 moves the strip right, showing the previous slot; -1 moves it left, showing the next one.
	/// </summary>
	private float m_fDir;
	private Vector3 m_vTarget;
	private float m_fTouchTime;
	private const float POPICORN_X = 85f;
	private const float POPICORN_Y = 52f;
	private SItem[] m_arrItemData;
	private SItem m_Item;
	private SItem m_ItemConsolidationGunDamageUp;
	private SItem m_ItemConsolidationRateofFire;
	/// <summary>
	/// Index of the slot centred on screen, kept in 0..14 by SetCurrentItem.
	/// </summary>
	private int m_iSelectItem;
	/// <summary>
	/// True between a touch Began (or a Moved while no touch was active) and its Ended; a release
	/// without it is ignored.
	/// </summary>
	private bool m_bTouch;
	/// <summary>
	/// World position of the first small icon on the upper bar; later icons step 30 units left from
	/// here.
	/// </summary>
	public Vector3 VSmallITem = new Vector3(367, -21, -12);
	/// <summary>
	/// Only take effect when GameManager reports test mode; see TestPopUp.
	/// </summary>
	public bool bTestDaily;
	public bool bTestGunUpgrade;
	public bool bTestMedal;
	public bool bTestObjectivePopUp;
	public bool bTestRandomSale;
	/// <summary>
	/// Filled in Start after the first ChangeItem, so that first pass sees no shotgun names and
	/// leaves the shotgun slot buyable; later ChangeItem calls count them properly.
	/// </summary>
	private ArrayList m_arrShotGunData = new ArrayList();

	public GameObject m_objPopUpGunUpgrade;
	public GameObject m_objPopUpMedal;
	public GameObject m_objPopUpObjective;
	public GameObject m_objObjective;
	private ArrayList m_arrObjective;
	private ArrayList m_arrSmallItem = new ArrayList();

	// new icon, sale icon, arrow icon (object)
	public GameObject m_objSaleAndNew_L;
	public GameObject m_objSaleAndNew_R;
	public GameObject m_objArrow_Left;
	public GameObject m_objArrow_Right;

	// freecoin
	public GameObject go_FreeCoin;

	/// <summary>
	/// Name of the slot whose buy button was tapped last; PurchaseFunc resolves it to item data.
	/// </summary>
	private string strParentName = string.Empty;

	// ----------------------------------------------

	/// <summary>
	/// Creates the item slot.
	/// </summary>
	private void CreateItemSlot()
	{
		// AutoScroll advances by Time.deltaTime, which is scaled by timeScale, so a zero scale
		// left by an earlier scene would freeze scrolling here.
		Time.timeScale = 1.0f;
		
		Vector3 vPosition = new Vector3(0f, 0f, 0f);
		m_arrItemData = GameManager.instance.ItemData;
		// Each slot sits ITEM_INTERVAL further right than the previous one, e.g. slot 3 at local x
		// = 1440.
		for (int iCount = 0; iCount < 15; iCount++)
		{
			vPosition.x = (iCount * ITEM_INTERVAL);
			GameObject objItem;
			
			// The last slot is the gacha slot from its own prefab and reads no item data; it only
			// gets a position and name.
			if (iCount == 14)
			{
				objItem = (GameObject)Instantiate(m_objSlotGacha);
				m_arrItemSlot[iCount] = objItem;
				objItem.transform.parent = transform;
				objItem.transform.localPosition = vPosition;
				objItem.name = "Slot" + iCount.ToString();
				continue;
			}
			
			SItem sItem = m_arrItemData[iCount];
			objItem = (GameObject)Instantiate(m_objSlot);
			m_arrItemSlot[iCount] = objItem;
			objItem.transform.parent = transform;
			objItem.transform.localPosition = vPosition;
			Transform tItem = objItem.transform.FindChild("StoreItem");
			tItem.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, sItem.iType);
			// The small secondary icon is shown only for items that have one and whose type is
			// none of 10 to 13; otherwise it is hidden.
			if( true == GameSetting.instance.HasSmallIcon(sItem) && 10 != sItem.iType && 11 != sItem.iType && 12 != sItem.iType && 13 != sItem.iType) {
				Transform tItemSmall = objItem.transform.FindChild("StoreItemSmall");
				tItemSmall.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, sItem.iType);
			} else {
				GameManager.instance.SetView(objItem.transform.FindChild("StoreItemSmall").gameObject, false);
			}

			// item new
			if ( iCount == 2 || iCount == 1 )
			{
				GameManager.instance.SetView(objItem.transform.FindChild("img_Best").gameObject, true);
			}
			else if ( iCount != 14 )
			{
				GameManager.instance.SetView(objItem.transform.FindChild("img_Best").gameObject, false);
			}

			// item sale
			switch ((ITEM)iCount)
			{
				case ITEM.ITEM_CAMOU:
					GameManager.instance.SetView(objItem.transform.FindChild("img_50off").gameObject, false);
				break;
				case ITEM.ITEM_GUN_FULL_PACKEGE:
					GameManager.instance.SetView(objItem.transform.FindChild("img_50off").gameObject, false);
				break;
				case ITEM.ITEM_CONSOLIDATION:
					GameManager.instance.SetView(objItem.transform.FindChild("img_50off").gameObject, false);
				break;
				default:
					GameManager.instance.SetView(objItem.transform.FindChild("img_50off").gameObject, false);
					GameManager.instance.SetView(objItem.transform.FindChild("img_New").gameObject, false);
				break;
			}
			
			objItem.name = "Slot" + iCount.ToString();
		}
		
		// The strip is snapped so the selected slot sits at x 240. The leftmost bound is 240 - 480
		// * 14 = -6480, which centres slot 14.
		m_vRight = new Vector3(240f, -168f, -1f);
		m_vLeft = m_vRight;		
		m_vLeft.x -= (ITEM_INTERVAL * 14f);
	}
	
	/// <summary>
	/// Sets the current item.
	/// </summary>
	private void SetCurrentItem()
	{
		// Clamps the index into 0..14 before it is used as an array index, so out-of-range values
		// from ButtonScroll or SetItemPosition stop at the end slots.
		if (0 > m_iSelectItem)
		{
			m_iSelectItem = 0;
		}
		if (14 <= m_iSelectItem)
		{
			m_iSelectItem = 14;
		}
		m_Item = m_arrItemData[m_iSelectItem];
		// The scroll bar gets the index as a message, so its indicator follows every selection
		// change.
		m_objBarScroll.SendMessage("SetNum", m_iSelectItem);
		// The per-item flags choose which sale/new markers and arrows appear; iron bullet hides
		// the left arrow and coupon hides the right one, while all others keep both arrows.
		switch((ITEM)m_iSelectItem)
		{
			case ITEM.ITEM_CAMOU:				SetSaleAndNewArrow(false, true);			break;
			case ITEM.ITEM_GP_PLUS:				SetSaleAndNewArrow(false, true);			break;
			case ITEM.ITEM_SHOTGUN:				SetSaleAndNewArrow(false, true);			break;
			case ITEM.ITEM_IRON_BULLET:			SetSaleAndNewArrow(false, true, false);		break;
			case ITEM.ITEM_CONSOLIDATION:		SetSaleAndNewArrow(true, true);				break;
			case ITEM.ITEM_GUN_FULL_PACKEGE:	SetSaleAndNewArrow(true, true);				break;
			case ITEM.ITEM_CONPON:				SetSaleAndNewArrow(true, false, true, false);				break;
			default:							SetSaleAndNewArrow(false, true);			break;
		}
	}
	
	/// <summary>
	/// Sets the sale and new arrow.
	/// </summary>
	/// <param name='bLeft'>
	/// If set to <c>true</c> left onoff.
	/// </param>
	/// <param name='bRight'>
	/// If set to <c>true</c> right onoff.
	/// </param>
	/// <param name='bArrowLeft'>
	/// If set to <c>true</c> arrow left onoff.
	/// </param>
	/// <param name='bArrowRight'>
	/// If set to <c>true</c> arrow right onoff.
	/// </param>
	private void SetSaleAndNewArrow(bool bLeft, bool bRight, bool bArrowLeft = true, bool bArrowRight = true)
	{
		GameManager.instance.SetView(m_objSaleAndNew_L, bLeft);
		GameManager.instance.SetView(m_objSaleAndNew_R, bRight);
		GameManager.instance.SetView(m_objArrow_Left, bArrowLeft);
		GameManager.instance.SetView(m_objArrow_Right, bArrowRight);
	}
	
	/// <summary>
	/// Checks the daily quest.
	/// </summary>
	private void SetDaily()
	{
		// Runs at most once while a "Daily" tag is queued; DailyQuestDayCheck is called first so
		// the kill counters it reads are current for today.
		if(false == m_arrPopUp.Contains("Daily")) {
			// 일일 퀘스트 달성 체크
			GameManager.instance.DailyQuestDayCheck();
			int TodayTotalKill = GameManager.instance.TodayTotalKill;
			int BeforTodayTotalKill = GameManager.instance.BeforTodayTotalKill;
			int[] nQ = new int[3];
			nQ[0] = 300;
			nQ[1] = 600;
			nQ[2] = 1000;
			// A threshold counts only if today's kills passed it and the count before this run had
			// not. Example: before 250, today 650 queues 300 and 600 and adds "Daily" twice,
			// giving two daily popups in a row.
			for(int i=0; i<3; i++) {
				if(TodayTotalKill>=nQ[i] && BeforTodayTotalKill < nQ[i]) {
					// 달성된게 있지만, 퀘스트를 체크 하지 못한 상태.
					m_arrDailyQuest.Add(nQ[i]);
					m_arrPopUp.Add("Daily");
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the random sale.
	/// </summary>
	private void SetRandomSale()
	{
		// 랜덤 세일
		if (GameManager.instance.EventSaleCount == 9)
		{
			GameManager.instance.EventSaleCount += 1;
			m_arrPopUp.Add("RandomSale");
		}
		else if (10 <= GameManager.instance.EventSaleCount)
		{
			if (m_cFixedProbability.NextProb())
			{
				m_arrPopUp.Add("RandomSale");
			}
		}
		else
		{
			GameManager.instance.EventSaleCount += 1;
		}
	}

	/// <summary>
	/// Tests the popup.
	/// </summary>
	private void TestPopUp()
	{
		// 테스트 함수
		if (GameManager.instance.Test())
		{
			if (bTestDaily)
			{
				if (false == m_arrPopUp.Contains("Daily")) { m_arrPopUp.Add("Daily"); }
			}

			if (bTestGunUpgrade)
			{
				if (false == m_arrPopUp.Contains("LevelUp")) { m_arrPopUp.Add("LevelUp"); }
			}

			if (bTestMedal)
			{
				if (false == m_arrPopUp.Contains("Medal")) { m_arrPopUp.Add("Medal"); }
			}

			if (bTestObjectivePopUp)
			{
				if (false == m_arrPopUp.Contains("Objective")) { m_arrPopUp.Add("Objective"); }
			}

			if (bTestRandomSale)
			{
				if (false == m_arrPopUp.Contains("RandomSale")) { m_arrPopUp.Add("RandomSale"); }
			}
		}
	}

	// ----------------------------------------------

	private void Start()
	{
		// Both consolidation items are fetched before CreateItemSlot because ChangeItem, called
		// next, reads their Purchased state.
		m_ItemConsolidationRateofFire = GameManager.instance.GetItem((int)ITEM.ITEM_CONSOLIDATION, 1);
		m_ItemConsolidationGunDamageUp = GameManager.instance.GetItem((int)ITEM.ITEM_CONSOLIDATION, 2);

		CreateItemSlot();
		ChangeItem();
		m_bScroll = false;
		// SetItemPosition overwrites this index; m_vBasePosition is captured only after it has
		// moved the strip to the chosen slot.
		m_iSelectItem = 0;
		SetItemPosition();
		m_vBasePosition = transform.position;
		m_bTouch = false;
		
		m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
		// After a successful mission the Revenge button is hidden and no results are processed.
		// After a failed one the run's kills are added to the gun before the popups are worked
		// out.
		if (false == GameManager.instance.m_bMissionFailed)
		{
			GameObject objRestore = GameObject.Find("Revenge").gameObject;
			
			GameManager.instance.SetView(objRestore, false);
		}
		else
		{
			m_cFixedProbability = new FixedProbability();
			// Prepared here because SetRandomSale, called only from this branch, is its one user.
			m_cFixedProbability.Init("Event_On_Sale", 5, 100, 22);

			// 총기레벨
			GunData gunData = GameManager.instance.GetGunData(string.Empty);
			int iKill = ZombieManagerScript.ResultGameData.iCountZombieKill;	// 획득한 킬수
			// LoadKill must run before TotalKill is read, or the old level and new total would use
			// a stale count.
			gunData.LoadKill();
			int iTotalKill = gunData.TotalKill + iKill;	// 누적킬수
			int iOldLevel = gunData.GetLevel(gunData.TotalKill);	// 이전레벨
			int iNowLevel = gunData.GetLevel(iTotalKill);	// 현재레벨
			
			// 총기레벨업E
			if (iOldLevel < iNowLevel && false == m_arrPopUp.Contains("LevelUp"))
			{
				m_arrPopUp.Add("LevelUp");
			}
			// The new total is saved only after the old level was computed from the previous
			// TotalKill.
			gunData.TotalKill = iTotalKill;
			gunData.SaveTotalKill();
			ObjectiveGunLevel(iNowLevel);
			
			// 목표전시
			if(GameSetting.instance.OBJECTIVE_CLEAR )
			{
				if (false == m_arrPopUp.Contains("Objective"))
				{
					m_arrPopUp.Add("Objective");
				}
				GameSetting.instance.OBJECTIVE_CLEAR = false;
			}
			SetDaily();
			SetRandomSale();
		}
		
		m_arrShotGunData.Add("M1014");
		m_arrShotGunData.Add("M870");
		m_arrShotGunData.Add("SPAS-12");
		m_arrShotGunData.Add("AN-94");
	
		// The order matters: every producer has queued its tags before SetPopUp shows the first
		// one.
		SetObjective();
		ChangeUserMp();
		TestPopUp();
		SetPopUp();
	}
	
	/////
	/// // 앱 광고 텍스트를 받아오기
	/// app AD
	private void SetAppADState()
	{
		StartCoroutine (GetAppADState());
	}
	
	/// <summary>
	/// Asks the server whether an app ad is active for this market. The ad is shown only when the
	/// JSON reply's Result is true and the PlayerPrefs int keyed by its Id is still 0; then the
	/// image is downloaded and placed in a popup with localized text lines.
	/// </summary>
	private IEnumerator GetAppADState()
	{
		string strMarket = string.Empty;
		bool bAppADState = false;
		System.Collections.ArrayList arrADText = GameManager.instance.GetADTextx(Language.CurrentLanguage().ToString());
		
		strMarket = "Google";
		
		
		WWWForm form = new WWWForm();
		form.AddField("Category", "gunzombie." + strMarket);
		
		string strAdress = "http://203.0.113.10:8080/";
		WWW www = new WWW(strAdress + "AppADState.aspx" , form);
		yield return www;
		
		// Any request error leaves bAppADState false, so nothing is shown and the second download
		// is skipped.
		if (null == www.error)
		{
			// 받아온 텍스트 파싱
			System.Collections.Generic.Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
			
			if(bool.TrueString == dic["Result"].ToString() && 0 == PlayerPrefs.GetInt(dic["Id"].ToString(), 0)) {
				bAppADState = true;	
			}
		}
		
		if (true == bAppADState )
		{
			WWW wwwTexture = new WWW(strAdress + "images/AD" + strMarket + ".png");
			yield return wwwTexture;
			if (null == wwwTexture.error)
			{
				//AD Instantiate start
				GameObject oSelectAD = (GameObject)Instantiate(Resources.Load("Common/PopUp/UI_AppAD"));

				// 광고 텍스쳐 세팅
				GameObject objTexture = oSelectAD.transform.FindChild("TextureAppAD").gameObject;
				objTexture.renderer.material.mainTexture = wwwTexture.texture;
				GameSetting.instance.DestoryAd();

				// 광고 텍스트 세팅
				if (null != arrADText)
				{
					// Fills Text_0, Text_1 and so on in list order; the popup prefab needs one
					// such child for every entry in arrADText.
					int iCount = 0;
					while (iCount < arrADText.Count)
					{
						oSelectAD.transform.FindChild("Text_" + iCount.ToString()).GetComponent<ExText>().SetText(arrADText[iCount].ToString());
						iCount++;
					}
				}
				
				// Input is disabled while the ad popup is up; the popup gets this object through
				// SetControl.
				SetScript(false);
				oSelectAD.SendMessage("SetControl", gameObject);
			}
		}
	}

	/// <summary>
	/// Changes the small item.
	/// </summary>
	private void ChanageSmalItem()
	{
		// Icons from the previous refresh are destroyed first, because every ChangeItem call
		// rebuilds the whole upper bar.
		if(0 < m_arrSmallItem.Count) {
			for(int i=0; i<m_arrSmallItem.Count; i++) {
				GameObject oSmallItem = (GameObject)m_arrSmallItem[i];
				Destroy(oSmallItem);
			}
			m_arrSmallItem.Clear();
		}
		
		SItem[] sItem = GameManager.instance.ItemData;
		int iCount = 0;
		GameObject oTarget = GameObject.Find("Bar_Upper").gameObject;

		// 기본 수류탄
		SItem sTempWeapon = sItem[7];
		CreateSmallIcon(ref iCount, GameManager.instance.Grenade, sTempWeapon, sTempWeapon.iType);
		
		// 기본 불릿 타임
		sTempWeapon = sItem[6];
		CreateSmallIcon(ref iCount, GameManager.instance.BlitTime, sTempWeapon, sTempWeapon.iType);

		// 나머지 아이템
		for( int i = 15; -1 < i ; i-- ) {
			// update
			SItem sData = sItem[i];

			// 연사력강화일 경우
			if( (int)ITEM.ITEM_GUNDAMAGEUP == sData.iType ) {
				SItem sTempItem = GameManager.instance.GetItem((int)ITEM.ITEM_CONSOLIDATION, 2);
				// 구매 하였고, 합급 아이템 장착 되어있는경우
				if( true == sTempItem.Equip ) {
					sData = sTempItem;
					CreateSmallIcon( ref iCount, sData.iId, sData, (int)ITEM.ITEM_GUNDAMAGEUP);
					continue;
				} else if(true == sTempItem.Purchased) {
					// 합급아이템 구매 하였고, 단일아이템 장착되어있질 않다면
					continue;				
				}
			} 
			else if ( (int)ITEM.ITEM_RATEOFFIRE == sData.iType ) {
				SItem sTempItem = GameManager.instance.GetItem( (int)ITEM.ITEM_CONSOLIDATION , 1);
				if( true == sTempItem.Equip ) {
					sData = sTempItem;
					CreateSmallIcon( ref iCount, sData.iId, sData, (int)ITEM.ITEM_RATEOFFIRE);
					continue;
				} else if ( true == sTempItem.Purchased ) {
					continue;
				}
			}
			
			// Shows the current upgrade level of the item, not the base entry; gun-type and
			// package items never get a small icon.
			sData = GameManager.instance.GetLevelUpItem(sData);
			if (false == GameSetting.instance.HasSmallIcon(sData))
			{
				continue;
			}
			if( (int)ITEM.ITEM_SHOTGUN != sData.iType && (int)ITEM.ITEM_CAMOU != sData.iType && (int)ITEM.ITEM_GUN_FULL_PACKEGE != sData.iType && (int)ITEM.ITEM_CONSOLIDATION != sData.iType )
				CreateSmallIcon( ref iCount, sData.iId, sData, sData.iType);
		}
	}

	/// <summary>
	/// Takes iCount by reference so consecutive calls keep stepping left, e.g. the third icon
	/// (iCount 2) lands at x = 367 - 60 = 307. The world position is set before parenting, and the
	/// parent setter keeps world position, so the offset holds.
	/// </summary>
	private void CreateSmallIcon(ref int iCount, int iIConCount, SItem Idata, int iType) {
		GameObject oTarget = GameObject.Find("Bar_Upper").gameObject;
		GameObject oSmallItem = (GameObject)Instantiate(m_objSmallItem);
		Vector3 vPlace = VSmallITem;
		vPlace.x -= iCount * 30f;				// 30픽셀
		oSmallItem.transform.position = vPlace;
		oSmallItem.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, iType);
		oSmallItem.transform.parent = oTarget.transform;
		GameSetting.instance.SetIconCount(Idata, oSmallItem);
		
		m_arrSmallItem.Add(oSmallItem);
		iCount++;
	}

	/// <summary>
	/// Sets the objective. medal
	/// </summary>
	private void SetObjective()
	{
		// 달성 했다면
		bool bSuccess = true;
		// Medal needs every objective of the current set to be a success; an empty list also
		// counts as complete.
		for (int iCount = 0; iCount < m_arrObjective.Count; iCount++)
		{
			ObjectiveData objectiveData = (ObjectiveData)m_arrObjective[iCount];

			if (false == objectiveData.Success)
			{
				bSuccess = false;
			}
		}

		if (bSuccess)
		{
			int iCurrentSet = GameManager.instance.Set - 1;
			int iGroup = GameManager.instance.GetCurrentGroupNum(iCurrentSet);
			// Queued only if that set and group has no medal yet, so a finished set pays its
			// reward once.
			if (false == GameManager.instance.HasMedal(iCurrentSet, iGroup) && false == m_arrPopUp.Contains("Medal"))
			{
				m_arrPopUp.Add("Medal");
			}	
		}
	}
	
	/// <summary>
	/// Sets the pop up.
	/// </summary>
	private void SetPopUp()
	{
		// Shows at most one popup per call, in priority order: Objective, LevelUp, Daily, then
		// Medal and the purchase popups. Each popup disables this component; it is handed this
		// object through SetControl.
		if (0 < m_arrPopUp.Count)
		{
			if (m_arrPopUp.Contains("Objective"))
			{
				m_objPopUpObjective.SendMessage("SetControl", gameObject);
				m_objPopUpObjective.SendMessage("SetScript", true);
				SetScript(false);
				m_arrPopUp.Remove("Objective");
				
				
				return;
			}

			if (m_arrPopUp.Contains("LevelUp"))
			{
				// 총기레벨업T
				m_objPopUpGunUpgrade.SendMessage("SetControl", gameObject);
				m_objPopUpGunUpgrade.SendMessage("SetScript", true);
				SetScript(false);
				m_arrPopUp.Remove("LevelUp");
				return;
			}

			// While a "Daily" tag is queued, the Medal and purchase branches below are not
			// reached. If the tag is queued but no threshold is left, nothing is shown and the tag
			// stays.
			if (m_arrPopUp.Contains("Daily"))
			{
				if (0 < m_arrDailyQuest.Count)
				{
					// The threshold is passed to the popup through GameManager before it is
					// created.
					GameManager.instance.m_iDailyKill = (int)m_arrDailyQuest[0];
					m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_DAILYQUESTRESULT , gameObject, string.Empty);
					m_arrDailyQuest.RemoveAt(0);

					SetScript(false);
					m_arrPopUp.Remove("Daily");
				}
			} else {
				if (m_arrPopUp.Contains("Medal"))
				{
					// 달성 보상(메달) > objectivePopup Script, medal object
					m_objPopUpMedal.SendMessage("SetControl", gameObject);
					m_objPopUpMedal.SendMessage("SetScript", true);
					SetScript(false);
					m_arrPopUp.Remove("Medal");
		
					// 보상 지급
					ObjectiveData objectiveData = (ObjectiveData)m_arrObjective[0];
					if (0 < objectiveData.iGp)
					{
						GameManager.instance.Gp += objectiveData.iGp;
					}
					else if (0 < objectiveData.iExp)
					{
						GameManager.instance.UserExp += objectiveData.iExp;
					}
					
					return;
				}

				if (m_arrPopUp.Contains("BulletTime"))
				{
					GameObject popup = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_BulletTime"));
					popup.SendMessage("SetControl", gameObject);
					popup.SendMessage("SetCamera", Camera.main);
					SetScript(false);
					m_arrPopUp.Remove("BulletTime");
				}
				else if (m_arrPopUp.Contains("Gp"))
				{// gp
					GameObject popup = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
					popup.SendMessage("SetControl", gameObject);
					popup.SendMessage("SetCamera", Camera.main);
					SetScript(false);
					m_arrPopUp.Remove("Gp");
				}
				else if (m_arrPopUp.Contains("Grenade"))
				{
					GameObject popup = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Grenade"));
					popup.SendMessage("SetControl", gameObject);
					popup.SendMessage("SetCamera", Camera.main);
					SetScript(false);
					m_arrPopUp.Remove("Grenade");
				}
				else if (m_arrPopUp.Contains("ShotGun"))
				{
					GameObject popup = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Shotgun"));
					popup.SendMessage("SetControl", gameObject);
					popup.SendMessage("SetCamera", Camera.main);
					SetScript(false);
					m_arrPopUp.Remove("ShotGun");
				} else if (m_arrPopUp.Contains("RandomSale")) {
					m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_RANDOMSALE , gameObject, string.Empty);
					SetScript(false);
					m_arrPopUp.Remove("RandomSale");
				} else if(m_arrPopUp.Contains("Consolidation")) {
					GameObject popup = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Package"));
					popup.SendMessage("SetControl", gameObject);
					popup.SendMessage("SetCamera", Camera.main);
					SetScript(false);
					m_arrPopUp.Remove("Consolidation");					
				}
			}
		}
		else
		{
			ChangeUserMp();
			ChangeItem();
			SetScript(true);
			
			if(GameManager.instance.m_bMissionFailed && GameManager.instance.AppADResult) {
				SetAppADState();
			}
		}
	}
	
	/// <summary>
	/// Objective the gun level.
	/// </summary>
	private void ObjectiveGunLevel(int iLevel)
	{
		// Checks the objectives of groups 0 to 3 of the current set for kind 3. iValue1 is the gun
		// level needed; a non-negative iValue2 additionally needs at least that many guns at that
		// level.
		for( int i = 0 ; i < 4; i++ ) {
			ArrayList arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1 , i);
			for( int j = 0 ; j < arrObjective.Count; j++ ) {
				ObjectiveData sData = (ObjectiveData)arrObjective[j];
				if (3 == sData.iKind)
				{
					// Objectives already met are skipped, so each one announces its notification
					// only once.
					if(sData.Success) {
						continue;
					}
					
					if (sData.iValue1 <= iLevel)
					{
						if(0 <= sData.iValue2) {
							// value 2에 목표치가 저장되어있음
							int iGunLevel = GameManager.instance.GetGunLevelCount(GameManager.instance.Set , sData.iValue1);
							
							if(sData.iValue2 <= iGunLevel) {
								sData.Success = true;
								m_objObjective.SendMessage("NotificationObjective" , Language.Get(sData.AddressStr));
							}
						} else {
							sData.Success = true;
							m_objObjective.SendMessage("NotificationObjective" , Language.Get(sData.AddressStr));
						}
					}
				}
			}//for(
		}//for(
	}
	
	/// <summary>
	/// Sets the control.
	/// </summary>
	/// <param name='bOn'>
	/// If set to <c>true</c> b on.
	/// </param>
	private void SetScript(bool bOn)
	{
		// Turning the component off stops Update and fires OnDisable, removing the purchase
		// listener; turning it on refreshes the slots and removes any ad.
		StoreManagerScript script = GetComponent("StoreManagerScript") as StoreManagerScript;
		script.enabled = bOn;
		
		if (bOn)
		{
			ChangeItem();
			GameSetting.instance.DestoryAd();
		}
	}
	
	/// <summary>
	/// Changes the user mp.
	/// </summary>
	private void ChangeUserMp()
	{
		TextMesh textToChange = GameObject.Find("Text_NumGp").GetComponent<TextMesh>();
		textToChange.text = GameManager.instance.ViewGp.ToString();
	}
	
	/// <summary>
	/// Disabling removes the purchase listener and OnEnable adds it back, so it follows SetScript
	/// while popups open and close.
	/// </summary>
	private void OnDisable()
	{
		GameSetting.instance.UnViewAdPopCorn();
		
		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;
	}

	/// <summary>
	/// Successs the non consumable.
	/// </summary>
	/// <param name='sItem'>
	/// S item.
	/// </param>
	private void SuccesNonConsumable(SItem sItem)
	{
		// 총기세트, 총
		if (sItem.iType == (int)ITEM.ITEM_CAMOU)
		{
			// A gun already owned returns before the item flags are touched. Outside test mode
			// this branch changes no gun data, and only the item is marked bought and equipped.
			GunData gunData = GameManager.instance.GetGunDataItemNumber(sItem.iId);

			if (gunData.Purchase)
			{
				return;
			}
			
			if (GameManager.instance.Test())
			{
				gunData.Purchase = true;
				int iPurchaseCount = GameManager.instance.GetGunPurchaseCount(gunData.iCategory - 1);
				iPurchaseCount++;
				GameManager.instance.SetGunPurchaseCount(gunData.iCategory - 1, iPurchaseCount);
			}
		}
		// 무한 총알
		else if (sItem.iType == (int)ITEM.ITEM_GUN_FULL_PACKEGE)
		{
			// Marks every playable gun as owned and raises each newly owned gun's per-category
			// purchase count, using category - 1 as the index.
			ArrayList arrPlayGun = GameManager.instance.AllPlayGun();
			for (int iGun = 0; iGun < arrPlayGun.Count; iGun++)
			{
				GunData gunData = (GunData)arrPlayGun[iGun];
				if (false == gunData.Purchase)
				{
					int iPurchaseCount = GameManager.instance.GetGunPurchaseCount(gunData.iCategory - 1);	// 총기별 구매리스트로 갯수 파악
					iPurchaseCount++;
					
					gunData.Purchase = true;
					GameManager.instance.SetGunPurchaseCount(gunData.iCategory - 1, iPurchaseCount);
				}
			}
		}
		
		// Any non-consumable reaching here ends up bought and equipped at once.
		sItem.Purchased = true;
		sItem.Equip = true;
	}

	private void ItemPurchaseSuccessful(string transaction)
	{
	}
	
	/// <summary>
	/// Androids the purchase failed event.
	/// </summary>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	private void AndroidPurchaseFailedEvent(string productId)
	{
	}

	/// <summary>
	/// Androids the purchase cancelled event.
	/// </summary>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	private void AndroidPurchaseCancelledEvent(string productId)
	{
	}

	/// <summary>
	/// Androids the purchase succeeded event.
	/// </summary>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	private void AndroidPurchaseSucceededEvent(string productId)
	{
		// Refreshes the slots and the current item after a purchase reported through
		// EventListenerScript, while the listener is attached.
		PurchaseSucceededEvent(productId);
	}
	
	/// <summary>
	/// Purchases the succeeded event.
	/// </summary>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	private void PurchaseSucceededEvent(string productId)
	{
		ChangeItem();
		SetCurrentItem();
	}
	
	/// <summary>
	/// Sets the item position.
	/// </summary>
	private void SetItemPosition()
	{
		// Candidates for the starting slot are consumables and items not yet bought. While the
		// mission-item flag is set every slot is added, so list position equals slot index.
		ArrayList arrPosition = new ArrayList();
		
		for (int iCount = 0; iCount < 15; iCount++)
		{
			SItem sItem = m_arrItemData[iCount];
			
			if (sItem.bConsume)
			{
				arrPosition.Add(iCount);
			}
			// 첫 구매
			else if (GameSetting.instance.m_bMissionItemAD)
			{
				arrPosition.Add(iCount);
			}
			else if( false == sItem.Purchased )
			{
				arrPosition.Add(iCount);
			}
		}
		
		// Requires at least one candidate. A random candidate is used unless the flag names a
		// slot, which must lie in 0..14 and is then used directly; the flag is cleared after one
		// use.
		int iSelectPosition = Random.Range(0, arrPosition.Count);
		if (GameSetting.instance.m_bMissionItemAD)
		{
			iSelectPosition = GameSetting.instance.m_iMissionImteAD;
			GameSetting.instance.m_bMissionItemAD = false;
		}
		
		m_iSelectItem = (int)arrPosition[iSelectPosition];
		Vector3 vBasePos = transform.position;
		// Moving the strip left by 480 per index centres the chosen slot, e.g. slot 4 shifts it
		// 1920 units left.
		vBasePos.x -= (ITEM_INTERVAL * m_iSelectItem);
		transform.position = vBasePos;

		SetCurrentItem();
	}
	
	/// <summary>
	/// 구매 시도(이후 unsetObject scene으로 복귀, 이때 code를 통해 능력치 설정)
	/// </summary>
	private void ItemNonConsume()
	{
		// In test mode the item is granted at once; otherwise a market popup opens whose confirm
		// starts the store purchase, and both of its callbacks re-enable input. An owned item just
		// toggles its equip state.
		if (!m_Item.Purchased)
		{
			if (GameManager.instance.Test())
			{
				SuccesNonConsumable(m_Item);
				ChangeItem();
				SetCurrentItem();
			}
			else
			{
				PopUpManager.SelectMarketPopup(gameObject, Camera.main.transform, ()=>{ GameSetting.instance.PurchaseItem(m_Item.strProductID, string.Empty); SetScript(true);},()=>{SetScript(true);});
			}
		}
		else
		{
			m_Item.Equip = !m_Item.Equip;
		}
	}
	
	/// <summary>
	/// Changes the item.
	/// </summary>
	private void ChangeItem()
	{
		// Data is re-read each time because purchases and upgrades change the item entries; the
		// gacha slot at index 14 is skipped.
		m_arrItemData = GameManager.instance.ItemData;
		for (int iCount = 0; iCount < 15; iCount++)
		{
			if (iCount == 14)
			{
				continue;
			}
			// slot position 가져오가
			SItem sItem = m_arrItemData[iCount];
			GameObject objItem = m_arrItemSlot[iCount];
			
			// Name
			ExText exTextName = objItem.transform.FindChild("Text_ItemName").GetComponent<ExText>();
			// Price
			ExText exTextPrice = objItem.transform.FindChild("Text_ItemPrice").GetComponent<ExText>();
			// Sold out
			objItem.transform.FindChild("Text_SoldOut").renderer.enabled = false;
			// Gp icon
			objItem.transform.FindChild("Gp").renderer.enabled = false;
			
			// 합급아이템이 보여져야 할 상황
			if( sItem.iType == (int)ITEM.ITEM_GUNDAMAGEUP && m_ItemConsolidationGunDamageUp.Purchased) {
				SItem sTempItem = GameManager.instance.GetItem((int)ITEM.ITEM_GUNDAMAGEUP , 10);

				exTextName.SetText(Language.Get(sTempItem.strName));
			} else if(sItem.iType == (int)ITEM.ITEM_RATEOFFIRE && m_ItemConsolidationRateofFire.Purchased ) {
				SItem sTempItem = GameManager.instance.GetItem((int)ITEM.ITEM_RATEOFFIRE , 3);
				exTextName.SetText(Language.Get(sTempItem.strName));
			} else {
				exTextName.SetText(Language.Get(sItem.strName));
			}
			
			if (iCount == (int)ITEM.ITEM_BULLETTIME)
			{
				objItem.transform.FindChild("Gp").renderer.enabled = true;
			}
			exTextPrice.SetText(sItem.strPrice);
			
			// The price text is hidden for consumables.
			GameManager.instance.SetView(objItem.transform.FindChild("Text_ItemPrice").gameObject, !sItem.bConsume);

			// equip display
			GameObject objEquip = objItem.transform.FindChild("Store_Equip").gameObject;
			GameManager.instance.SetView(objEquip, sItem.Equip);
			
			// Gun-type and package slots never show the equip button; shotgun and consolidation
			// also hide their price.
			if (iCount == (int)ITEM.ITEM_SHOTGUN || iCount == (int)ITEM.ITEM_CAMOU || iCount == (int)ITEM.ITEM_CONSOLIDATION || iCount == (int)ITEM.ITEM_GUN_FULL_PACKEGE)
			{
				if (iCount == (int)ITEM.ITEM_SHOTGUN || iCount == (int)ITEM.ITEM_CONSOLIDATION)
				{
					// Price
					objItem.transform.FindChild("Text_ItemPrice").renderer.enabled = false;
				}
				
				GameManager.instance.SetView(objEquip, false);
			}
			
			// amount
			GameObject objText_Amount = objItem.transform.FindChild("Text_Amount").gameObject;
			objText_Amount.renderer.enabled = false;
			
			// equip text
			GameObject objText_Equip = objItem.transform.FindChild("Text_Equip").gameObject;
			objText_Equip.renderer.enabled = false;
			GameObject objText_EquipShadow = objItem.transform.FindChild("Text_EquipShadow").gameObject;
			objText_EquipShadow.renderer.enabled = false;
			
			for (int iAmount = 1; iAmount <= 5; iAmount++)
			{
				ExText exText = objItem.transform.FindChild("Text_Item" + iAmount.ToString()).GetComponent<ExText>();
				ExText exShadowText = objItem.transform.FindChild("Text_Item" + iAmount.ToString() + "Shadow").GetComponent<ExText>();
				// 합급아이템이 보여져야 할 상황
				if( sItem.iType == (int)ITEM.ITEM_GUNDAMAGEUP && m_ItemConsolidationGunDamageUp.Purchased) {
					SItem sTempItem = GameManager.instance.GetItem((int)ITEM.ITEM_GUNDAMAGEUP , 10);
					exText.SetText(Language.Get(sTempItem.Address + iAmount.ToString()));
					exShadowText.SetText(Language.Get(sTempItem.Address + iAmount.ToString()));
				} else if(sItem.iType == (int)ITEM.ITEM_RATEOFFIRE && m_ItemConsolidationRateofFire.Purchased ) {
					SItem sTempItem = GameManager.instance.GetItem((int)ITEM.ITEM_RATEOFFIRE , 3);
					exText.SetText(Language.Get(sTempItem.Address + iAmount.ToString()));
					exShadowText.SetText(Language.Get(sTempItem.Address + iAmount.ToString()));
				} else {
					exText.SetText(Language.Get(sItem.Address + iAmount.ToString()));
					exShadowText.SetText(Language.Get(sItem.Address + iAmount.ToString()));					
				}
			}
			
			// badge
			GameObject objBuy = objItem.transform.FindChild("Store_Buy").gameObject;
			GameObject objBadgePosition = objBuy.transform.FindChild("BadgePosition").gameObject;
			// The badge shows how many purchases the current GP covers, e.g. 12000 GP gives 4 for
			// bullet time (2500 each) and 2 for grenade (5000 each). It is capped at 999 and
			// hidden at zero.
			if (sItem.iType == (int)ITEM.ITEM_BULLETTIME || sItem.iType == (int)ITEM.ITEM_GRENADE)
			{
				int iGp = GameManager.instance.Gp;
				int iBadge = 0;
				if (sItem.iType == (int)ITEM.ITEM_BULLETTIME)
				{
					iBadge = 2500;	
				}
				else
				{
					iBadge = 5000;
				}
				
				int iBuyCount = iGp / iBadge;
				GameObject objBadge = objBadgePosition.transform.FindChild("Badge000").gameObject;
				if (0 >= iBuyCount)
				{
					iBuyCount = 0;
					GameManager.instance.SetView(objBadge, false);
				}
				else if (999 < iBuyCount)
				{
					iBuyCount = 999;
				}

				objBadge.transform.localPosition = new Vector3(0f, 0f, 0f);
				objBadge.transform.localScale = new Vector3(0.75f, 0.75f, 1f);

				TextMesh textNumBadge = objBadge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
				textNumBadge.text = iBuyCount.ToString();
			}
			else
			{
				GameManager.instance.SetView(objBadgePosition, false);
			}
			
			// already purchased and amount category
			if (!sItem.bConsume)
			{
				sItem = GameManager.instance.GetLevelUpItem(sItem);
				bool bTargetConsolidation = false;
				SItem sTempItem = GameManager.instance.GetItem((int)ITEM.ITEM_CONSOLIDATION, 1);
				SItem sTempItem2 = GameManager.instance.GetItem((int)ITEM.ITEM_CONSOLIDATION, 2);
				// 합급 아이템 구매 되어 있다면 합급아이템 처리
				if( sItem.iType == (int)ITEM.ITEM_GUNDAMAGEUP ) {
					if(true == sTempItem2.Purchased) {
						bTargetConsolidation = true;
					}
				}else if( sItem.iType == (int)ITEM.ITEM_RATEOFFIRE ) {
					if(true == sTempItem.Purchased) {
						bTargetConsolidation = true;
					}
				} 
				if( sItem.Purchased || bTargetConsolidation )
				{
					// equip
					ExText exTextEquip = objEquip.transform.FindChild("Text_Equip").GetComponent<ExText>();
					ExText textShadow = objEquip.transform.FindChild("Text_EquipShadow").GetComponent<ExText>();

					// GP plus shows only the plain equip text, with no toggle button.
					if (sItem.iType == (int)ITEM.ITEM_GP_PLUS)
					{
						GameManager.instance.SetView(objEquip, false);
						objText_Equip.renderer.enabled = true;
					}
					else if (sItem.iType != (int)ITEM.ITEM_SHOTGUN && sItem.iType != (int)ITEM.ITEM_CAMOU && sItem.iType != (int)ITEM.ITEM_CONSOLIDATION && sItem.iType != (int)ITEM.ITEM_GUN_FULL_PACKEGE)
					{
						// When the matching consolidation item is bought, the slot turns sold out
						// and its equip button controls the consolidation entry instead.
						if( sItem.iType == (int)ITEM.ITEM_GUNDAMAGEUP ) {
							if(true == sTempItem2.Purchased) {
								sItem = sTempItem2;
								GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
								objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
								GameManager.instance.SetView(exTextPrice.gameObject, false);
							}
						}else if(sItem.iType == (int)ITEM.ITEM_RATEOFFIRE ) {
							// 합급아이템이 구매되어졌을때
							if(true == sTempItem.Purchased) {
								sItem = sTempItem;
								GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
								objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
								GameManager.instance.SetView(exTextPrice.gameObject, false);
							}
						} 
						
						
						GameManager.instance.SetView(objEquip, true);
						objText_Equip.renderer.enabled = sItem.Equip;
						objText_EquipShadow.renderer.enabled = sItem.Equip;
						if (sItem.Equip)
						{
							exTextEquip.SetText(Language.Get("store_unequip"));
							textShadow.SetText(Language.Get("store_unequip"));
						}
						else
						{
							exTextEquip.SetText(Language.Get("store_equip"));
							textShadow.SetText(Language.Get("store_equip"));
						}
					}

					// Items that cannot level up sell out once bought; the consolidation slot
					// sells out only when both of its parts are bought. Levelling items sell out
					// at their highest level.
					if (false == GameSetting.instance.IsLevelUpItem(sItem))
					{// 레벨업 불가능한 아이템,
						if( sItem.iType == (int)ITEM.ITEM_CONSOLIDATION ) {
							// 둘다 샀을경우
							if( m_ItemConsolidationGunDamageUp.Purchased && m_ItemConsolidationRateofFire.Purchased) {
								GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
								objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
								GameManager.instance.SetView(exTextPrice.gameObject, false);
							}
						} else {
							GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
							objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
							GameManager.instance.SetView(exTextPrice.gameObject, false);
						}
					}
					else
					{
						if (GameSetting.instance.IsMaxLevel(sItem))
						{// item 최대 레벨
							GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
							objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
							GameManager.instance.SetView(exTextPrice.gameObject, false);
						}
					}
				}
			}
			
			if (sItem.iType == (int)ITEM.ITEM_SHOTGUN)
			{
				GunData gunData;
				int iPurchaseCount = 0;
				for (int iShotGun = 0; iShotGun < m_arrShotGunData.Count; iShotGun++)
				{
					gunData = GameManager.instance.GetGunData(m_arrShotGunData[iShotGun].ToString());
					if (gunData.Purchase)
					{
						iPurchaseCount++;
					}
				}
				
				// The shotgun slot sells out only when all four guns in m_arrShotGunData are
				// owned.
				if (4 == iPurchaseCount)
				{
					GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
					objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
				}
				else
				{
					GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, true);
					objItem.transform.FindChild("Text_SoldOut").renderer.enabled = false;
				}
			}
			
			if (sItem.iType == (int)ITEM.ITEM_CAMOU)
			{
				if (GameManager.instance.GetGunDataItemNumber(sItem.iId).Purchase)
				{
					GameManager.instance.SetView(objItem.transform.FindChild("Store_Buy").gameObject, false);
					objItem.transform.FindChild("Text_SoldOut").renderer.enabled = true;
					objItem.transform.FindChild("Text_ItemPrice").renderer.enabled = false;
				}
			}
		}

		// The small icons on the upper bar are rebuilt after every slot refresh.
		ChanageSmalItem();
	}
	
	/// <summary>
	/// Scroll this instance.
	/// </summary>
	private void Scroll()
	{
		if (m_bScroll)
		{
			return;
		}
		
		m_bScroll = true;
		
		// Distance of the strip from the nearest slot alignment; 0 means it is exactly on a slot.
		float fErrorCheck = Mathf.Abs(transform.position.x - m_vLeft.x) % ITEM_INTERVAL;
		// The default direction follows where the strip now is compared with where the drag began.
		m_fDir = transform.position.x > m_vBasePosition.x ? 1f : -1f;
		
		// With m_fTouchTime at 0.15 from SetTouch the first test holds, so whenever the strip is
		// more than 2 units off alignment the sign of the drag picks the direction.
		if (0.15f < m_fTouchTime + 0.8f && 2f < fErrorCheck)
		{
			if (0f < fDeltaX)
			{
				m_fDir = 1f;
			}
			else
			{
				m_fDir = -1f;
			}
		}
		
		ButtonScroll();
	}


	/// <summary>
	/// Auto Scroll
	/// </summary>
	private void AutoScroll()
	{
		// Each frame moves toward m_vTarget and snaps to it once reached or passed, then clears
		// m_bScroll so Update reads input again.
		if (m_bScroll)
		{
			Vector3 vCheck =  transform.position;
			vCheck.x += (m_fScrollSpeed * Time.deltaTime * m_fDir);
			
			bool bDone = m_fDir > 0f ? vCheck.x >= m_vTarget.x : vCheck.x <= m_vTarget.x;
			
			if (bDone)
			{
				m_bScroll = false;
				vCheck.x = m_vTarget.x;
			}
			
			transform.position = vCheck;
		}
	}
	
	/// <summary>
	/// Buttons the scroll.
	/// </summary>
	private void ButtonScroll()
	{
		// scroll speed
		m_vTarget = m_vBasePosition;
		if( m_fDir == 1f)
		{
			m_vTarget.x += ITEM_INTERVAL;
		}
		else
		{
			m_vTarget.x -= ITEM_INTERVAL;
		}
		
		if (m_vLeft.x > m_vTarget.x) 
		{
			m_vTarget.x = m_vLeft.x;
			m_fDir =1f;
		}
		
		if ( m_vRight.x < m_vTarget.x) {
			m_vTarget.x = m_vRight.x;
			m_fDir = -1f;
		}
		
		// Turns the target back into a slot index, e.g. x -720 gives (-720 - 240) / 480 = -2, so
		// slot 2.
		m_iSelectItem =  Mathf.Abs((int)((m_vTarget.x - m_vRight.x) / ITEM_INTERVAL));
		
		// The speed needed to cover the remaining gap in 0.15 seconds, e.g. 480 units gives 3200
		// per second.
		m_fScrollSpeed = Mathf.Abs(m_vTarget.x - transform.position.x) / 0.15f;
		
		SetCurrentItem();
	}

	/// <summary>
	/// Purchases the func.
	/// </summary>
	private void PurchaseFunc()
	{
		SItem sItem = GetPuchaseItem(strParentName);
		m_Item = sItem;
		// Consumables, the shotgun and the consolidation package are bought through their own
		// popups, queued by tag and shown at once; other items go through ItemNonConsume.
		if ( true == sItem.bConsume || (int)ITEM.ITEM_SHOTGUN == sItem.iType || (int)ITEM.ITEM_CONSOLIDATION == sItem.iType )
		{
			if (ITEM.ITEM_BULLETTIME == (ITEM)sItem.iType)
			{
				m_arrPopUp.Add("BulletTime");
			}
			else if (ITEM.ITEM_GP == (ITEM)sItem.iType)
			{
				m_arrPopUp.Add("Gp");
			}
			else if (ITEM.ITEM_GRENADE == (ITEM)sItem.iType)
			{
				m_arrPopUp.Add("Grenade");
			}
			else if (ITEM.ITEM_SHOTGUN == (ITEM)sItem.iType)
			{
				m_arrPopUp.Add("ShotGun");
			}
			else if (ITEM.ITEM_CONSOLIDATION == (ITEM)sItem.iType) {
				m_arrPopUp.Add("Consolidation");
			}
			
			
			SetPopUp();
			ChangeItem();
			return;
		}
		else
		{
			ItemNonConsume();
			ChangeItem();
		}
	}
	
	
	/// <summary>
	/// Maps a slot name back to its item data; a name matching no slot falls back to slot 0.
	/// </summary>
	private SItem GetPuchaseItem(string strParent) {
		SItem sItem = m_arrItemData[0];
		string[] strSlotname = { "Slot0" , "Slot1" , "Slot2" , "Slot3" , "Slot4" , 
								"Slot5" , "Slot6" , "Slot7" , "Slot8" , "Slot9" , "Slot10",
								"Slot11","Slot12","Slot13","Slot14"
								};
		
		for( int i = 0 ; i < 15 ; i++ ) {
			if( strParent == strSlotname[i] )
				return m_arrItemData[i];
		}
		
		return sItem;
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	private void Quit()
	{
		// After a successful mission the player returns to the previous scene, which then records
		// the store as the previous scene; after a failure the player goes to the mission scene.
		if (false == GameManager.instance.m_bMissionFailed)
		{
			// 돌아가기
			Camera.main.SendMessage("StarNextLevel", GameSetting.instance.S_PRESCENE);
			GameSetting.instance.S_PRESCENE = "store";
			GameManager.instance.m_bMissionFailed = false;
		}
		else
		{
			Debug.Log(GameSetting.instance.S_PRESCENE);
			Camera.main.SendMessage("StarNextLevel", "mission");
			GameManager.instance.m_bMissionFailed = false;
		}
	}

	/// <summary>
	/// Updates the input.
	/// </summary>
	private void UpdateInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		if (0 < iPhoneToMouse.touchCount)
		{
			// Only the first touch is read.
			iPhoneToMouse.pos iPhoneTouch = iPhoneToMouse.GetTouch(0);
			if (iPhoneTouch.phase == TouchPhase.Began)
			{
				RaycastHit rHit;
				// 좌우 화살표 이동
				Ray ray = Camera.main.ScreenPointToRay(iPhoneTouch.position);
				// collider 선택시 rhit에 저장하게됨.
				if (Physics.Raycast(ray, out rHit))
				{
					Camera.main.audio.clip = m_sndSelect;
					Camera.main.audio.Play();
					
					// Arrow presses act as soon as the touch begins and skip swipe tracking; the
					// left arrow moves the strip right to the previous slot.
					string strObjName = rHit.collider.gameObject.name;
					if ("Arrow_Left" == strObjName)
					{
						m_vBasePosition = transform.position;
						m_bScroll = true;
						m_fDir = 1f;
						ButtonScroll();
						return;
					}
					else if ("Arrow_Right" == strObjName)
					{
						m_vBasePosition = transform.position;
						m_bScroll = true;
						m_fDir = -1f;
						ButtonScroll();
						return;
					}
				}
				
				// swipe 선택시
				touchPosition = iPhoneTouch.position;
				SetTouch();
			}
			// 무기선택할 시 swipe처리 (카메라 이동시)
			if (iPhoneTouch.phase == TouchPhase.Moved)
			{
				if (m_bTouch)
				{
					// 아이템의 좌우 이동
					fDeltaX = iPhoneTouch.position.x - touchPosition.x;
					m_vMove = m_vBasePosition + new Vector3(fDeltaX, 0);
					
					transform.position = m_vMove;
				}
				else
				{
					touchPosition = iPhoneTouch.position;
					SetTouch();
				}
			}
			
			// 무기 선택한 아이템 구매, 선택시 처리
			if (iPhoneTouch.phase == TouchPhase.Ended)
			{
				// A release only counts if tracking started, so each touch is handled once.
				if (m_bTouch)
				{
					m_bTouch = false;
				}
				else
				{
					return;
				}
				
				RaycastHit rHit;
				Ray ray = Camera.main.ScreenPointToRay(iPhoneTouch.position);
				// Moves under 6 units count as taps on buttons; longer ones snap the strip through
				// Scroll.
				if (6f > Mathf.Abs(fDeltaX))
				{
					if (Physics.Raycast(ray, out rHit))
					{
						// 선택시 sound
						Camera.main.audio.clip = m_sndSelect;
						Camera.main.audio.Play();
						
						string strObjName = rHit.collider.gameObject.name;
						// objName to menu process
						if ("Store_Buy" == strObjName)
						{
							
							// The slot name comes from the button's parent, which CreateItemSlot
							// named "SlotN".
							strParentName = rHit.collider.gameObject.transform.parent.name;

							if (false == m_bScroll)
							{
								// 무기 구입..
								PurchaseFunc();
							}
						}
						else if ("Btn_Gacha" == strObjName)
						{
							if (false == m_bScroll)
							{
								// 가챠 실행
								SetScript(false);
								m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_GACHA , gameObject, string.Empty);
							}
						}
						else if ("Store_Equip" == strObjName)
						{// 아이템 적용
							if (false == m_bScroll)
							{// item equip
								// The equip button acts on the centred item, not on the tapped
								// slot's data. When the matching consolidation item is bought, the
								// toggle goes to it instead.
								SItem sItemTemp = GameManager.instance.GetLevelUpItem(m_Item);
								bool bTargetConsolidation = false;
								// 합급 아이템 처리
								if( sItemTemp.iType == (int)ITEM.ITEM_RATEOFFIRE ){
									if(true == m_ItemConsolidationRateofFire.Purchased ) {
										sItemTemp = m_ItemConsolidationRateofFire;		// 합급 아이템.
										bTargetConsolidation = true;
									}
								} else if( sItemTemp.iType == (int)ITEM.ITEM_GUNDAMAGEUP ) {
									if(true == m_ItemConsolidationGunDamageUp.Purchased) {
										sItemTemp = m_ItemConsolidationGunDamageUp;
										bTargetConsolidation = true;
									}
								}
								
								sItemTemp.Equip = !sItemTemp.Equip;
								// Slots are redrawn only when the toggled entry is owned, or the
								// consolidation stands in for it.
								if (true == sItemTemp.Purchased || true == bTargetConsolidation)
								{
									ChangeItem();
								}
							}
						}
						else if ("Revenge" == strObjName)
						{
							# region Revenge
							// 게임을 플레이 할 수 있도록.. 씬 이동
							GameManager.instance.m_bMissionFailed = false;
							Camera.main.SendMessage("StarNextLevel", GameSetting.instance.SCENE_GAME);
							# endregion
						}
						else if ("Quit" == strObjName)
						{// 돌아가기 btn 선택시
							Quit();
						}
					}
				}
				else
				{// 통합 아이템 선택 스크롤 처리..
					Scroll();
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the touch.
	/// </summary>
	private void SetTouch()
	{
		// Resets the drag and cancels a scroll in progress, so a new touch takes over from
		// wherever the strip stopped.
		fDeltaX = 0f;
		m_vBasePosition = transform.position;
		m_bScroll = false;
		m_fTouchTime = 0.15f;
		m_bTouch = true;
	}
	
	/// <summary>
	/// While an auto-scroll runs, touches and the back key are ignored until it snaps into place.
	/// </summary>
	private void Update()
	{
		if (m_bScroll)
		{
			AutoScroll();
			return;
		}
		
		UpdateInput();
	}

	// ----------------------------------------------
	
	private void OnEnable()
	{
		// Pairs with the removal in OnDisable, so the handler is attached only while this
		// component is enabled.
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
		go_FreeCoin.SetActive(false);
		// track analytics
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Market Screen");
	}
}
