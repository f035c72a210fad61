using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Game-wide settings and helpers: the scene flow, the "new" markers, the texts the screens print,
/// item rules, purchases and ads, and the fixed tables other classes index.
/// </summary>
public class GameSetting
{
	#region Property
	// Singleton
	private static GameSetting s_Instance = null;

	// Page width of the scrolling select screens (half of it, 240, is the page centre).
	public const int SCREEN_WIDTH = 480;

	// Raised with the product id once a purchase of a market other than Google is confirmed;
	// Google purchases reach EventListenerScript through GoogleIABManager.
	public static event Action<string> onPurchasedSuccess;

	// Scene flow
	public string SCENE_GAME = "Game1";
	public string S_PRESCENE = "Select";
	public string S_NEXTSCENE = string.Empty;

	// Fade in goes from FADE_START to FADE_END, fade out back to FADE_START.
	public Color FADE_START = new Color(0f, 0f, 0f, 1f);
	public Color FADE_END = new Color(0f, 0f, 0f, 0f);

	// Objective check mark and text: cleared (OK) or not (NO).
	public Color OK_COLOR = new Color(1f, 1f, 1f, 1f);
	public Color NO_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Color OK_OBJECTIVE = new Color(1f, 1f, 1f, 1f);
	public Color NO_OBJECTIVE = new Color(0.5f, 0.5f, 0.5f, 0.5f);

	// Gun difficulty (GUN_LEVEL 0-3); entry 4 is shown for guns sold for cash.
	public string[] DIFFICULTY_STRING = new string[] { "select_difficulty0", "select_difficulty1", "select_difficulty2", "select_difficulty3", "select_difficulty4" };
	public Color[] DIFFICULTY_COLOR = new Color[] { new Color(0.4f, 0.9f, 0.4f, 1f), new Color(1f, 0.85f, 0.2f, 1f), new Color(1f, 0.5f, 0.1f, 1f), new Color(0.9f, 0.15f, 0.15f, 1f), new Color(0.7f, 0.4f, 1f, 1f) };

	// Gun body colour by skin level (GUN_SKIN_LEVEL); 0 is the plain gun.
	public Color[] COLO_SKIN_BODY = new Color[] { new Color(1f, 1f, 1f, 1f), new Color(0.5f, 0.75f, 1f, 1f), new Color(0.75f, 0.5f, 1f, 1f), new Color(1f, 0.6f, 0.3f, 1f), new Color(1f, 0.85f, 0.3f, 1f), new Color(1f, 0.35f, 0.35f, 1f) };

	// Berserk: damage taken by stage 1-3, and damage / fire rate bonus by BERSERK_MODE.
	public float[] BERSERK_DEFENSE = new float[] { 0.8f, 0.6f, 0.4f };
	public float[] BERSERK_DAMAGE = new float[] { 0f, 0.2f, 0.4f, 0.6f };
	public float[] BERSERK_RATE = new float[] { 0f, 0.1f, 0.2f, 0.3f };

	// Hell gate speed of the zombies and of the player's input.
	public float HELLGATE_ADDSPEED = 1.0f;
	public float HELLGATE_INPUTMOVE = 1.0f;

