/*
 * Drives the results screen shown after a hell gate run, in one of two modes chosen in Start.
 * Returning from the store only redraws the level, trophy and rank list. A new run scores it, adds
 * experience, posts the score and queues follow-up popups as string tags in m_arrPopUp. PostScore
 * always chains into RequestMyRank, which fills listRank and calls ViewRank to build the ten rank
 * rows. SetPopUp shows one queued popup per call and turns this component off while it is up.
 * Disabling the component also fires OnDisable, which drops the social event handlers until
 * OnEnable adds them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Encription;
using System.Security.Cryptography;
public class ResultHellGateScript : MonoBehaviour
{
    private int[] UPGRADE_ONE_MONEY = new int[]{500,1000,2000,4000,8000};   
    private int[] UPGRADE_TWO_MONEY = new int[]{1000,2000,4000,8000,16000};   
    private int[] UPGRADE_THREE_MONEY = new int[]{2000,4000,8000,16000,32000};   

    /// <summary>
    /// Row count for both rank views and the length of the local top-score array. It also caps
    /// displayed nicknames at ten characters and serves as the EventSaleCount threshold in
    /// SetRandomSale.
    /// </summary>
    private const int MAX_RANK = 10;
	/// <summary>
	/// When the player's row index is 6 or more, SetRankPositon and SetPrivatePositon scroll the
	/// list up so that row stays within the first six visible rows.
	/// </summary>
	private const int MAX_VIEW_RANK = 6;
    /// <summary>
    /// Vertical step between rank rows: row i sits at y = -4 + HEIGHT_RANK * i, so row 3 is at
    /// -136. The scroll step of 44 in the positon methods matches this spacing.
    /// </summary>
    private const float HEIGHT_RANK = -44.0f;

    private const int MAX_BERSERK_LEVELCOUNT = 5;
    /// <summary>
    /// Pending popup tags: "Level", "Reward", "Daily", "Trophy" and "RandomSale". SetPopUp picks
    /// them in that fixed priority, not in insertion order. "Daily" can appear up to three times,
    /// and each Remove takes out one copy.
    /// </summary>
    private ArrayList m_arrPopUp = new ArrayList();
    /// <summary>
    /// Local top-ten scores, kept in PlayerPrefs under "PrivateHellGateAllRank" and ordered highest
    /// first by SetPrivateRank.
    /// </summary>
    private int[] m_arrRank = new int[MAX_RANK];

    /// <summary>
    /// Holds the RESULT and MSG of the latest server reply. PostScore and RequestMyRank both
    /// overwrite them, and -1 stays until a reply parses.
    /// </summary>
    private long result = -1;
    private string result_msg = "init msg";
    /// <summary>
    /// Base address shared by the score post, the rank request and the ad queries in GetAppADState.
    /// </summary>
    private const string ServerUrl = "http://203.0.113.10:8080/"; 
    /// <summary>
    /// Index of the player's row in the drawn list, read by SetRankPositon and SetPrivatePositon to
    /// decide how far to scroll.
    /// </summary>
    private int m_iMyRankNum = 0;
    private int m_iMyRankRankNum = 0;
    //===========================================
    private GameObject m_oControlRank;
    /// <summary>
    /// Templates cloned once per row for the rank, score and nickname columns of each rank view.
    /// </summary>
    public GameObject m_oTextRank;
    public GameObject m_oTextKilled;
    public GameObject m_oTextNick;
    /// <summary>
    /// Highlight bar that is reparented under the player's score text so it follows that row.
    /// </summary>
    private GameObject m_objRankBar;
    private ArrayList rankings_by_My;
    /// <summary>
    /// The player's own entry in the server ranking. It stays null when the reply does not contain
    /// it, and ViewRank then hides the highlight bar.
    /// </summary>
    private Obj my_ranking = null;
    /// <summary>
    /// Server entries in the order they are drawn; index i becomes row i in ViewRank.
    /// </summary>
    private List<Obj> listRank = new List<Obj>();
    //===========================================
    public PopUpManager m_objPopUpManager;
    
    /// <summary>
    /// Created and initialised in Start, before SetRandomSale can use it through StartAllCheck.
    /// </summary>
    private FixedProbability m_cFixedProbability;

    /// <summary>
    /// Scene popups controlled through SendMessage with SetControl, SetScript and, for the trophy
    /// popup, SetTrophy.
    /// </summary>
    public GameObject m_objPopUpGrade;
    public GameObject m_objPopUpReward;
    public GameObject m_objPopUpTrophy;

    private GameObject m_objBackLeft;
    private GameObject m_objBackRight;
    
    private GameObject m_objBarUp;
    private GameObject m_objBarLow;
    private GameObject m_objBar;

    private GameObject m_objLvGauge;

    private GameObject m_objScore;
    private GameObject m_objInfo;

    /// <summary>
    /// Result buttons handed to GameManager.SetFaceBook and SetTwitter, which refresh their state
    /// after a feed.
    /// </summary>
    private GameObject m_objFaceBook;
    private GameObject m_objTwitter;
    /// <summary>
    /// Bonus effect prefab; each copy made by a social success is destroyed two seconds later.
    /// </summary>
    public GameObject m_objFeedBonus;

    public AudioClip m_sndSelect;
    public AudioClip m_sndResult;
    public AudioClip m_sndSns;

    /// <summary>
    /// Gauge animation state: UpdateGauge runs while this flag is set and stops once m_fGaugeAni
    /// reaches the target rate.
    /// </summary>
    private bool m_bStartGauge = false;
    private float m_fGaugeAni;
    /// <summary>
    /// Full-width x scale of the experience gauge, captured from the gauge's current scale by
    /// SetBarGauge.
    /// </summary>
    private float m_fRefGauge;
    /// <summary>
    /// Seconds the gauge animation takes to fill to any target, because UpdateGauge scales its
    /// speed by the target rate.
    /// </summary>
    public float m_fGaugeTime = 0.5f;

    /// <summary>
    /// Set when a Level popup is queued at the start of checks; SetScript(true) then turns on the
    /// GradeParticle object.
    /// </summary>
    private bool m_bGradeEffect = false;
    
    private Vector3 m_vFirst = new Vector3(423,60,-2);
    
    /// <summary>
    /// Daily quest kill thresholds reached in this run, in queue order. SetPopUp takes them from
    /// the front, one per "Daily" popup.
    /// </summary>
    private ArrayList m_arrDailyQuest = new ArrayList();

    /// <summary>
    /// Run score, and the experience before and after it is added in SetTitleRank.
    /// </summary>
    private int m_iScore = 0;
    private int m_iPreExp = 0;
    private int m_iAfterExp = 0;

    /// <summary>
    /// Trophy index from GetScoreThropy. Values of -1 or below mean no trophy, and the texture
    /// index is m_iTrophy + 1, so -1 loads Trophy_0.
    /// </summary>
    private int m_iTrophy;

    // test code
	public bool bTestDaily;
    /// <summary>
    /// These flags, together with bTestDaily above, act only inside TestPopUp when
    /// GameManager.instance.Test() is true; each one forces its popup into the queue.
    /// </summary>
    public bool bTestLevel;
    public bool bTestHellReward;
    public bool bTestTrophy;
    public bool bTestRandomSale;

    /// <summary>
    /// Restores normal time scale so Time.deltaTime, which the gauge animation uses, advances at
    /// normal speed again.
    /// </summary>
    void Init()
    {
        Time.timeScale = 1.0f;
        m_bStartGauge = false;
    }

	/// <summary>
	/// Sends the run score as encrypted JSON in the form field "msg" with type 1, then always
	/// starts RequestMyRank, whether or not the post or the parse succeeded.
	/// </summary>
	IEnumerator PostScore()
	{
		// Clamps a negative score to 0 before it is sent; this also changes m_iScore for the rest
		// of the screen.
		if(m_iScore < 0)
		{
			m_iScore = 0;
		}

		WWWForm form = new WWWForm();
		form.AddField("type", 1);
		
		string strGUID = GameManager.instance.UUID;
		
		Dictionary<string, object> _dic = new Dictionary<string, object>();
		
		_dic.Add("GUID",strGUID);
		_dic.Add("NICK", GameSetting.instance.ACCOUNT_NAME);
		_dic.Add("SCORE", m_iScore);
		
		// Holds GUID, NICK and SCORE, serialised by MiniJSON and encrypted by CryptorEngine; the
		// reply is decrypted with the same engine and flag.
		string strMsg = Encription.CryptorEngine.Encrypt (Json.Serialize (_dic), true);
		
		form.AddField("msg", strMsg);
	
		WWW www = new WWW(ServerUrl, form);
		
		yield return www;
			
		// On a network error decrypt_msg is null, MiniJSON's Deserialize returns null, and result
		// and result_msg keep their previous values.
		string decrypt_msg = www.error == null ? Encription.CryptorEngine.Decrypt (www.text, true) : null;
		
		Dictionary<string, object> jsonObject = Json.Deserialize(decrypt_msg) as Dictionary<string, object>;
		
		if (jsonObject != null)
		{
			// MiniJSON parses JSON integers as long, so the cast must be to long rather than int.
			result = (long)jsonObject["RESULT"];
		
			result_msg = (string)jsonObject["MSG"];
		}

		// Runs as a separate coroutine, so the rank request starts only after this post has
		// finished.
		StartCoroutine (RequestMyRank ());
	}

    /// <summary>
    /// Fetches the ranking for this GUID (type 2) and builds listRank from the reply. Row 0 is a
    /// header and the entries follow it. An empty or unparsable reply ends the coroutine, and no
    /// rank rows are drawn.
    /// </summary>
    IEnumerator RequestMyRank()
    {
        WWWForm form = new WWWForm();
        form.AddField("type", 2);

        string strGUID = GameManager.instance.UUID;

        Dictionary<string, object> dic = new Dictionary<string, object>();

        dic.Add("GUID", strGUID);

        string strMsg = Encription.CryptorEngine.Encrypt(Json.Serialize(dic), true);

        form.AddField("msg", strMsg);

        WWW www = new WWW(ServerUrl, form);

        yield return www;

        string decrypt_msg = www.error == null ? Encription.CryptorEngine.Decrypt(www.text, true) : null;

        
        // The reply is expected as a JSON array of objects; anything else, or a failed decrypt,
        // leaves LTemp null.
        List<object> LTemp = Json.Deserialize(decrypt_msg) as List<object>;

        if (LTemp == null || LTemp.Count == 0)
        {
            yield break;
        }

        var row = 0;
        long my_count = 0;
        long my_rank = 0;
        long top_count = 0;
        long my_down_count = 0;
        my_ranking = null;
        // The header carries RESULT, MSG, MY_COUNT, MY_RANK, TOP_COUNT and MY_DOWN_COUNT; a
        // missing key throws when the dictionary is indexed.
        Dictionary<string, object> jsonObject = (Dictionary<string, object>)LTemp[row];
        result = (long)jsonObject["RESULT"];
        result_msg = (string)jsonObject["MSG"];
        my_count = (long)jsonObject["MY_COUNT"];
        my_rank = (long)jsonObject["MY_RANK"];
        top_count = (long)jsonObject["TOP_COUNT"];
        my_down_count = (long)jsonObject["MY_DOWN_COUNT"];
        // MY_DOWN_COUNT is the number of entries below the player; a negative value is treated as
        // none.
        if (my_down_count < 0)
        {
            my_down_count = 0;
        }
        row++;

        // A player inside the top ten reads TOP_COUNT entries in order, up to the end of the
        // reply. A player outside it gets a window of the top three, the entries above, the
        // player, and the entries below.
        if (my_rank <= MAX_RANK)
        {
            for (int i = 0; i < top_count && row < LTemp.Count; i++)
            {
                Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));

                // The player's entry is the one at list index MY_RANK - 1; for example, MY_RANK 4
                // matches i == 3. A rank of 0 or less never matches, and my_ranking stays null.
                if (i == my_rank-1)
                {
                    my_ranking = listRank[i];
                }
            }
            ViewRank();

        }
        else
        {
            // Takes rows 1 to 3 as the top three.
            for (int i = 0; i < 3 && row < LTemp.Count; i++)
            {
                Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));               
            }


            // Jumps to row 14 and skips the rows in between. With fewer than three entries below,
            // it starts earlier to take more entries above; for example, MY_DOWN_COUNT 1 gives row
            // 12.
            row = MAX_RANK + 4;

            if (my_down_count < 3)
            {
                row -= 3 - (int)my_down_count;
            }
            // Entries above the player: 3 plus any shortfall below. With down 1, count is 5 (rows
            // 12 to 16); with down 3 or more, count is 3 (rows 14 to 16). Either way the window
            // adds up to ten rows.
            int count = 3 + (MAX_RANK + 4 - row);
            for (int i = 0; i < count && row < LTemp.Count; i++)
            {
                Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));
            }

            // The player's own entry is always the last element of the reply, not the next row in
            // order.
            Dictionary<string, object> dicMyRank = (Dictionary<string, object>)LTemp[LTemp.Count-1];

            my_ranking =  new Obj((string)dicMyRank["NICK"], (string)dicMyRank["GUID"], (long)dicMyRank["RANK"], (long)dicMyRank["SCORE"]);
            listRank.Add(my_ranking);

            // Entries below are capped at three. m_iMyRankNum becomes 9 for three below, 3 for one
            // below and 0 for none, and SetRankPositon scrolls on that value.
            count = my_down_count < 3? (int)my_down_count : 3;

            m_iMyRankNum = count*3;
            for (int i = 0; i < count && row < LTemp.Count; i++)
            {
                Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));
            }            
            ViewRank();
        }     
    }

    /// <summary>
    /// Adds the run score to the user's experience and queues "Level" when the total passes the
    /// current level's iScore. For example, 900 before plus 200 scored against a threshold of 1000
    /// gives 1100, which queues "Level". The result is written back to GameManager.
    /// </summary>
    void SetTitleRank()
    {
        m_iPreExp = GameManager.instance.UserExp;
        Level level = GameManager.instance.GetLevel(m_iPreExp);

        // At the last level, experience grows only while it is below that level's iScore. Once it
        // reaches that value, m_iAfterExp stays equal to the old experience.
        if (GameManager.instance.IsLastLevel(level))
        {
            m_iAfterExp = m_iPreExp;

            if (level.iScore > m_iPreExp)
            {
                m_iAfterExp = m_iScore + m_iPreExp;

                if (m_iAfterExp > level.iScore)
                {
                    if (!m_arrPopUp.Contains("Level"))
                        m_arrPopUp.Add("Level");
                }
            }
        }
        else
        {
            // On any other level, the score is always added.
            m_iAfterExp = m_iScore + m_iPreExp;

            if (m_iAfterExp > level.iScore)
            {
                if (!m_arrPopUp.Contains("Level"))
                    m_arrPopUp.Add("Level");
            }
        }

        // Shows the level for the new experience before any popup; the Level branch in SetPopUp
        // refreshes it again from UserExp.
        SetLevelView(m_iAfterExp);
        SetBarGauge((int)m_fGaugeAni);

        // UserExp is written after SetLevelView, so a later Level popup and SetPopUp's
        // SetLevelView both see the new value.
        GameManager.instance.UserExp = m_iAfterExp;
    }


    /// <summary>
    /// Runs on scene load and again each time SetScript(true) re-enables the component, so the
    /// social handlers are attached only while this screen takes input.
    /// </summary>
    void OnEnable()
    {
        GameSetting.instance.DestoryAd();

        FacebookManager.dialogCompletedWithUrlEvent += CompleteFaceBookFeed;
        FacebookManager.facebookComposerCompletedEvent += CompleteFaceBookComposer;

        TwitterManager.requestDidFinishEvent += CompleteTwitterFeed;
        TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
        TwitterManager.requestDidFailEvent += requestDidFailEvent;

    }

    /// <summary>
    /// Also fires when SetScript(false) disables the component for a popup. It then detaches the
    /// handlers and sets S_PRESCENE to "ResultHellGate" for the next scene to read.
    /// </summary>
    void OnDisable()
    {
        GameSetting.instance.S_PRESCENE = "ResultHellGate";

        FacebookManager.dialogCompletedWithUrlEvent -= CompleteFaceBookFeed;
        FacebookManager.facebookComposerCompletedEvent -= CompleteFaceBookComposer;

        TwitterManager.requestDidFinishEvent -= CompleteTwitterFeed;
        TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
        TwitterManager.requestDidFailEvent -= requestDidFailEvent;
    }

    /// <summary>
    /// A completed feed dialog counts as success whatever URL comes back.
    /// </summary>
    void CompleteFaceBookFeed(string url)
    {
        SuccccesFacebook();
    }

    void CompleteFaceBookComposer(bool succeed)
    {
        if (succeed)
        {
            SuccccesFacebook();
        }
    }

    void tweetSheetCompletedEvent(bool didSucceed)
    {
        if (didSucceed)
            SuccesTwitter(string.Empty);
    }

    /// <summary>
    /// A non-null reply shows a one-time Android alert. Confirming it runs SuccesTwitter and grants
    /// the feed reward, while cancelling only clears the flag through SuccesTwitterCancel.
    /// </summary>
    void CompleteTwitterFeed(object succeed)
    {
        if (succeed != null)
        {
            // isTwitAlert keeps a second reply from stacking another alert and subscribing the
            // handlers twice.
            if (!GameManager.instance.isTwitAlert)
            {
                GameManager.instance.isTwitAlert = true;

                EtceteraAndroidManager.alertButtonClickedEvent += SuccesTwitter;
                EtceteraAndroidManager.alertCancelledEvent += SuccesTwitterCancel;

                EtceteraAndroid.showAlert("", Language.Get("post_complete"), Language.Get("pupup_internetok"));
            }
        }
    }

    /// <summary>
    /// Only the exact 403 status message shows the failure alert; other errors are ignored.
    /// </summary>
    void requestDidFailEvent(string error)
    {
        if (!GameManager.instance.isTwitAlert)
        {
            if (error == "Twitter returned status code: 403")
            {
                GameManager.instance.isTwitAlert = true;

                EtceteraAndroidManager.alertButtonClickedEvent += FailedTwitter;
                EtceteraAndroidManager.alertCancelledEvent += FailedTwitterCancel;

                EtceteraAndroid.showAlert("", Language.Get("post_failed"), Language.Get("pupup_internetok"));
            }
        }
    }

    /// <summary>
    /// Cancel and button both clear the alert flag and detach both failure handlers, so neither
    /// stays attached after the alert closes.
    /// </summary>
    protected void FailedTwitterCancel()
    {
        GameManager.instance.isTwitAlert = false;

        EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
        EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;
    }

    protected void FailedTwitter(string _button)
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

    /// <summary>
    /// Grants the daily Facebook bonus, shown in a short-lived effect object, the first time; after
    /// that it only plays the share sound. Either way the feed is recorded and the button
    /// refreshed.
    /// </summary>
    void SuccccesFacebook()
    {
        if (!GameManager.instance.HasFacebookDayBonus)
        {
            GameObject feedBonus = (GameObject)Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(feedBonus, GameManager.instance.GetFaceBookBonus());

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

    /// <summary>
    /// Reached from the confirm button of the alert and directly from a successful tweet sheet.
    /// Removing a handler that was never added is a no-op in C#, so both paths can share this
    /// unsubscribe.
    /// </summary>
    void SuccesTwitter(string _button)
    {
        GameManager.instance.isTwitAlert = false;

        EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
        EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;

        if (!GameManager.instance.HasTwitterDayBonus)
        {
            GameObject feedBonus = (GameObject)Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(feedBonus, GameManager.instance.GetTwitterBonus());

            Destroy(feedBonus, 2.0f);
        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }

        GameManager.instance.CompleteTwitterFeed();
        GameManager.instance.SetTwitter(m_objTwitter, false);
    }

    /// <summary>
    /// Starts from GameSetting's FADE_START overlay colour and fades to FADE_END over 1.5 seconds.
    /// </summary>
    void FadeIn()
    {
        CameraFade cameraFade = GetComponent<CameraFade>();

        cameraFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
        cameraFade.StartFade(GameSetting.instance.FADE_END, 1.5f);
    }

    /// <summary>
    /// Shows at most one queued popup per call, choosing by fixed priority, and disables this
    /// script so taps and the gauge stop while it is up. When nothing is left, it restores input,
    /// refreshes GP and the social buttons, and shows the app ad or plays the result sound.
    /// </summary>
    void SetPopUp()
    {
        if (0 < m_arrPopUp.Count)
        {
            if (m_arrPopUp.Contains("Level"))
            {
                // SetControl hands this object to the popup, which is told to take input with
                // SetScript(true).
                m_objPopUpGrade.SendMessage("SetControl", gameObject);
                m_objPopUpGrade.SendMessage("SetScript", true);
                SetScript(false);

                m_arrPopUp.Remove("Level");
                // UserExp already holds the new total from SetTitleRank, so this shows the level
                // reached.
                SetLevelView(GameManager.instance.UserExp);
            }
            else if (m_arrPopUp.Contains("Reward"))
            {
                m_objPopUpReward.SendMessage("SetControl", gameObject);
                m_objPopUpReward.SendMessage("SetScript", true);
                SetScript(false);

                m_arrPopUp.Remove("Reward");
            }
            else if (m_arrPopUp.Contains("Daily"))
            {
                // m_iDailyKill is set to the first pending threshold before the popup is created,
                // and that threshold is dequeued along with one "Daily" tag.
                if (0 < m_arrDailyQuest.Count)
                {
                    GameManager.instance.m_iDailyKill = (int)m_arrDailyQuest[0];                    
                    m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_DAILYQUESTRESULT, gameObject,string.Empty);
                    m_arrDailyQuest.RemoveAt(0);
                    SetScript(false);
                    m_arrPopUp.Remove("Daily");
                    return;
                }
            }
            else if (m_arrPopUp.Contains("Trophy"))
            {
                // The trophy index is sent before SetControl. The popup is then moved to z 80 and
                // its animation stopped and replayed so it starts from the beginning.
                m_objPopUpTrophy.SendMessage("SetTrophy", m_iTrophy);
                m_objPopUpTrophy.SendMessage("SetControl", gameObject);
                m_objPopUpTrophy.SendMessage("SetScript", true);
                SetScript(false);

                m_objPopUpTrophy.transform.localPosition = new Vector3(0, 0, 80);
                m_objPopUpTrophy.animation.Stop();
                m_objPopUpTrophy.animation.Play();
                m_arrPopUp.Remove("Trophy");
            }
            else if (m_arrPopUp.Contains("RandomSale"))
            {
                m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_RANDOMSALE, gameObject, string.Empty);
                SetScript(false);

                m_arrPopUp.Remove("RandomSale");
            }
        }
        else
        {
            // 팝업 다끝나면 여기
            ChangeGp();
            // Runs once the queue is empty: input and the screen view come back on.
            SetScript(true);
            
            GameManager.instance.SetFaceBook(m_objFaceBook);
            GameManager.instance.SetTwitter(m_objTwitter, false);

            // When app ads are enabled, the ad coroutine runs instead of the result sound.
            if (GameManager.instance.AppADResult)
            {
                SetAppADState();
            }
            else
            {
                audio.clip = m_sndResult;
                audio.Play();
            }
        }
    }
    
    /// <summary>
    /// Queues one "Daily" tag and its threshold for each of 300, 600 and 1000 kills crossed during
    /// this run. For example, 250 kills before and 650 after queue 300 and 600. The whole check is
    /// skipped if a "Daily" tag is already present.
    /// </summary>
    private void SetDaily()
    {
        if (!m_arrPopUp.Contains("Daily"))
        {
            // Called first so that TodayTotalKill and BeforTodayTotalKill refer to the current
            // day.
            GameManager.instance.DailyQuestDayCheck();

            int iTotalKill = GameManager.instance.TodayTotalKill;
            int iBeforTodayTotalKill = GameManager.instance.BeforTodayTotalKill;

            int iFirstQuest = 300;
            int iSecondQuest = 600;
            int iThirdQuest = 1000;

            if (iTotalKill >= iFirstQuest && iBeforTodayTotalKill < iFirstQuest)
            {
                m_arrDailyQuest.Add(iFirstQuest);
                m_arrPopUp.Add("Daily");
            }

            if (iTotalKill >= iSecondQuest && iBeforTodayTotalKill < iSecondQuest)
            {
                m_arrDailyQuest.Add(iSecondQuest);
                m_arrPopUp.Add("Daily");
            }

            if (iTotalKill >= iThirdQuest && iBeforTodayTotalKill < iThirdQuest)
            {
                m_arrDailyQuest.Add(iThirdQuest);
                m_arrPopUp.Add("Daily");
            }
        }
    }
    
    /// <summary>
    /// Counts results in GameManager.EventSaleCount. Below 9 it only increments; at exactly 9 it
    /// increments to 10 and always queues the sale. From 10 on, each result queues it only when
    /// m_cFixedProbability.NextProb() returns true.
    /// </summary>
    private void SetRandomSale()
    {
        if (GameManager.instance.EventSaleCount == 9)
        {
            GameManager.instance.EventSaleCount++;
            m_arrPopUp.Add("RandomSale");
        }
        else if (MAX_RANK <= GameManager.instance.EventSaleCount)
        {
            if (m_cFixedProbability.NextProb())
                m_arrPopUp.Add("RandomSale");
        }
        else
        {
            GameManager.instance.EventSaleCount++;
        }
    }

    /// <summary>
    /// Lets the inspector flags force popups when GameManager.instance.Test() is true. It runs
    /// before SetDaily and SetRandomSale, so their duplicate checks see the forced tags.
    /// </summary>
    private void TestPopUp()
    {
        if (GameManager.instance.Test())
        {
            if (bTestDaily)
            {
                if (!m_arrPopUp.Contains("Daily"))
                    m_arrPopUp.Add("Daily");
            }

            if (bTestLevel)
            {
                if (!m_arrPopUp.Contains("Level"))
                    m_arrPopUp.Add("Level");
            }

            if (bTestHellReward)
            {
                // Overwrites the run's kill count with 310 for the test reward, which also changes
                // the kill total shown by SetTitle.
                ZombieManagerScript.ResultGameData.iCountZombieKill = 310;

                
                if (!m_arrPopUp.Contains("Reward"))
                    m_arrPopUp.Add("Reward");

                
            }

            if (bTestTrophy)
            {
                m_iTrophy = 0;

                if (!m_arrPopUp.Contains("Trophy"))
                {
                    m_arrPopUp.Add("Trophy");
                    // Forces trophy 0 and increments its count in TrophyData, as a real first
                    // trophy would.
                    SetTrophyData();
                }
            }

            if (bTestRandomSale)
            {
                if (!m_arrPopUp.Contains("RandomSale"))
                    m_arrPopUp.Add("RandomSale");
            }
        }
    }

    /// <summary>
    /// Store-return path: recomputes the trophy icon from the current score without queuing a popup
    /// or touching TrophyData.
    /// </summary>
    private void ChangeTrophy()
    {    
        m_iScore = GameManager.instance.CurrentHellGateScore;
        m_iTrophy = GameSetting.instance.GetScoreThropy(m_iScore);

        // The texture path uses m_iTrophy + 1, so index 0 loads Trophy_1.
        m_objBarUp.transform.FindChild("Trophy").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Trophy/Trophy_" + (m_iTrophy+1).ToString());

        // With no trophy, the glow object and both of its children are switched off.
        if (-1 >= m_iTrophy)
        {
            GameObject glow = m_objBarUp.transform.FindChild("TrophyGlow").gameObject;

            glow.active = false;
            glow.transform.FindChild("TrophyGlowA").active = false;
            glow.transform.FindChild("TrophyGlowB").active = false;
        }
    }

    /// <summary>
    /// New-run path: queues "Reward" when the clear bonus for the kill count is positive, picks the
    /// trophy, and queues "Trophy" only the first time that trophy is earned.
    /// </summary>
    private void SetScore()
    {
        // The kill count comes from ZombieManagerScript.ResultGameData, which TestPopUp can
        // overwrite later but not before this call.
        if (0 < GameManager.instance.HellGateClearBonusGp(ZombieManagerScript.ResultGameData.iCountZombieKill))
        {
            if (!m_arrPopUp.Contains("Reward"))
                m_arrPopUp.Add("Reward");
        }

        m_iScore = GameManager.instance.CurrentHellGateScore;
        m_iTrophy = GameSetting.instance.GetScoreThropy(m_iScore);

        m_objBarUp.transform.FindChild("Trophy").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Trophy/Trophy_" + (m_iTrophy + 1).ToString());

        int[] arrThroph = GameSetting.instance.TrophyData;

        if (-1 < m_iTrophy)
        {
            // A stored count of 0 means the trophy has never been earned, so the popup is queued.
            // SetTrophyData then raises the count, so the next run with the same trophy shows no
            // popup.
            if (0 == arrThroph[m_iTrophy])
            {
                if (!m_arrPopUp.Contains("Trophy"))
                    m_arrPopUp.Add("Trophy");
            }
            SetTrophyData();
        }
        else
        {
            GameObject glow = m_objBarUp.transform.FindChild("TrophyGlow").gameObject;

            glow.active = false;
            glow.transform.FindChild("TrophyGlowA").active = false;
            glow.transform.FindChild("TrophyGlowB").active = false;
        }
    }

    /// <summary>
    /// Increments the count for m_iTrophy and assigns the array back through the TrophyData
    /// property. It needs m_iTrophy &gt;= 0, otherwise the index is out of range.
    /// </summary>
    private void SetTrophyData()
    {
        int[] arrThroph = GameSetting.instance.TrophyData;
        arrThroph[m_iTrophy]++;
        GameSetting.instance.TrophyData = arrThroph;
    }

    /// <summary>
    /// Re-enables this script and plays the idle animation.
    /// </summary>
    private void LateSetPopUp()
    {
        SetScript(true);
        animation.Play("UI_resulthellgate_default");
    }

	/// <summary>
	/// Scene entry. The store-return path only redraws and fetches ranks; a new run scores, posts
	/// and queues popups. SetTitle runs last so the play count includes this run.
	/// </summary>
	void Start()
	{
		Init();
		// Caches the child objects; every later step reads these fields, so SetObject must run
		// before them.
		SetObject();

        m_cFixedProbability = new FixedProbability();
        m_cFixedProbability.Init("Event_On_Sale", 5, 100, 22);

		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, false);

		// S_PRESCENE still holds the value set by the previous scene here, because this OnDisable
		// has not run yet.
		if("store" == GameSetting.instance.S_PRESCENE)
		{
			animation.Play("UI_resulthellgate_default");
			m_iAfterExp = GameManager.instance.UserExp;
			SetLevelView(m_iAfterExp);
			SetBarGauge(m_iAfterExp);

			ChangeTrophy();
            // The score was already posted after the run, so only the ranking is requested.
            StartCoroutine(RequestMyRank());
		}
		else
		{
			// SetScore runs before SetTitleRank because it sets m_iScore, which SetTitleRank adds
			// to the experience.
			SetScore();

			GameManager.instance.HellGatePlayCount++;
			GameManager.instance.HellGateTotalKill += ZombieManagerScript.ResultGameData.iCountZombieKill;

			SetTitleRank();   // 최종 점수 계산

			// The post completes asynchronously, and its rank request then builds the rank rows
			// later than this frame.
			StartCoroutine( PostScore());
			animation.Play("UI_resulthellgate");

			StartAllCheck();

		}

        // Writes the best score, current score, GP, kill count, play count and berserk bonus
        // texts.
        SetTitle();
		

	}

    private void SetAppADState()
    {
        StartCoroutine(GetAppADState());
    }

    /// <summary>
    /// Asks AppADState.aspx whether an ad is active for the "gunzombie.Google" category. If the
    /// reply's Result is true and PlayerPrefs holds 0 under the returned Id, it downloads the ad
    /// image and opens the ad popup with localized text lines.
    /// </summary>
    IEnumerator GetAppADState()
    {
        string strMarket = string.Empty;

        bool bAppADState = false;

        // Text lines for the current language, placed in Text_0, Text_1 and so on of the popup.
        ArrayList arrADText = GameManager.instance.GetADTextx(Language.CurrentLanguage().ToString());

        strMarket = "Google";

        WWWForm form = new WWWForm();
        // The market name is fixed to "Google", so both the category and the image name use it.
        form.AddField("Category", "gunzombie." + strMarket);
        string strAdress = ServerUrl;

        WWW www = new WWW(strAdress + "AppADState.aspx", form);

        yield return www;

        if (www.error == null)
        {
            Dictionary<string, object> dic = Json.Deserialize(www.text) as Dictionary<string, object>;

            // Result is compared with bool.TrueString ("True"), which matches the ToString of a
            // parsed JSON true.
            if (bool.TrueString == dic["Result"].ToString())
            {
                // 팝업 출력 조건을 통과
                if (0 == PlayerPrefs.GetInt(dic["Id"].ToString(), 0))
                {
                    // A stored 0, or a missing key, lets the ad show; this method reads the Id key
                    // but never writes it.
                    bAppADState = true;
                }
            }
        }

        if (bAppADState)
        {
            // The image is fetched only after the state check passes; a failed download shows
            // nothing.
            WWW wwwTexture = new WWW(strAdress + "images/AD" + strMarket + ".png");

            yield return wwwTexture;

            if (wwwTexture.error == null)
            {
                GameObject oSelectAD = (GameObject)Instantiate(Resources.Load("Common/PopUp/UI_AppAD"));
                GameObject objTexture = oSelectAD.transform.FindChild("TextureAppAD").gameObject;
                objTexture.renderer.material.mainTexture = wwwTexture.texture;

                GameSetting.instance.DestoryAd();

                if (null != arrADText)
                {
                    for (int iCount = 0; iCount < arrADText.Count; iCount++)
                    {
                        // Each text needs a child named Text_<index> on the popup prefab, so the
                        // list cannot be longer than the number of those children.
                        oSelectAD.transform.FindChild("Text_" + iCount.ToString()).GetComponent<ExText>().SetText(arrADText[iCount].ToString());
                    }
                }
                
                // Input stops while the ad popup is open, which receives this object through
                // SetControl.
                SetScript(false);
                
                oSelectAD.SendMessage("SetControl", gameObject);            
            }
        }
    }

	/// <summary>
	/// Builds the popup queue in order, test tags first, then shows the first popup.
	/// </summary>
	void StartAllCheck()
	{	
		TestPopUp();

		if(m_arrPopUp.Contains("Level"))
		{
            // Checked after TestPopUp so a forced Level popup also turns on the grade particle.
            m_bGradeEffect = true;
		}
		
		SetDaily();
		
		SetRandomSale();
		
		SetPopUp();
	}

	/// <summary>
	/// Sets the level label from the localized level name, and the icon from
	/// Textures/Level/Level_&lt;iId&gt;, for the level matching iExp.
	/// </summary>
	void SetLevelView(int iExp)
	{
        Level userLevel = GameManager.instance.GetLevel(iExp);

        ExText exLv = m_objBar.transform.FindChild("Text_Lv").GetComponent<ExText>();

        exLv.SetText(Language.Get(userLevel.strLevel));

        GameObject icon = m_objBar.transform.FindChild("UI_icon").gameObject;
        string strIcon = "Textures/Level/Level_" + userLevel.iId.ToString();
        Texture2D textIcon = (Texture2D)Resources.Load(strIcon);
        icon.renderer.material.mainTexture = textIcon;
	}

	/// <summary>
	/// Treats the gauge's current x scale as full width and shrinks it to the level fill rate. For
	/// example, a full width of 2.0 at rate 0.25 gives 0.5. A second call would take the already
	/// shrunk scale as the new full width.
	/// </summary>
	void SetBarGauge(int iExp)
	{
		m_fRefGauge = m_objLvGauge.transform.localScale.x;

		Vector3 temp = m_objLvGauge.transform.localScale;
		temp.x = m_fRefGauge * GameManager.instance.LevelRate(iExp);
		m_objLvGauge.transform.localScale = temp;
	}

	/// <summary>
	/// Finds and caches the screen's child objects by name. A missing child makes .gameObject
	/// throw, so the hierarchy names must match.
	/// </summary>
	void SetObject()
	{
        m_objBackLeft = transform.FindChild("back1").gameObject;
        m_objBackRight = transform.FindChild("back2").gameObject;

		m_objBarUp = transform.FindChild("Bar_Upper").gameObject;

        m_objBar = m_objBackRight.transform.FindChild("Level").gameObject;
		m_objScore = m_objBarUp.transform.FindChild("Score").gameObject;

        m_objLvGauge = m_objBar.transform.FindChild("UI_result_exp").gameObject;

        m_objInfo = m_objBackRight.transform.FindChild("Info").gameObject;
		m_objBarLow = transform.FindChild("Bar_Lower").gameObject;

        
        m_oControlRank = m_objBackLeft.transform.FindChild("TextRank").gameObject;
        GameManager.instance.SetActivie(m_oControlRank.transform.FindChild("BarRankPrivate").gameObject,false);
        m_objRankBar = m_oControlRank.transform.FindChild("BarRankServer").gameObject;


        m_objFaceBook = m_objBarUp.transform.FindChild("Facebook").transform.FindChild("FacebookResult").gameObject;
        m_objTwitter = m_objBarUp.transform.FindChild("Twitter").transform.FindChild("TwitterResult").gameObject;	

        int gp = GameManager.instance.Gp;
        // One badge per 2500 GP, clamped to 0 to 999. For example, 7600 GP shows 3, and 1000 GP or
        // a negative balance shows no badge.
        int badgeCount = gp / 2500;

        if (badgeCount <= 0)
        {
            badgeCount = 0;
        }
        else if (badgeCount > 999)
        {
            badgeCount = 999;
        }

        GameObject store = m_objBarLow.transform.FindChild("Store").gameObject;
        GameObject badgePosition = store.transform.FindChild("BadgePosition").gameObject;

        // The badge is created only for a non-zero count and is placed at 0.75 scale at
        // BadgePosition.
        if (badgeCount != 0)
        {
            GameObject badge = (GameObject)Instantiate(Resources.Load("Common/Badge000"));
            badge.transform.parent = badgePosition.transform;
            badge.transform.localPosition = new Vector3(0, 0, 0);
            badge.transform.localScale = new Vector3(0.75f, 0.75f, 1);

            TextMesh numBadge = badge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
            numBadge.text = badgeCount.ToString();
	    	
        }

	}
    /// <summary>
    /// Fills in the score texts. The "New" mark stays visible when the current score equals or
    /// beats the stored best, and is hidden only when it is lower.
    /// </summary>
    void SetTitle()
    {
        string strBestScore = GameSetting.instance.CommaCount(GameManager.instance.HellGateBestScore);
        string strCurrentScore = GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore);

        m_objScore.transform.FindChild("Text_HellGateHighScore").GetComponent<TextMesh>().text = strBestScore;
        m_objScore.transform.FindChild("Text_HellGateOver").GetComponent<TextMesh>().text = strCurrentScore;

        // HellGateBestScore is read as stored; nothing in this class raises it except
        // SetPrivateRank.
        if (GameManager.instance.CurrentHellGateScore < GameManager.instance.HellGateBestScore)
        {
            m_objScore.transform.FindChild("Text_HellGateNew").active = false;
        }

        // GP is refreshed here and again after the last popup, once rewards have been shown.
        ChangeGp();

        m_objInfo.transform.FindChild("Text_NumKill").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill);
        m_objInfo.transform.FindChild("Text_NumPlayCount").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(GameManager.instance.HellGatePlayCount);
        m_objInfo.transform.FindChild("Text_NumBonusScore").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(GameManager.instance.BerserkBonusScore);
    }

    /// <summary>
    /// Writes the current GP, comma formatted, to the top bar.
    /// </summary>
    void ChangeGp()
    {
        m_objBarUp.transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(GameManager.instance.Gp);
    }

    /// <summary>
    /// Restarts the gauge fill from empty; UpdateGauge then animates it to the level rate of
    /// m_iAfterExp.
    /// </summary>
    void StartGaugeAnimation() 
    {
        m_bStartGauge = true;
        m_fGaugeAni = 0;
    }

    /// <summary>
    /// Loads the local top-ten array, creating ten zeros in PlayerPrefs on first use. m_iMyRankNum
    /// is reset to MAX_RANK, meaning the player's row is not yet found.
    /// </summary>
    private void SetRank()
    {
        m_iMyRankNum = MAX_RANK;

        if (!PlayerPrefs.HasKey("PrivateHellGateAllRank"))
        {
            for (int i = 0; i < MAX_RANK; i++)
            {
                m_arrRank[i] = 0;
            }
            PlayerPrefsX.SetIntArray("PrivateHellGateAllRank", m_arrRank);
        }

        m_arrRank = PlayerPrefsX.GetIntArray("PrivateHellGateAllRank");
    }
    /// <summary>
    /// Merges the current score, the stored ten and the best score, sorts them highest first and
    /// keeps ten. The first entry becomes the new best score and is saved.
    /// </summary>
    private void SetPrivateRank()
    {
        SetRank();

        ArrayList arrScore = new ArrayList();
        arrScore.Add(GameManager.instance.CurrentHellGateScore);

        for (int i = 0; i < MAX_RANK; i++)
        {
            arrScore.Add(m_arrRank[i]);
        }

        // The best score is added only when no equal value is already present, so it does not take
        // two slots. Two equal values from the current score and the stored list both stay.
        bool isDup = false;
        foreach (int score in arrScore)
        {
            if (score == GameManager.instance.HellGateBestScore)
            {
                isDup = true;
                break;
            }
        }

        if (isDup == false)
        {
            arrScore.Add(GameManager.instance.HellGateBestScore);
        }
        // ArrayList.Sort is ascending, so Reverse gives highest first. For example, stored 500 and
        // 300, current 400 and best 500 give 500, 400, 300, then zeros.
        arrScore.Sort();
        arrScore.Reverse();

        for (int i = 0; i < MAX_RANK; i++)
        {
            m_arrRank[i] = (int)arrScore[i];
        }
        // Always at least as large as the previous best, because the best score was part of the
        // merged list.
        GameManager.instance.HellGateBestScore = m_arrRank[0];

        PlayerPrefsX.SetIntArray("PrivateHellGateAllRank", m_arrRank);

        ViewPrivatePosition(m_arrRank);
    }

    /// <summary>
    /// Draws exactly ten rows under the rank control. Entries from listRank fill the first rows,
    /// and the rest get the placeholders "000000th", "---" and "0". The first three rows are white,
    /// the others grey, and the player's row is cyan with the highlight bar attached. The list then
    /// scrolls to the player.
    /// </summary>
    void ViewRank()
    {
        for (int i = 0; i < MAX_RANK; ++i)
        {
            if (i < listRank.Count)
            {
                GameObject goRank = (GameObject)(Instantiate(m_oTextRank));
                goRank.transform.parent = m_oControlRank.transform;
                goRank.transform.localPosition = new Vector3(-100.0f, -4 + HEIGHT_RANK * i, 0);
                goRank.transform.localScale = new Vector3(7, 7, 1);
                goRank.GetComponent<TextMesh>().text = listRank[i].rank.ToString() + GameSetting.instance.GetRankString((int)listRank[i].rank);

                GameObject goData = (GameObject)(Instantiate(m_oTextNick));
                goData.transform.parent = m_oControlRank.transform;
                goData.transform.localPosition = new Vector3(-85.0f, -4 + HEIGHT_RANK * i, 0);
                goData.transform.localScale = new Vector3(6, 6, 1);
                // Nicknames longer than ten characters are cut to ten; for example, "ABCDEFGHIJKL"
                // shows as "ABCDEFGHIJ".
                goData.GetComponent<TextMesh>().text = listRank[i].nick.Length <= MAX_RANK ? listRank[i].nick : listRank[i].nick.Remove(MAX_RANK);

                GameObject goKilled = (GameObject)(Instantiate(m_oTextKilled));
                goKilled.transform.parent = m_oControlRank.transform;
                goKilled.transform.localPosition = new Vector3(250.0f, -4 + HEIGHT_RANK * i, 0);
                goKilled.transform.localScale = new Vector3(7, 7, 1);
                goKilled.GetComponent<TextMesh>().text = listRank[i].score.ToString();

                // The first three list entries are the top three in both server branches, so index
                // alone decides the white colour.
                if (i < 3)
                {
                    goRank.GetComponent<TextMesh>().color = Color.white;
                    goData.GetComponent<TextMesh>().color = Color.white;
                    goKilled.GetComponent<TextMesh>().color = Color.white;
                }
                else
                {
                    goRank.GetComponent<TextMesh>().color = new Color(0.549f, 0.549f, 0.549f, 1f);
                    goData.GetComponent<TextMesh>().color = new Color(0.549f, 0.549f, 0.549f, 1f);
                    goKilled.GetComponent<TextMesh>().color = new Color(0.549f, 0.549f, 0.549f, 1f);
                }


                // The player's row is found by GUID rather than by index, so it is highlighted
                // wherever the server window placed it.
                if (my_ranking != null)
                {
                    if (my_ranking.guid == listRank[i].guid)
                    {
                        m_objRankBar.SetActive(true);
                        m_objRankBar.transform.parent = goKilled.transform;
                        m_objRankBar.transform.localPosition = new Vector3(-33.0f, 0.33f, 1);

                        goRank.GetComponent<TextMesh>().color = new Color(0.129f, 0.9f, 0.9f, 1f);
                        goData.GetComponent<TextMesh>().color = new Color(0.129f, 0.9f, 0.9f, 1f); ;
                        goKilled.GetComponent<TextMesh>().color = new Color(0.129f, 0.9f, 0.9f, 1f);
                    }
                }
                else
                {
                    m_objRankBar.SetActive(false);
                }
            }
            else
            {
                // Placeholder row used when the server returned fewer than ten entries.
                GameObject goRank = (GameObject)(Instantiate(m_oTextRank));
                goRank.transform.parent = m_oControlRank.transform;
                goRank.transform.localPosition = new Vector3(-100.0f, -4 + HEIGHT_RANK * i, 0);
                goRank.transform.localScale = new Vector3(7, 7, 1);
                goRank.GetComponent<TextMesh>().text = "000000th";

                GameObject goData = (GameObject)(Instantiate(m_oTextNick));
                goData.transform.parent = m_oControlRank.transform;
                goData.transform.localPosition = new Vector3(-85.0f, -4 + HEIGHT_RANK * i, 0);
                goData.transform.localScale = new Vector3(6, 6, 1);
                goData.GetComponent<TextMesh>().text = "---";

                GameObject goKilled = (GameObject)(Instantiate(m_oTextKilled));
                goKilled.transform.parent = m_oControlRank.transform;
                goKilled.transform.localPosition = new Vector3(250.0f, -4 + HEIGHT_RANK * i, 0);
                goKilled.transform.localScale = new Vector3(7, 7, 1);
                goKilled.GetComponent<TextMesh>().text = "0";

                goRank.GetComponent<TextMesh>().color = new Color(0.549f, 0.549f, 0.549f, 1f);
                goData.GetComponent<TextMesh>().color = new Color(0.549f, 0.549f, 0.549f, 1f);
                goKilled.GetComponent<TextMesh>().color = new Color(0.549f, 0.549f, 0.549f, 1f);
            }

        }

        // Scrolls using m_iMyRankNum as set by RequestMyRank.
        SetRankPositon();
    }

    /// <summary>
    /// Draws the local top ten, marks the first row equal to the current score, then scrolls to it.
    /// </summary>
    void ViewPrivatePosition(int[] arrRank)
    {
        for (int i = 0; i < MAX_RANK; i++)
        {
            // Only the first match is marked. With no match, m_iMyRankNum stays MAX_RANK from
            // SetRank.
            if (arrRank[i] == GameManager.instance.CurrentHellGateScore)
            {
                m_iMyRankNum = i;
                    
                break;
            }
        }

        for (int i = 0; i < MAX_RANK; i++)
        {
            // rank
            GameObject goRank = (GameObject)(Instantiate(m_oTextRank));
            goRank.transform.parent = m_oControlRank.transform;
            goRank.transform.localPosition = new Vector3(-110.0f, -4 + HEIGHT_RANK * i, 0);
            goRank.transform.localScale = new Vector3(8.0f, 8.6f, 1);
            goRank.GetComponent<TextMesh>().text = (i+1).ToString() + GameSetting.instance.GetRankString(i+1);

            // kill
            GameObject goKilled = (GameObject)(Instantiate(m_oTextKilled));
            goKilled.transform.parent = m_oControlRank.transform;
            goKilled.transform.localPosition = new Vector3(122.0f, -4 + HEIGHT_RANK * i, 0);
            goKilled.transform.localScale = new Vector3(8, 8, 1);

            // The marked row gets the highlight bar and a cyan material colour on its score text.
            if (m_iMyRankNum == i)
            {
                m_objRankBar.transform.parent = goKilled.transform;
                m_objRankBar.transform.localPosition = new Vector3(-16.0f, 0.33f, 1);
                goKilled.renderer.material.color = new Color(0.12941177f, 0.9372549f, 0.92941177f);
            }
            goKilled.GetComponent<TextMesh>().text = arrRank[i].ToString();
        }

        SetPrivatePositon();
    }

    /// <summary>
    /// Scrolls the rank control so the player's row stays on screen: indexes below 6 do not move
    /// it.
    /// </summary>
    private void SetPrivatePositon()
    {
        if (MAX_VIEW_RANK > m_iMyRankNum)
        {
            m_oControlRank.transform.localPosition += new Vector3(0, 0);
        }
        else
        {
            // Each row past the sixth moves it up 44 units. For example, index 8 gives (8 + 1 - 6)
            // * 44 = 132, and the not-found value 10 gives 220.
            m_oControlRank.transform.localPosition += new Vector3(0, (m_iMyRankNum + 1 - 6) * 44);
        }
    }

    /// <summary>
    /// Same scroll rule as SetPrivatePositon, applied to the server rank rows.
    /// </summary>
    private void SetRankPositon()
    {
        
        if (MAX_VIEW_RANK > m_iMyRankNum)
        {
            m_oControlRank.transform.localPosition += new Vector3(0, 0);
        }
        else
        {
            m_oControlRank.transform.localPosition += new Vector3(0, (m_iMyRankNum + 1 - 6) * 44);
        }
    }
   
    /// <summary>
    /// Turns this screen's input on or off. Disabling the component stops Update, gauge included,
    /// and fires OnDisable; enabling it fires OnEnable. The screen view, grade particle and
    /// animation follow the same flag.
    /// </summary>
    void SetScript(bool bOn)
    {
        // Looks up this same component by type name, so it toggles itself.
        ResultHellGateScript Script = GetComponent("ResultHellGateScript") as ResultHellGateScript;
        Script.enabled = bOn;

        if (bOn)
        {
            GameManager.instance.SetView(gameObject, true);
            if (m_bGradeEffect)
            {
                m_objBar.transform.FindChild("GradeParticle").active = true;
            }

            animation.Play();
        }
        else
        {
            animation.Stop();
            GameManager.instance.SetView(gameObject, false);
        }
    }

    /// <summary>
    /// Grows the gauge each frame toward the level rate of m_iAfterExp at rate / m_fGaugeTime per
    /// second. For example, rate 0.6 with time 0.5 fills at 1.2 per second, taking 0.5 seconds. It
    /// then clamps to the rate and stops.
    /// </summary>
    void UpdateGauge()
    {
        if (m_bStartGauge)
        {
            float fRate = GameManager.instance.LevelRate(m_iAfterExp);
            // A target rate of 0 gives zero speed, but the clamp on the first frame still ends the
            // animation.
            float fTime = (fRate) / m_fGaugeTime;

            m_fGaugeAni += fTime * Time.deltaTime;

            if (fRate <= m_fGaugeAni)
            {
                m_fGaugeAni = fRate;
                m_bStartGauge = false;
            }

            Vector3 temp = m_objLvGauge.transform.localScale;
            temp.x = m_fRefGauge * m_fGaugeAni;
            m_objLvGauge.transform.localScale = temp;
        }

    }

    /// <summary>
    /// Clamps the rank control's y to the range 80 to 256 before applying it, and skips the move if
    /// the control is gone.
    /// </summary>
    void SetPrivateRankPostion(Vector3 vPos)
    {
        if (80 > vPos.y)
        {
            vPos.y = 80;
        }

        float iMaxY = 256;

        if (iMaxY < vPos.y)
        {
            vPos.y = iMaxY;
        }

        if (m_oControlRank)
        {
            m_oControlRank.transform.localPosition = vPos;
        }
    }

    /// <summary>
    /// Same clamp as SetPrivateRankPostion; this one is used by touch dragging in Update.
    /// </summary>
    void SetServerRankPostion(Vector3 vPos)
    {
        if (80 > vPos.y)
        {
            vPos.y = 80;
        }

        float iMaxY = 256;

        if (iMaxY < vPos.y)
        {
            vPos.y = iMaxY;
        }

        if (m_oControlRank)
        {
            m_oControlRank.transform.localPosition = vPos;
        }
    }

    /// <summary>
    /// Going to "Select" calls GameSetting.ProgressLoad before the load starts.
    /// </summary>
    void StarNextLevel(string strNextScene)
    {
        if (strNextScene == "Select")
        {
            GameSetting.instance.ProgressLoad();
        }
        StartCoroutine(NextLevel(strNextScene));
    }
    /// <summary>
    /// Stops input, fades toward FADE_START over 0.3 seconds and loads the scene asynchronously;
    /// the fade and the load run at the same time.
    /// </summary>
    protected IEnumerator NextLevel(string strScene)
    {
        // Disabling first keeps further taps from starting a second scene load.
        SetScript(false);
        CameraFade m_sFade = GetComponent<CameraFade>();
        m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
        AsyncOperation async = Application.LoadLevelAsync(strScene);
        yield return async;
    }

    /// <summary>
    /// Leaves to the Select scene; used by the Escape key and the Quit button.
    /// </summary>
    void Quit()
    {
        StarNextLevel("Select");
    }
    
    /// <summary>
    /// Handles Escape, the gauge animation, dragging on the left half of the screen to scroll the
    /// ranks, and button taps. Taps are matched by the name of the collider hit when the touch
    /// ends.
    /// </summary>
    void Update() 
    {
    	
        // Escape returns right away, so the gauge is not advanced on that frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }
        
        UpdateGauge();

        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // Only touches on the left half scroll the rank list, which sits on the left
                // background.
                if (Screen.width / 2 > touch.position.x)
                {
                    Vector3 vMove = m_oControlRank.transform.localPosition;
                    // The drag moves the list twice the finger's vertical delta, then
                    // SetServerRankPostion clamps it.
                    vMove.y += touch.deltaPosition.y*2;
                    
                    SetServerRankPostion(vMove);
                }
            }

            // Raycasts from the main camera at the release point and plays the select sound for
            // any hit collider.
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 pos = (Vector3)(touch.position);

                Ray ray = Camera.main.ScreenPointToRay(pos);

                if (Physics.Raycast(ray, out hit))
                {
                    string objName = hit.collider.gameObject.name;

                    // The select sound plays here for every hit, and the TwitterResult branch
                    // plays it once more.
                    audio.clip = m_sndSelect;
                    audio.Play();

                    if ("Revenge" == objName)
                    {
                        StarNextLevel(GameSetting.instance.SCENE_GAME);
                    }
                    if ("Quit" == objName)
                    {
                        Quit();
                    }

                    if ("Capture" == objName)
                    {
                        GameObject CaptureEffect = (GameObject)Instantiate(Resources.Load("Common/Popup/Capture"));
                        CaptureEffect.animation.Play("Capture");

						SaveImage();
                    }

                    // Returns right after starting the store load; the other branches fall through
                    // to the remaining name checks.
                    if ("Store" == objName)
                    {
                        StarNextLevel("store");
                        return;
                    }

                    if ("LeaderBoard" == objName)
                    {
	                }

                    if ("Berserk" == objName)
                    {
                        // Upgrade and trophy-list popups are parented to the main camera at z 20,
                        // receive this object through SetControl, and take over input.
                        GameObject scorePopUp = (GameObject)Instantiate(Resources.Load("Common/Popup/HellGateUpgrade"));
                        scorePopUp.transform.parent = Camera.main.transform;
                        scorePopUp.transform.localPosition = new Vector3(0, 0, 20);
                        SetScript(false);

                        scorePopUp.SendMessage("SetControl", gameObject);
                    }
                    if ("Trophy" == objName)
                    {
                        GameObject scorePopUp = (GameObject)Instantiate(Resources.Load("Common/Popup/TrophyListPopUp"));
                        scorePopUp.transform.parent = Camera.main.transform;
                        scorePopUp.transform.localPosition = new Vector3(0, 0, 20);
                        scorePopUp.SendMessage("SetControl", gameObject);
                        SetScript(false);
                    }
                    if ("FacebookResult" == objName)
                    {
						string uaa_title = "Hell Gate Score";
						string uaa_message = Language.Get("result_hellgate_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) +
							Language.Get("result_hellgate_feed2") + GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore) + Language.Get("result_hellgate_feed3");
						
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_HELLGATE, uaa_title, uaa_message, string.Empty, "1");

                        // In test mode the Facebook success path runs at once, without waiting for
                        // the platform callback.
                        if (GameManager.instance.Test())
                            CompleteFaceBookFeed(string.Empty);
                    }
                    if ("TwitterResult" == objName)
                    {
                        // In test mode the Twitter reply path runs with true as the result.
                        audio.clip = m_sndSelect;
                        audio.Play();
						string uaa_message = Language.Get("result_hellgate_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) +
							Language.Get("result_hellgate_feed2") + GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore) + Language.Get("result_hellgate_feed3");

						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_HELLGATE, string.Empty, uaa_message, string.Empty, "1");

                        if (GameManager.instance.Test())
                            CompleteTwitterFeed(true);
                    }
                } // end of RayHit's
            }
        }

    }

	/// <summary>
	/// Grabs the full screen into an RGB24 texture, encodes it as PNG and frees the texture. It
	/// then writes the PNG to myImage.png under persistentDataPath, replacing the previous capture,
	/// and returns that path.
	/// </summary>
	private string saveScreenshotToSDCard()
	{
		Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

		// ReadPixels copies from the currently active render target into the texture starting at
		// its origin.
		screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);

		// A fixed file name means each capture overwrites the last one before it is copied to the
		// gallery.
		string fileName = "myImage.png";
		string imageSavePath = System.IO.Path.Combine(Application.persistentDataPath, fileName);
		System.IO.File.WriteAllBytes(imageSavePath, bytes);
		return imageSavePath;
	}

	/// <summary>
	/// Saves the capture and copies it into the Android gallery, logging whether the copy
	/// succeeded.
	/// </summary>
	private void SaveImage()
	{
		string path = saveScreenshotToSDCard();

		bool didSaveToGallery = EtceteraAndroid.saveImageToGallery(path, "My image from Unity");
		Debug.Log("did save to gallery: " + didSaveToGallery);
	}
}