	// Achievement ids, one per step of AchievementDataScript.
	public string[] ACHIEVEMENT_TOTALKILL = new string[] { "achievement_totalkill_1", "achievement_totalkill_2", "achievement_totalkill_3", "achievement_totalkill_4", "achievement_totalkill_5", "achievement_totalkill_6", "achievement_totalkill_7" };
	public string[] ACHIEVEMENT_HEADSHOT = new string[] { "achievement_headshot_1", "achievement_headshot_2", "achievement_headshot_3", "achievement_headshot_4", "achievement_headshot_5", "achievement_headshot_6" };
	public string[] ACHIEVEMENT_HEADSHOTCOMBO = new string[] { "achievement_headshotcombo_1", "achievement_headshotcombo_2", "achievement_headshotcombo_3", "achievement_headshotcombo_4", "achievement_headshotcombo_5", "achievement_headshotcombo_6", "achievement_headshotcombo_7", "achievement_headshotcombo_8", "achievement_headshotcombo_9", "achievement_headshotcombo_10" };
	public string[] ACHIEVEMENT_HELLWAVEKILL = new string[] { "achievement_hellwavekill_1", "achievement_hellwavekill_2", "achievement_hellwavekill_3", "achievement_hellwavekill_4", "achievement_hellwavekill_5", "achievement_hellwavekill_6", "achievement_hellwavekill_7", "achievement_hellwavekill_8", "achievement_hellwavekill_9", "achievement_hellwavekill_10", "achievement_hellwavekill_11", "achievement_hellwavekill_12" };
	public string[] ACHIEVEMENT_SRANK = new string[] { "achievement_srank_1", "achievement_srank_2", "achievement_srank_3", "achievement_srank_4", "achievement_srank_5" };
	public string[] ACHIEVEMENT_GUNCOLLECT = new string[] { "achievement_guncollect_1", "achievement_guncollect_2", "achievement_guncollect_3", "achievement_guncollect_4" };
	public string[] ACHIEVEMENT_GUNMASTER = new string[] { "achievement_gunmaster_1", "achievement_gunmaster_2", "achievement_gunmaster_3", "achievement_gunmaster_4", "achievement_gunmaster_5", "achievement_gunmaster_6" };

	// Hell gate trophies: the score each one needs, and its name.
	private int[] TROPHY_SCORE = new int[] { 1000, 3000, 5000, 10000, 20000, 30000, 50000, 70000, 100000, 150000 };
	private string[] TROPHY_NAME = new string[] { "Wood", "Stone", "Bronze", "Iron", "Silver", "Gold", "Platinum", "Diamond", "Master", "Legend" };

	// Social and store
	public string GAMEURL = "http://game.example/";
	public string FACEBOOK_LINK = "http://game.example/";
	public string FACEBOOK_LIKE = "http://facebook.example/game";
	public string FACEBOOK_MENT = " - Zombie Shooter";
	// Nobody is signed in, so the rankings show a guest.
	public string ACCOUNT_NAME = "Guest";

	// Item table read by ItemDataScript.
	public string STR_ITEMDATA = "Scripts/Item";

	// Run state the screens share.
	public bool OBJECTIVE_CLEAR = false;
	public bool m_bMissionItemAD = false;
	public int m_iMissionImteAD = 0;
	public bool m_bUpdateNewState = false;
	public bool m_bUpdateNewViewState = false;
	public bool HOTTIME = false;
	public bool HOTTIMETITLE = false;
	public bool DataTrans = false;
	public bool CAN_ITEM = false;
	public int GunMaster = 0;

	private bool m_bAdView = false;
	private bool m_bAdPopCornView = false;

	static GameSetting()
	{
		TstoreManager.purchaseSucceededEvent += TstorePurchaseSucceeded;
	}

	private GameSetting()
	{
	}

	public static GameSetting instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GameSetting();
			}
			return s_Instance;
		}
	}
	#endregion

	#region Scene
	/// <summary>
	/// Fades the scene in on the camera object's CameraFade.
	/// </summary>
	public void FadeIn(GameObject objCamera)
	{
		CameraFade cameraFade = GetFade(objCamera);
		cameraFade.SetScreenOverlayColor(FADE_START);
		cameraFade.StartFade(FADE_END, 1.5f);
	}

	/// <summary>
	/// Fades out on the object's CameraFade while the next scene loads; the caller runs it as a
	/// coroutine.
	/// </summary>
	public IEnumerator NextLevel(GameObject objCamera, string strScene)
	{
		CameraFade cameraFade = GetFade(objCamera);
		cameraFade.StartFade(FADE_START, 0.3f);
		AsyncOperation async = Application.LoadLevelAsync(strScene);
		yield return async;
	}

	private CameraFade GetFade(GameObject objCamera)
	{
		CameraFade cameraFade = objCamera.GetComponent<CameraFade>();
		if (cameraFade == null)
		{
			cameraFade = objCamera.AddComponent<CameraFade>();
		}
		return cameraFade;
	}

	/// <summary>
	/// Shows the loading dialog before the select scene loads; the select scene hides it in Start.
	/// </summary>
	public void ProgressLoad()
	{
		EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");
	}
	#endregion

	#region Indicate
	/// <summary>
	/// A "new" marker shows until SetIndicate(strKey, true) records it as seen; the record is kept
	/// in PlayerPrefs under the key itself.
	/// </summary>
	public bool CanIndicate(string strKey)
	{
		return 0 == PlayerPrefs.GetInt(strKey, 0);
	}

	public void SetIndicate(string strKey, bool bIndicated)
	{
		PlayerPrefs.SetInt(strKey, bIndicated ? 1 : 0);
	}
	#endregion

	#region Text
	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public string CommaCount(int iCount)
	{
		return iCount.ToString("#,##0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The ordinal suffix of a rank: 1 gives "st", 2 "nd", 3 "rd", 11 to 13 and the rest "th".
	/// </summary>
	public string GetRankString(int iRank)
	{
		int iTens = iRank % 100;
		if (11 <= iTens && iTens <= 13)
			return "th";
		switch (iRank % 10)
		{
		case 1: return "st";
		case 2: return "nd";
		case 3: return "rd";
		}
		return "th";
	}

	/// <summary>
	/// Index of the best trophy the hell gate score earns, or -1 for none.
	/// </summary>
	public int GetScoreThropy(int iScore)
	{
		int iTrophy = -1;
		for (int i = 0; i < TROPHY_SCORE.Length; i++)
		{
			if (iScore >= TROPHY_SCORE[i])
				iTrophy = i;
		}
		return iTrophy;
	}

	public string GetScoreName(int iScore)
	{
		int iTrophy = GetScoreThropy(iScore);
		if (0 > iTrophy)
			return string.Empty;
		return TROPHY_NAME[iTrophy];
	}

	/// <summary>
	/// How many times each of the ten trophies was won, kept in PlayerPrefs.
	/// </summary>
	public int[] TrophyData
	{
		get
		{
			int[] arrTrophy = new int[TROPHY_SCORE.Length];
			string[] arrSave = PlayerPrefs.GetString("TrophyData", string.Empty).Split(',');
			for (int i = 0; i < arrTrophy.Length && i < arrSave.Length; i++)
			{
				int.TryParse(arrSave[i], out arrTrophy[i]);
			}
			return arrTrophy;
		}
		set
		{
			string[] arrSave = new string[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				arrSave[i] = value[i].ToString();
			}
			PlayerPrefs.SetString("TrophyData", string.Join(",", arrSave));
		}
	}
	#endregion

	#region Item
	/// <summary>
	/// true gives the store picture of the item type, false the small icon of an item in use.
	/// </summary>
	public Texture2D ItemIconTex(bool bStore, int iType)
	{
		string strPath = bStore ? "Textures/Items/UI_store_item" : "Textures/Items/UI_ingame_item";
		return Resources.Load(strPath + iType.ToString()) as Texture2D;
	}

	/// <summary>
	/// An item in use shows its small icon.
	/// </summary>
	public bool HasSmallIcon(SItem sItem)
	{
		return sItem.Equip;
	}

	/// <summary>
	/// Writes the number under a small icon: the count held for bullet time, grenades and
	/// revivals, the level for a level-up item, nothing for the rest.
	/// </summary>
	public void SetIconCount(SItem sItem, GameObject objIcon)
	{
		string strCount = string.Empty;
		if ((int)ITEM.ITEM_BULLETTIME == sItem.iType)
			strCount = GameManager.instance.ViewBlitTime().ToString();
		else if ((int)ITEM.ITEM_GRENADE == sItem.iType)
			strCount = GameManager.instance.ViewGrenade().ToString();
		else if ((int)ITEM.ITEM_REVIVAL == sItem.iType)
			strCount = GameManager.instance.ViewRevival().ToString();
		else if (IsLevelUpItem(sItem))
			strCount = sItem.iId.ToString();
		objIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = strCount;
	}

	/// <summary>
	/// Items bought level by level, one id after another: rate of fire, gun damage, health and
	/// GP plus.
	/// </summary>
	public bool IsLevelUpItem(SItem sItem)
	{
		switch ((ITEM)sItem.iType)
		{
		case ITEM.ITEM_RATEOFFIRE:
		case ITEM.ITEM_GUNDAMAGEUP:
		case ITEM.ITEM_HEALTHUP:
		case ITEM.ITEM_GP_PLUS:
			return true;
		}
		return false;
	}

	/// <summary>
	/// No next level (the same type, the next id) follows the item in the item table; levels run
	/// id by id, as GetLevelUpItem steps back to id - 1.
	/// </summary>
	public bool IsMaxLevel(SItem sItem)
	{
		foreach (SItem sOther in GameManager.instance.AllItem)
		{
			if (sOther.iType == sItem.iType && sOther.iId == sItem.iId + 1)
				return false;
		}
		return true;
	}

	/// <summary>
	/// The hell gate opens once its unlock item is bought.
	/// </summary>
	public bool CanHellGate()
	{
		return GameManager.instance.GetItem((int)ITEM.ITEM_HELLGATE_UNLOCK, 1).Purchased;
	}
	#endregion

	#region Purchase
	/// <summary>
	/// Opens an order on the billing server (its index is what the receipt check sends back later),
	/// then hands the product to the store of the selected market. Nothing is granted here: the grant
	/// follows the store's success event and the server's receipt check (EventListenerScript for
	/// Google, onPurchasedSuccess for the others). With no order there is no purchase.
	/// </summary>
	public void PurchaseItem(string strProductId, string strPayload)
	{
		OrderData order = new OrderData();
		order.uid = GameManager.instance.UUID;
		order.market = GameManager.instance.selectedMarket;
		order.itemName = strProductId;
		order.onOrderComplete = delegate(OrderReturnData result) {
			if (result == null || string.IsNullOrEmpty(result.order_idx))
			{
				Debug.Log("PurchaseItem: no order for " + strProductId);
				return;
			}
			switch (GameManager.instance.selectedMarket)
			{
			case MARKET.GOOGLE:
				GoogleIAB.purchaseProduct(strProductId, strPayload);
				break;
			case MARKET.GEMCOIN:
				Tstore.purchaseProduct(strProductId);
				break;
			default:
				Debug.Log("PurchaseItem: no store for market " + GameManager.instance.selectedMarket);
				break;
			}
		};
		BillingManager.instance.GetValidation(order);
	}

	/// <summary>
	/// A T store purchase is granted only once the billing server accepts the order's receipt.
	/// </summary>
	private static void TstorePurchaseSucceeded(string strProductId)
	{
		BillingCheckData check = new BillingCheckData();
		check.email = instance.ACCOUNT_NAME;
		check.signature = BillingManager.instance.sign;
		check.onComplete = delegate(BillingCheckReturnData result) {
			if (result.bSuccess && onPurchasedSuccess != null)
				onPurchasedSuccess(result.itemName);
		};
		BillingManager.instance.CheckValidation(check);
	}

	/// <summary>
	/// Set by any purchase; switches the banner ads off for good.
	/// </summary>
	public bool ADFREE
	{
		get
		{
			return 1 == PlayerPrefs.GetInt("ADFREE", 0);
		}
		set
		{
			PlayerPrefs.SetInt("ADFREE", value ? 1 : 0);
		}
	}
	#endregion

	#region Ad
	/// <summary>
	/// Shows the banner at the given height; no ad is shown once ads were bought off.
	/// </summary>
	public void Ad(float fPosY, bool bTop)
	{
		if (ADFREE)
			return;
		m_bAdView = true;
		Debug.Log("Ad: banner at y " + fPosY + (bTop ? " (top)" : " (bottom)"));
	}

	public void DestoryAd()
	{
		if (false == m_bAdView)
			return;
		m_bAdView = false;
		Debug.Log("Ad: banner removed");
	}

	/// <summary>
	/// The AdPopcorn offer icon; the select screen calls this every frame, so only a change is
	/// logged.
	/// </summary>
	public void ViewAdPopCorn(float fX, float fY)
	{
		if (m_bAdPopCornView)
			return;
		m_bAdPopCornView = true;
		Debug.Log("AdPopcorn: icon at (" + fX + ", " + fY + ")");
	}

	public void UnViewAdPopCorn()
	{
		if (false == m_bAdPopCornView)
			return;
		m_bAdPopCornView = false;
		Debug.Log("AdPopcorn: icon removed");
	}
	#endregion

	#region Etc
	public bool CanInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Opens the game's store page so the player can rate it.
	/// </summary>
	public void AskForReview()
	{
		Application.OpenURL(GAMEURL);
	}
	#endregion
}
