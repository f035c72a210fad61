/*
 * Holds a lazily created singleton that serves as the game's central store and facade. It keeps
 * session state in plain fields and persists player progress through PlayerPrefs and
 * EncryptedPlayerPrefs under fixed string keys. It forwards level, gun, objective, achievement,
 * item, supply, social-bonus and notice queries to data objects that it creates and mostly
 * initializes in its constructor. Callers reach everything through instance, whose first access
 * builds the object, loads items and seeds starting resources for a new player. Many persisted
 * counters only move upward, and daily gates compare today's date as a yyyyMMdd integer with a
 * stored one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager
{
	#region Property
	// Singleton
	private	static GameManager	s_Instance = null;
    /// <summary>
    /// One frame at 60 frames per second (1/60). GetInputTime scales this fixed step by
    /// Time.timeScale instead of using the measured frame time.
    /// </summary>
    public const float FIXTIME = 0.0166666675f;

	public bool StartSelect;
	
    /// <summary>
    /// Name of the current gun. GetGunData with no name and LastStage both key on it, so changing
    /// it switches which gun's records they read. It starts as AK-47.
    /// </summary>
    public string strGun;
	private	int		iGunStage;
	private int		m_iSet;
	private int		m_iStage;
	
	/// <summary>
	/// True while the slow-motion item is active. Only SetBlitTime sets it, and GetGameTime and
	/// GetInputTime read it to double their time step.
	/// </summary>
	private bool	m_bItem;

	/// <summary>
	/// These hell-wave values live only in memory and reset when the process restarts, unlike the
	/// records kept in player prefs.
	/// </summary>
	private int		m_iSaveHellWaveKill;
	private int		m_iSaveCurrentHellWaveKill;
	private int		m_iSaveHellWave;
	
	public int		m_iEventSaleCount;
	public int		m_iObjective;
	public FireRateMode	m_eSimFireMode;
	public bool		m_bMissionFailed;
	public bool		m_bBossRushFailed;
	public EOption	m_bSelectOption;
	public bool		m_bHellMode;
	public int		m_iContinueHeadShotCombo;
	public bool		isTwitAlert;
	public MARKET	selectedMarket;
	
	/// <summary>
	/// This property and the popup and promotion strings below read and write PlayerPrefs directly,
	/// so they survive restarts. A missing key reads as an empty string.
	/// </summary>
	public string strPopupItem{
		get{
            return PlayerPrefs.GetString("PopupItem", string.Empty);
		}		
		set{
			PlayerPrefs.SetString("PopupItem", value);
		}
	}
	
	public string strPopupItemName{
		get{
			return PlayerPrefs.GetString("PopupItemName", string.Empty);
		}
		
		set{
			PlayerPrefs.SetString("PopupItemName", value);
		}		
	}
	public string strPopupPackage{		
		get{
			return PlayerPrefs.GetString("PopupPackage", string.Empty);
		}
		set{
			PlayerPrefs.SetString("PopupPackage", value);
		}
	}	
	public string strPromotionId {		
		get{
			return PlayerPrefs.GetString("PromotionId", string.Empty);
		}
		
		set{
			PlayerPrefs.SetString("PromotionId", value);
		}
	}	
	 
	 /// <summary>
	 /// On the first read with nothing stored, copies SystemInfo.deviceUniqueIdentifier into
	 /// PlayerPrefs and then returns the stored copy. Later reads keep returning that first saved
	 /// value, even if the device identifier changes.
	 /// </summary>
	 public string UUID 
	 {
		 get
		 {
			 if(string.Empty == PlayerPrefs.GetString("UUID", string.Empty))
			 {
                 PlayerPrefs.SetString("UUID", SystemInfo.deviceUniqueIdentifier);
			 }
			return PlayerPrefs.GetString("UUID", string.Empty);
			 
		 }
	 }
	
	/// <summary>
	/// Initializes Google Play in-app billing through GoogleIAB.init with the license key string.
	/// </summary>
	public void InitIAB(){
        string v_strLicenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        GoogleIAB.init(v_strLicenseKey);
	}
	
	/// <summary>
	/// Stored inverted: 0 means enabled. A fresh install with no key therefore reads as true, and
	/// setting false writes 1.
	/// </summary>
	public bool NoticePushSunday{
		get{
            if(0 == PlayerPrefs.GetInt("NoticePushSunday", 0))
				return true;
			else return false;
		}
				
		set{
			if(value){
				PlayerPrefs.SetInt("NoticePushSunday", 0);
			}else{
				PlayerPrefs.SetInt("NoticePushSunday", 1);					
			}
		}
	}
	
	/// <summary>
	/// Uses the same inverted encoding as NoticePushSunday: an absent key or 0 reads as true.
	/// </summary>
	public bool NoticePushSaturday{
		get{
			if(PlayerPrefs.GetInt("NoticePushSaturday", 0) == 0)
				return true;
			else
				return false;
		}
		
		set{
			if(value){
				PlayerPrefs.SetInt("NoticePushSaturday", 0);
			}
			else{
				PlayerPrefs.SetInt("NoticePushSaturday", 1);
			}
		}
	}
	
	private bool	m_NoticeTitleTextState;
	
	public bool NoticeTitleTextState {
		get{
			return m_NoticeTitleTextState;
		}
		
		set{
			m_NoticeTitleTextState = value;
		}
	}
	
	private Texture2D	m_PopUpNoticeTexture;
	public Texture2D	PopUpNoticeTexture{
		get{
			return m_PopUpNoticeTexture;
		}
		
		set{
			m_PopUpNoticeTexture = value;
		}
	}
	
	public int TotalEarn {
		get{
			return PlayerPrefs.GetInt("TotalEarn", 0);
		}
		
		set{
			PlayerPrefs.SetInt("TotalEarn", value);
		}
	}
	
	/// <summary>
	/// Any stored value other than 0 reads as true. The setter writes 1 or 0.
	/// </summary>
	public bool CompleteRateBonus {
		get{
			if(PlayerPrefs.GetInt("CompleteRateBonus", 0) == 0){
				return false;
			}else{
				return true;
			}
		}
		
		set{
			if(value == true){
				PlayerPrefs.SetInt("CompleteRateBonus", 1);
			}else{
				PlayerPrefs.SetInt("CompleteRateBonus", 0);
			}
		}
	}
	
	/// <summary>
	/// Only a stored 1 reads as true. The setter writes only when given true, so this property
	/// cannot clear the flag once it is set.
	/// </summary>
	public bool CompleteTutorial{
		get{
			if(PlayerPrefs.GetInt("CompleteTutorial", 0) == 1){
				return true;
			}else{
				return false;
			}
		}
		
		set{
			if(value == true){
                PlayerPrefs.SetInt("CompleteTutorial", 1);
			}
		}
	}
	
	
	// 지옥 1~30웨이브 최대 킬 점수
	public int CurrentHellWave{
		get{
			return m_iSaveHellWave;
		}

		set{
			m_iSaveHellWave = value;			
		}
	}
	
	/// <summary>
	/// CurrentHellWave, CurrentHellWaveMaxKill and CurrentHellKill just wrap the m_iSave fields, so
	/// they hold session values only.
	/// </summary>
	public int	CurrentHellWaveMaxKill{
		get{
			return m_iSaveHellWaveKill;
		}
		
		set{
			m_iSaveHellWaveKill = value;			
		}
	}
	
	// 지옥 1~30 현재 웨이브에서 누적킬수, 결과창에서 점수 산출시마다 적용
	public int	CurrentHellKill {
		get{
			return m_iSaveCurrentHellWaveKill;	
		}
		
		set{
			m_iSaveCurrentHellWaveKill = value;		
		}
	}
	
	
	/// <summary>
	/// Session-only scores, exposed through CurrentHellGateScore and BerserkBonusScore and never
	/// written to player prefs.
	/// </summary>
	int m_iSaveCurrentHellGateScore;
	int m_iBerserkBonusScore;
	
	public int CurrentHellGateScore {
		get{
			return m_iSaveCurrentHellGateScore;	
		}
		
		set{
			m_iSaveCurrentHellGateScore = value;		
		}
	}
	
	public int BerserkBonusScore {
		get{
			return m_iBerserkBonusScore;
		}
		
		set{
			m_iBerserkBonusScore = value;			
		}
	}
	
			
	public enum EOption
	{
		Option_General,
		Option_Simulation,
		Option_Game,
		MAX_OPTION,
	};	
	
	/// <summary>
	/// Each data object is created along with the manager. The constructor initializes the level,
	/// gun, achievement, SNS bonus, clear bonus, supply, message and reward data. Item data is
	/// initialized by LoadDataItem from instance, and objective and notice data load later through
	/// LoadObjectiveData, NoticeTextLoad and ADTextLoad.
	/// </summary>
	private PlayerData m_DataPlayer	= new PlayerData();
	private	OptionData m_DataOption	= new OptionData();
	
		
	private	LevelDataScript		m_DataLevel		= new LevelDataScript();
	private	GunDataScript		m_DataGun		= new GunDataScript();
	private ObjectiveDataScript	m_DataObjective = new ObjectiveDataScript();
	public  AchievementDataScript		m_DataAchievement	= new AchievementDataScript();
	private	ItemDataScript		m_DataItem		= new ItemDataScript();
	private SupplyDataScript	m_DataSupply	= new SupplyDataScript();
	private SNSBonusScript		m_DataSnsBonus	= new SNSBonusScript();
	private ClearBonusScritp	m_ClearBonus	= new ClearBonusScritp();
	private AdPopCornRewardDataScript m_AdPopCornReward = new AdPopCornRewardDataScript();
	public FacebookMessageDataScript m_DataFacebookmessage = new FacebookMessageDataScript();
	private NoticeTextDataScript m_DataNoticeText = new NoticeTextDataScript();
	
	
	/// <summary>
	/// Private, so only the instance getter can build it. It also writes
	/// GameSetting.instance.S_PRESCENE, so the first access here touches the GameSetting singleton
	/// too. The last two steps snapshot the stored TodayTotalKill into BeforTodayTotalKill and pass
	/// the stored best headshot combo to the achievement data, which must already be created above.
	/// </summary>
	private GameManager ()
	{
		strGun			= "AK-47";
		m_iStage		= 1;
		m_iSet			= 1;
		m_iContinueHeadShotCombo = 0;
		GameSetting.instance.S_PRESCENE = "Select";
		m_eSimFireMode	= FireRateMode.ONE_SHOT;
		// 각종 Data Script 초기화
		m_DataLevel.Init();
		m_DataGun.Init();
		m_DataAchievement.Create();
		m_DataSnsBonus.Init();
		m_ClearBonus.Init();
		m_DataSupply.Init();
		m_DataFacebookmessage.Init();
		m_AdPopCornReward.Init();
		
		m_bItem = false;
		
		m_bMissionFailed = false;
		m_bBossRushFailed = false;
		
		m_bSelectOption	= EOption.Option_General;
		
		BeforTodayTotalKill = TodayTotalKill;
		m_DataAchievement.SetCurrentTotalHeadShotCombo(HeadShotCombo);
		
	}

	/// <summary>
	/// Builds the singleton on first read. Because s_Instance is assigned before LoadDataItem and
	/// LoadDataPlayer run, the calls to instance inside CreatePlayerData return this same object
	/// instead of building another. Item loading, player seeding and the reset of StartSelect and
	/// m_iObjective run once per process.
	/// </summary>
	public static GameManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GameManager();
				
				s_Instance.LoadDataItem();
				s_Instance.LoadDataPlayer();
				s_Instance.StartSelect = false;
				s_Instance.m_iObjective = 0;
			}
			return s_Instance;
		}
	}
	
	#endregion
	
	#region Achieve	

    /*============================================================
     *            퀘스트 기능영역
     ============================================================*/
    
	public SCOUNT[] GetAchieveData(ACHIEVEMENT_TYPE eAchieve)
	{
		return m_DataAchievement.GetAchieveData( eAchieve );
	}
	
	/// <summary>
	/// Each Report method forwards its count to the achievement data and returns that object's
	/// result. None of them change state held in this class.
	/// </summary>
	public int ReportTotalKill(int iTotalKill)
	{
		return m_DataAchievement.ReportTotalKill( iTotalKill );
	}
	
	public int ReportTotalHeadShot(int iTotalHeadShot)
	{
		return m_DataAchievement.ReportTotalHeadShot( iTotalHeadShot );
	}

    public int ReportTotalHeadShotCombo(int iTotalHeadShotCombo)
    {
        return m_DataAchievement.ReportTotalHeadShotCombo( iTotalHeadShotCombo );
    }

	public int ReportHellWaveKill(int iHellWaveKill)
	{
		return m_DataAchievement.ReportHellWaveKill( iHellWaveKill );
	}
	public int ReportSRank(int iSRank)
	{
		return m_DataAchievement.ReportSRank( iSRank );
	}
	public int ReportGunCollect(int iGun)
	{
		return m_DataAchievement.ReportGunCollect( iGun );
	}
	
	public int ReportGunMaster(int iGun)
	{
		return m_DataAchievement.ReportGunMaster( iGun );
	}
    #endregion
	
	#region objective	

    /*============================================================
     *          오브젝티브, 임무 가져오기
     ============================================================*/
    public ArrayList GetArrayObjective(int iSet, int iGroup = -1)
    {
        // iGroup defaults to -1 and is passed through unchanged to the objective data.
        return m_DataObjective.GetArrayObjective(iSet, iGroup);
    }
	
	public int GetCurrentGroupNum(int iSet){
		return m_DataObjective.GetCurrentGroupNum(iSet);
	}
	
	public ArrayList[] TotalObjective(){
		return m_DataObjective.TotalObjective();
	}
	
	/// <summary>
	/// Indexes TotalObjective() by iSet, so iSet must be a valid index into that array. Each entry
	/// is a list of groups, and each group is a list of ObjectiveData. The set is clear only if
	/// every objective in every group has Success. A set with no groups, or only empty groups,
	/// returns true.
	/// </summary>
	public bool IsClearSetObjective(int iSet){
		ArrayList[] aList = m_DataObjective.TotalObjective();
		ArrayList arr = aList[iSet];
		
		for(int i=0; i<arr.Count; i++){    		
    		ArrayList arr2 = (ArrayList)arr[i];
    		for(int j=0; j<arr2.Count; j++){
    			if(((ObjectiveData)arr2[j]).Success == false){
    				return false;
    			}
    		}
		}
		
		return true;
	}
	
	/// <summary>
	/// Unlike IsClearSetObjective, an empty group returns false here. The loop checks every
	/// objective without stopping early and returns true only when all of them have Success.
	/// </summary>
	public bool IsClearObjectiveGroup(int iSet , int iGroup){
		ArrayList aTempList = m_DataObjective.GetArrayObjective(iSet, iGroup);
		if(aTempList.Count == 0){
			return false;
		}
		
		bool bClear = true;
		for(int i=0; i<aTempList.Count; i++){
			if(((ObjectiveData)aTempList[i]).Success == false){
				bClear = false;
			}
		}
		
	    return bClear;
	}
	
	public void LoadObjectiveData(){
		m_DataObjective.LoadObjectiveData();
	}
	#endregion
	
	#region medal
	/// <summary>
	/// Walks a fixed 5 by 4 grid and passes the zero-based loop indices to SetMedal, which awards
	/// each medal whose objective group is clear.
	/// </summary>
	public void InitMedal(){
		for(int i=0; i<5; i++){
			for(int j=0; j<4; j++){
				int iSet = i + 1;
				int iGroup = j + 1;
				instance.SetMedal(i, j);
			}
		}
	}
	
	/// <summary>
	/// Counts medals over the same zero-based 5 by 4 grid that InitMedal writes, so the result
	/// ranges from 0 to 20.
	/// </summary>
	public int HasMedalCount(){
		int count = 0;
		
		for(int i=0; i<5; i++){
			for(int j=0; j<4; j++){
				int iSet = i + 1;
				int iGroup = j + 1;
				if(instance.HasMedal(i, j)){
					count++;
				}
			}
		}
		
		return count++;
	}
	
	public bool HasMedal(int iSet, int iGroup){
		// The key is "Medal" followed by both numbers with no separator; for example, set 1 and
		// group 2 give "Medal12". Only the key's presence counts, not its stored value.
		string strKey = "Medal" + iSet.ToString() + iGroup.ToString();
		
		if(PlayerPrefs.HasKey(strKey)){
			return true;
		}
		
		return false;
	}
	
	public void SetMedal(int iSet, int iGroup){
		// Writes the medal once, and only when the objective group is clear. Nothing here removes
		// a medal that is already present.
		string strKey = "Medal" + iSet.ToString() + iGroup.ToString();
		if(IsClearObjectiveGroup(iSet, iGroup) && PlayerPrefs.HasKey(strKey) == false){
			PlayerPrefs.SetInt(strKey, 1);
		}
	}
	#endregion
	
	#region Item	
	private void LoadDataItem ()
	{
		m_DataItem.Init();		
	}
	
	public void LoadItemData(){
	}
	
	public SItem[] ItemData{
		get{
			return m_DataItem.ItemData;
		}
	}
	
	public ArrayList AllItem{
		get{
			return m_DataItem.AllItem();
		}
	}
	
	public SItem GetItem (int iType, int iId){
		return m_DataItem.GetItem(iType, iId);
	}	

	public SItem GetIdItem (string strProductId){
		return m_DataItem.GetIdItem(strProductId);
	}	
	
	public SItem GetLevelUpItem(SItem sItem)
	{
		return m_DataItem.GetLevelUpItem(sItem);
	}
	
	#endregion
	
	#region Supply		
	public ArrayList GetArrSupply(){
		return m_DataSupply.GetArrSupply();
	}
	#endregion
	
	#region Hell	
	
	// 현재 스테이지 기록
	public int HellWaveMaxKill{
		get{
			return EncryptedPlayerPrefs.GetInt("HellWaveMaxKill", 0);
		}
		
		// The setter keeps only a new maximum. With 120 stored, assigning 90 or 120 does nothing
		// and assigning 150 stores 150. BossRushBestScore and the HellGate records below use the
		// same guard.
		set{
			if(HellWaveMaxKill >= value)
				return;
			
			EncryptedPlayerPrefs.SetInt("HellWaveMaxKill", value);
		}
	}
	
	public int	BossRushBestScore {
		get{
			return EncryptedPlayerPrefs.GetInt("BossRushBestScore", 0);
		}
		
		set{
			if(BossRushBestScore >= value)
				return;
			
			EncryptedPlayerPrefs.SetInt("BossRushBestScore", value);
		}
	}


	// 지옥문 기록
	public int HellGateBestScore{
		get{
			return EncryptedPlayerPrefs.GetInt("HellGateBestScore", 0);
		}
		
		set{
			if(HellGateBestScore >= value)
				return;
			
			EncryptedPlayerPrefs.SetInt("HellGateBestScore", value);
		}
	}
	
	public int HellGateTotalKill{
		get{
			return EncryptedPlayerPrefs.GetInt("HellGateTotalKill", 0);
		}
		
		set{
			if(HellGateTotalKill >= value)
				return;
			
			EncryptedPlayerPrefs.SetInt("HellGateTotalKill", value);
		}
	}
	
	public int HellGatePlayCount{
		get{
			return EncryptedPlayerPrefs.GetInt("HellGatePlayCount", 0);
		}
		
		// Under the maximum guard only increases are stored, so callers must increment it. A lower
		// value, such as a reset to 0, is ignored.
		set{
			if(HellGatePlayCount >= value)
				return;
			
			EncryptedPlayerPrefs.SetInt("HellGatePlayCount", value);
		}
	}
	
	public int GetSetTotalKill(int iSet)
	{
		// The key is the set number followed by TotalKill; set 2 reads "2TotalKill". Unknown sets
		// read 0.
		string strKey = iSet.ToString() + "TotalKill";
		return EncryptedPlayerPrefs.GetInt(strKey, 0);
	}
	
	public void SetSetTotalKill(int iSet, int iKill)
	{
		// Adds iKill to the stored total instead of replacing it. With 40 stored,
		// SetSetTotalKill(2, 15) stores 55. A negative iKill lowers the total.
		string strKey = iSet.ToString() + "TotalKill";
		int iTotalKill = iKill + GetSetTotalKill(iSet);
		EncryptedPlayerPrefs.SetInt(strKey,  iTotalKill);
		
		int iTmpSet = iSet - 1;
	}

	
	// 현재 스테이지 기록	
	private int		m_iBeforTotalKill;
	/// <summary>
	/// A memory-only snapshot of TodayTotalKill, taken in the constructor and zeroed by
	/// DailyQuestDayCheck on a new day.
	/// </summary>
	public int BeforTodayTotalKill {
		get{
			return m_iBeforTotalKill;
		}
		
		set{
			m_iBeforTotalKill = value;
		}
	}
	
	public int HellTotalKill{
		get{
            int iHellTotalKill = EncryptedPlayerPrefs.GetInt("HellTotalKill", 0);
			return iHellTotalKill;
		}
		
		set{
			if(HellTotalKill >= value)
				return;

			EncryptedPlayerPrefs.SetInt("HellTotalKill", value);
		}
	}
	
	/// <summary>
	/// Only increases are stored, and each stored value is also pushed to the achievement data
	/// through SetCurrentTotalKill. An ignored lower value never reaches it.
	/// </summary>
	public int TotalKill{
		get{
			return EncryptedPlayerPrefs.GetInt("TotalKill", 0);
		}
		
		set{
			if(TotalKill >= value){
				return;
			}
			
            EncryptedPlayerPrefs.SetInt("TotalKill", value);
			m_DataAchievement.SetCurrentTotalKill(value);
		}
	}
	
	/// <summary>
	/// Has no maximum guard, so DailyQuestDayCheck can reset it to 0 when the day changes.
	/// </summary>
	public int TodayTotalKill{
		get{
            int iPlayCount = EncryptedPlayerPrefs.GetInt("TodayTotalKill", 0);
			return iPlayCount;
		}
		
		set{
			EncryptedPlayerPrefs.SetInt("TodayTotalKill", value);
		}
	}
	
	
	public int m_iDailyKill = 0;
	
	/// <summary>
	/// Uses &gt; rather than &gt;=, so assigning the same value rewrites it. Lower values are
	/// ignored, which keeps the best combo.
	/// </summary>
	public int HeadShotCombo {
		get{
            int iHeadShot = EncryptedPlayerPrefs.GetInt("HeadShotCombo", 0);
			return iHeadShot;
		}
		
		set{		
			if (HeadShotCombo > value)
                return;

            EncryptedPlayerPrefs.SetInt("HeadShotCombo", value);
		}
	}
	
	/// <summary>
	/// Unlike TotalKill, any value is stored, including a lower one, and each write is forwarded to
	/// the achievement data.
	/// </summary>
	public int TotalHeadShot{
		get{
            int iHeadShot = EncryptedPlayerPrefs.GetInt("TotalHeadShot", 0);
			return iHeadShot;
		}
		
		set{
            EncryptedPlayerPrefs.SetInt("TotalHeadShot", value);
			m_DataAchievement.SetCurrentTotalHeadShot(value);
		}
	}

    #endregion
    
	#region GunData	
    /*============================================================
     *          각종 무기정보 가들기
     ============================================================*/
	// 등급 몇개 갖고 있는지 리턴
	public int GetGradeCount(int iGrade)
	{
		return m_DataGun.GetGradeCount( iGrade );
	}
	
	// 무기 마스터 몇개인지
	public int GetGunMasterCount()
	{
		// Sums GetGunLevelCount over sets 1 to 5 with the default level -1, while
		// GetGunAllPurchaseCount passes 0 to 4. The sum is stored in
		// GameSetting.instance.GunMaster and read back from there, so this call also updates that
		// shared setting.
		int iCountGunLv = 0;
		for( int i = 0; i < 5; i++ )
		{
			int iCount = GetGunLevelCount(i + 1);
			iCountGunLv += iCount;
		}			
		
		GameSetting.instance.GunMaster = iCountGunLv;
		return GameSetting.instance.GunMaster;
	}
	
	// 보스 깬 횟수
	public int GetBossClearCount()
	{
		// Checks every gun's grade at stages 10, 20 and 30. Each stage holding a grade other than
		// GetStgageGrade's -1 default counts once, so the result is at most three times the number
		// of guns.
		int iClearCount = 0;
		int[] aStageList = {10, 20, 30};
		ArrayList arrGun = m_DataGun.AllGunData;
		for(int i=0; i<arrGun.Count; i++){
			GunData aGun = (GunData)arrGun[i];
			for(int j=0; j<aStageList.Length; j++){
				int iGrade = GetStgageGrade(aGun.strName, aStageList[j]);
				if(iGrade != -1){
					iClearCount++;
				}
			}
		}
		return iClearCount;
	}
	
	public int GetSetBossClearCount(int iSet){
		// Counts guns whose iCategory equals iSet and that have a recorded grade at stage 30.
		int iClearCount = 0;
		ArrayList arrGun = m_DataGun.AllGunData;
		for(int i=0; i<arrGun.Count; i++){
			GunData aGun = (GunData)arrGun[i];
			if(iSet != aGun.iCategory)continue;
			
			int iGrade = GetStgageGrade(aGun.strName, 30);
			if(iGrade != -1){
				iClearCount++;
			}
		}
		return iClearCount;
	}
	
	#endregion
	
	#region PlayerData	
	// 사용자 정보
	public PlayerData myData{
		get{
			return m_DataPlayer;
		}
		
		set{
			m_DataPlayer = value;
		}
	}
	
	// 옵션 설정 
	public OptionData optionData{
		get{
			return m_DataOption;
		}
	}
	
	/// <summary>
	/// A negative stored value reads as 0, but the setter stores whatever it receives, negatives
	/// included.
	/// </summary>
	public int UserExp{
		get{
			int iExp = PlayerPrefs.GetInt("Exp", 0);
			if(0 > iExp)
				iExp = 0;
			return iExp;
		}
		
		set{
			PlayerPrefs.SetInt("Exp", value);
		}
	}
	
	public int ViewGp{
		get{
			// Caps the displayed value at 9999999 and leaves the stored Gp unchanged.
			if(9999999 < Gp)
				return 9999999;
			return Gp;
		}
	}
	
	public int Gp{
		get{
			return EncryptedPlayerPrefs.GetInt("Gp", 0);
		}
		
		// Clamps at 0 from below only. Spending 5000 with 3000 stored stores 0 rather than -2000.
		// Grenade, Revival, Coupon and BlitTime use the same rule.
		set{
			int iGp = value;
			if(0 > iGp)
				iGp = 0;
			EncryptedPlayerPrefs.SetInt("Gp", iGp);
		}
	}
	
	public int Grenade{
		get{
			return EncryptedPlayerPrefs.GetInt("Grenade", 0);
		}
		
		set{
			int iGrenade = value;
			if(0 > iGrenade)
				iGrenade = 0;
			EncryptedPlayerPrefs.SetInt("Grenade", iGrenade);
		}
	}
	
	public int Revival{
		get{
			return EncryptedPlayerPrefs.GetInt("Revival", 0);
		}
		
		set{
			int iRevival = value;
			if(0 > iRevival)
				iRevival = 0;
			EncryptedPlayerPrefs.SetInt("Revival", iRevival);
		}
	}
	
	/// <summary>
	/// The View helpers cap what is shown at 999; for example, 1500 grenades show as 999. Stored
	/// counts are not affected.
	/// </summary>
	public int ViewBlitTime(){
		int iCount = BlitTime;
		if(999 < iCount)
			iCount = 999;
		return iCount;
	}
	
	public int ViewGrenade(){
		int iCount = Grenade;
		if(999 < iCount)
			iCount = 999;
		return iCount;
	}
	
	public int ViewRevival(){
		int iCount = Revival;
		if(999 < iCount)
			iCount = 999;
		return iCount;
	}
	
	public int ViewCoupon{
		get{
			if(999 < Coupon)
				return 999;
			return Coupon;
		}
	}
	
	public int Coupon{
		get{
			return EncryptedPlayerPrefs.GetInt("Coupon", 0);
		}
		
		set{
			int iCoupon = value;
			if(0 > iCoupon)
				iCoupon = 0;
			EncryptedPlayerPrefs.SetInt("Coupon", iCoupon);
		}
	}
	
	public int BlitTime{
		get{
			return EncryptedPlayerPrefs.GetInt("BlitTime", 0);
		}
		
		set{
			int iBlitTime = value;
			if(0 > iBlitTime)
				iBlitTime = 0;
			EncryptedPlayerPrefs.SetInt("BlitTime", iBlitTime);
		}
	}
	
	public int Stage{
		get{
			return m_iStage;
		}
		
		set{
			m_iStage = value;
		}
	}
	
	/// <summary>
	/// Reads 1 whenever m_iSet is 0 or negative, so callers never see a set below 1, although the
	/// setter stores any value.
	/// </summary>
	public int Set{
		get{
			if(0 >= m_iSet)
				return 1;
			return m_iSet;
		}
		
		set{
			m_iSet = value;
		}
	}
	
	/// <summary>
	/// Scans set indices 4 down to 0 for the highest one with a purchased gun and returns that
	/// index plus 2. Purchases in sets 0 and 2 give 2 + 2 = 4. With no purchases at all, iSet stays
	/// 0 and the result is also 2, the same as purchases only in set 0.
	/// </summary>
	public int PurchaseSet{
		get{
			int iSet = 0;
			for(int i=4; i>-1; i--){
				if(0 < m_DataGun.GetGunPurchaseCount(i)){
					iSet = i;
					break;
				}
			}
			iSet += 2;
			return iSet;
		}
	}
	
	/// <summary>
	/// Seeds 10 BlitTime, 10 grenades and 3000 GP. It then raises MissionPlayCount from 0 to 1,
	/// which stops LoadDataPlayer from seeding again on later launches.
	/// </summary>
	private void CreatePlayerData () {
		instance.BlitTime = 10;
		instance.Grenade = 10;
		instance.Gp = 3000;
		
        MissionPlayCount++;
	}

	// 플레이어 데이타 로딩
	private void LoadDataPlayer()
	{
		// A MissionPlayCount of 0 marks a new player.
		if (MissionPlayCount == 0){
			CreatePlayerData();
		}
	}

	#endregion

	#region Gun	
	// 총 구입 개수
	public int GetGunAllPurchaseCount()
	{
		// Sums purchases over set indices 0 to 4.
		int iCountGunLv = 0;
		for( int i = 0; i < 5; i++ )
		{
			int iCount = GetGunPurchaseCount(i);
            iCountGunLv += iCount;			
		}
		return iCountGunLv;
	}
	
	public int GetGunPurchaseCount(int iSet)
	{
		return m_DataGun.GetGunPurchaseCount( iSet );
	}
	
	public void SetGunPurchaseCount(int iSet, int iCount)
	{
		m_DataGun.SetGunPurchaseCount(iSet, iCount);
	}
	
	public int GetPerfectSetClearCount()
	{		
		return m_DataGun.GetPerfectSetClearCount();
	}
	
	public bool GetSetPlayState(int iSet){
		return m_DataGun.GetSetPlayState(iSet);
	}
	
	public GunData GetGunData(string strName = "")
	{
		// An empty or omitted name falls back to strGun, the current gun.
		if( string.Empty == strName )
		{
			return m_DataGun.GetGunData(strGun);
		}
		else
		{			
			return m_DataGun.GetGunData(strName);
		}
		
	}
	
	public GunData GetGunDataItemNumber(int iItemNumber)
	{
		return m_DataGun.GetGunDataItemNumber(iItemNumber);
	}
	
	public int GetGunLevelCount(int iSet, int iLevel = -1)
	{
		return m_DataGun.GetGunLevel(iSet, iLevel);
	}
	
	public string[] GetGunWiki( string strName = "" )
	{
		return m_DataGun.GetGunWiki( strName );
	}
	
	public bool CompleteLevel( GunData gData ){
		return m_DataGun.CompleteLevel(gData);
	}
	
	public bool CollectGun(GunData gData){
        // Reads only the gun's own Purchase flag and does not consult the gun data object.
        return gData.Purchase;
	}
	
	public int GetMaxLevelGun(){
		return m_DataGun.GetMaxLevelCount();
	}
	
	public ArrayList AllGun(){
		return m_DataGun.AllGunData;
	}
	
	public ArrayList AllPlayGun(){
		return m_DataGun.AllPlayGunData;
	}
	#endregion
	
	#region Level (Exp)
	public bool	IsLastLevel(Level lData)
	{
		return m_DataLevel.IsLastLevel( lData );
	}
	
	public Level GetLevel(int iExp)
	{
		return m_DataLevel.GetLevel( iExp );
	}
	
	public float	LevelRate(int iExp)
	{
		return m_DataLevel.LevelRate( iExp );
	}
    #endregion
	
	#region Battle
	public void SetBlitTime( bool bItem )
	{
		// m_bItem records the state for GetGameTime and GetInputTime. Time.timeScale becomes 0.5
		// while the item is on and 1.0 when it is off, so turning it off resets any scale set
		// elsewhere.
		m_bItem	= bItem;
		
		if( true == m_bItem )
		{
			Time.timeScale = 0.5f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}
	
	public float GetGameTime( bool bItem )
	{
		// Passing true returns the raw deltaTime, which the 0.5 time scale halves while the item
		// is on. Passing false doubles it during the item and cancels the slowdown: at 60 fps,
		// deltaTime of about 0.0083 becomes about 0.0167.
		if( true == bItem )
			return Time.deltaTime;
		
		return ( true == m_bItem ) ? Time.deltaTime * 2.0f : Time.deltaTime;
	}
	
	public float GetInputTime()
	{
		// With the item on, 0.0166667 * 0.5 * 2 gives back 0.0166667, so input keeps its normal
		// speed while the game slows.
		float fTime = FIXTIME * Time.timeScale;
		
		if( true == m_bItem )
		{
			fTime *= 2.0f;
		}
		
		return fTime;
	}
	#endregion
	
	#region String
	public string GradeToString(GRADE eGrade)
	{
		// Any grade other than S to D falls through to this initial "d".
		string strGrade = "d";
		switch( eGrade )
		{
		case GRADE.GRADE_S:	strGrade = "s";	break;
		case GRADE.GRADE_A:	strGrade = "a";	break;
		case GRADE.GRADE_B:	strGrade = "b";	break;
		case GRADE.GRADE_C:	strGrade = "c";	break;		
		case GRADE.GRADE_D:	strGrade = "d";	break;
		}
		return strGrade;
	}
	#endregion
	
	#region Rule
	public void SetView(GameObject objControl, bool bOn)
	{
		// Toggles renderers and colliders rather than deactivating objects, so scripts on
		// objControl and its children keep running. GetComponentsInChildren includes objControl
		// itself but by default skips inactive children.
		Transform[]	aChild = objControl.GetComponentsInChildren<Transform>();
		
		foreach( Transform iter in aChild ) {
			if( iter.gameObject.renderer ) {
				iter.gameObject.renderer.enabled = bOn;
			}
			if( iter.gameObject.collider ) {
				iter.gameObject.collider.enabled = bOn;
			}
		}
	}
	
	public void SetActivie(GameObject objControl, bool bOn)
	{
		// Sets the legacy Transform.active flag on objControl and on each descendant that
		// GetComponentsInChildren returns, which by default lists only active ones.
		Transform[]	aChild = objControl.GetComponentsInChildren<Transform>();
		foreach( Transform iter in aChild ) {
			iter.active = bOn;
		}
	}
	#endregion
	
	#region Option
	public void SetStageGrade(string strGunName, int iStage ,int iGrade)
	{
		// The key is the gun name, then Grade, then the stage; AK-47 at stage 10 uses
		// "AK-47Grade10". GetStgageGrade builds the same key and returns -1 when nothing is
		// stored, which the boss-clear counts treat as not cleared.
		string strKey = strGunName + "Grade" + iStage.ToString();
        PlayerPrefs.SetInt(strKey, iGrade);
	}
	
	public int GetStgageGrade(string strGunName, int iStage)
	{
		string strKey = strGunName + "Grade" + iStage.ToString();
		
		return PlayerPrefs.GetInt(strKey, -1);
	}

	public int LastStage
	{
		get
		{
			// Kept per gun under strGun plus Stage, so the value follows whichever gun strGun
			// names at the moment of the call. It defaults to 1.
			string strKey = strGun + "Stage";
			return PlayerPrefs.GetInt(strKey, 1);
		}

		set
		{
			string strKey = strGun + "Stage";
			PlayerPrefs.SetInt(strKey, value);
		}
	}
	#endregion

	// 사운드 On, Off
	public bool SoundOnOFF{
		get{
			// Reading also applies the setting to AudioListener.volume, so a read restores the
			// saved mute state. An absent key counts as on.
			if( 1 == PlayerPrefs.GetInt("SoundOnOFF", 1) ) {
				AudioListener.volume = 1.0f;
				return true;
			}
			AudioListener.volume = 0.0f;
			return false;
		}
		
		set{
			if( value ) {
				PlayerPrefs.SetInt("SoundOnOFF", 1);
                AudioListener.volume = 1.0f;
			}
			else {
				PlayerPrefs.SetInt("SoundOnOFF", 0);
                AudioListener.volume = 0.0f;
			}
		}
	}

	public bool Test()
	{
        // True on any platform other than iPhone and Android players, such as the editor or
        // desktop.
        if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
            return true;
		return false;
	}
	
	private	bool	m_bCanBanner;
	private	bool	IsTablet()
	{
		return false;
	}
	/// <summary>
	/// Always true off iPhone and Android. On those platforms it returns m_bCanBanner.
	/// </summary>
	public bool CanBanner
	{
		get
		{
			if( Test() ) return true;
			return m_bCanBanner;
		}
	}
#region Facebook & twitter
	public bool HasTwitterDayBonus{
		get{
			// Returns false when a Twitter bonus can still be granted and true otherwise. On the
			// first run it stores 0 as the bonus day and resets the daily state. Whenever the
			// stored bonus day differs from InitTwitterDay, the copy is synced and CanTwitter and
			// the daily count reset. A bonus is available only if today's yyyyMMdd number is later
			// than the stored day, CanTwitter is set and fewer than 3 have been given.
			string strDay = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(strDay);
			
			if(PlayerPrefs.HasKey("TwitterBonusDay") == false){
				PlayerPrefs.SetInt("TwitterBonusDay", 0);
				InitTwitterBonus();
			}
			
			// 날짜 체크
            int iTwitterBonusDay = PlayerPrefs.GetInt("TwitterBonusDay", 0);
			if(iTwitterBonusDay != InitTwitterDay){
				InitTwitterDay = iTwitterBonusDay;
				InitTwitterBonus();
			}
			
			if(iDay > iTwitterBonusDay && CanTwitter && TwitterBonusDailyCount < 3)
				return false;
			
			return true;
		}
		
		set{
			// Assigning true counts one granted bonus and clears CanTwitter, so the getter reports
			// no bonus until CanTwitter is set again. On the third, today's date becomes the
			// stored day and the state resets, which blocks bonuses until a later date. Assigning
			// false does nothing.
			if(value){
				TwitterBonusDailyCount++;
				CanTwitter = false;
				
				if(TwitterBonusDailyCount >= 3){
					string strDay = DateTime.Now.ToString("yyyyMMdd");
					int iDay = int.Parse(strDay);
					PlayerPrefs.SetInt("TwitterBonusDay", iDay);
					InitTwitterBonus();
				}
			}
		}
		
		
	}
	
	private void InitTwitterBonus(){
		CanTwitter = true;
		TwitterBonusDailyCount = 0;
	}
	
	public bool CanTwitter{
		get{
			if(PlayerPrefs.GetInt("CanTwitter", 1) == 0)
				return false;
			return true;
		}
		
		set{
			if(value)
				PlayerPrefs.SetInt("CanTwitter", 1);
			else
				PlayerPrefs.SetInt("CanTwitter", 0);
		}
	}
	
	public int TwitterBonusDailyCount{
		get{
			return PlayerPrefs.GetInt("TwitterBonusDailyCount", 0);
		}
		
		set{
			PlayerPrefs.SetInt("TwitterBonusDailyCount", value);
		}
	}
	
	public int TwitterBonusCount{
		get{
			return PlayerPrefs.GetInt("TwitterBonusCount", 0);
		}
		
		set{
			PlayerPrefs.SetInt("TwitterBonusCount", value);
		}
	}
	
	public int TwitterFeedCount{
		get{
			return PlayerPrefs.GetInt("TwitterFeedCount", 0);
		}
		
		set{
			PlayerPrefs.SetInt("TwitterFeedCount", value);
		}
	}
	
	/// <summary>
	/// The last bonus day the getter has already reacted to. Its default of 1 makes it differ from
	/// the 0 stored on the first run, which triggers the initial reset.
	/// </summary>
	public int InitTwitterDay{
		get{
			return PlayerPrefs.GetInt("TwitterInitDay", 1);
		}
		
		set{
			PlayerPrefs.SetInt("TwitterInitDay", value);
		}
	}
	
	
	public SnsBonusData GetTwitterBonus(){
		return m_DataSnsBonus.GetTwitterBonus(TwitterBonusCount);
	}
	
	public void CompleteTwitterFeed(){
		// Counts every post but grants a bonus only when HasTwitterDayBonus is false. The reward
		// chosen by the lifetime TwitterBonusCount is added to Gp, Grenade and BlitTime. The count
		// then advances so the next reward can differ, and assigning true records the daily use.
		TwitterFeedCount++;
		
		if(HasTwitterDayBonus)
			return;
		
		SnsBonusData tmpFb = m_DataSnsBonus.GetTwitterBonus(TwitterBonusCount);
		Gp += tmpFb.m_iBonus_Gp;
		instance.Grenade += tmpFb.m_iBonus_Granade;
		instance.BlitTime += tmpFb.m_iBonus_Bullet;
		
		TwitterBonusCount++;
		HasTwitterDayBonus = true;
	}
	
	public void SetTwitter(GameObject objTwitter, bool bResult = false){
		// When a bonus is available, sets the BonusIcon texture and the balloon/Text_Bonus label
		// for the next reward. It then plays Twitter_Bonus if bResult is set and Twitter_Bonus2
		// otherwise. With no bonus it plays the plain Twitter clip. The named children must exist
		// under objTwitter.
		if(!HasTwitterDayBonus){
			GameObject objIcon = objTwitter.transform.FindChild("BonusIcon").gameObject;
			Texture2D tmpTex = (Texture2D)Resources.Load(GetBonusImageName(GetTwitterBonus()));
			objIcon.renderer.material.mainTexture = tmpTex;
			
			ExText tmpText = objTwitter.transform.FindChild("balloon").transform.FindChild("Text_Bonus").GetComponent<ExText>();
			tmpText.SetText(GetBonusName(GetTwitterBonus()));
			
			if(bResult){
				objTwitter.animation.Play("Twitter_Bonus");
			}else{
				objTwitter.animation.Play("Twitter_Bonus2");
			}
		}else{
			objTwitter.animation.Play("Twitter");
		}
	}
	
	// 페이스 북
	public bool HasFacebookDayBonus{
		// Follows the same rules as HasTwitterDayBonus with Facebook keys: false means a bonus can
		// still be given, up to 3 before today becomes the stored lockout day.
		get{
			string strDay = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(strDay);
			
			if(PlayerPrefs.HasKey("FaceBookBonusDay") == false){
				PlayerPrefs.SetInt("FaceBookBonusDay", 0);
				InitFacebookBonus();
			}
			
			// 날짜 체크
            int iFaceBookBonusDay = PlayerPrefs.GetInt("FaceBookBonusDay", 1);
			if(iFaceBookBonusDay != InitFacebookDay){
				InitFacebookDay = iFaceBookBonusDay;
				InitFacebookBonus();
			}
			
			
			
			if(iDay > iFaceBookBonusDay && CanFaceBook && FacebookBonusDailyCount < 3)
				return false;
			
			return true;
		}
		
		set{
			if(value){
				FacebookBonusDailyCount++;
				CanFaceBook = false;
				
				if(FacebookBonusDailyCount >= 3){
					string strDay = DateTime.Now.ToString("yyyyMMdd");
					int iDay = int.Parse(strDay);
					PlayerPrefs.SetInt("FaceBookBonusDay", iDay);
					InitFacebookBonus();
				}
			}
		}
	}
	
	public void TwitterFeed(FEEDMESSAGE fFeed, string strTitle, string strCaption, string strDescription, string strCount = "1")
	{
		int feedMessageId = ( int )fFeed;
		string message = m_DataFacebookmessage.GetFacebookMessage(feedMessageId, strCount);
		// When logged in, posts the caption, title and GameSetting.instance.GAMEURL separated by
		// spaces. Otherwise it opens the login dialog and posts nothing.
		if(TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.postStatusUpdate( strCaption + " " + strTitle + " " + GameSetting.instance.GAMEURL );
		}
		else 
		{
			TwitterAndroid.showLoginDialog();	
		}
	}
	
	public void FacebookFeed(FEEDMESSAGE fFeed, string strTitle, string strCaption, string strDescription, string strCount = "1")
	{
		int feedMessageId = ( int )fFeed;
		string message = m_DataFacebookmessage.GetFacebookMessage(feedMessageId, strCount);
		// With a valid session, opens a stream.publish dialog whose picture field holds the text
		// returned for the feed id and strCount. Otherwise it starts login, and nothing here
		// retries the post afterwards.
		if(FacebookAndroid.isSessionValid())
		{
			Dictionary<string, string> dic;
			dic = new Dictionary<string, string>{
				{"link",  GameSetting.instance.FACEBOOK_LINK},
				{"name",  "GUN ZOMBIE : HELL GATE"},
				{"picture",  message},
				{"caption",  strCaption},
			};
			FacebookAndroid.showDialog("stream.publish", dic);	
		}
		else 
		{
			FacebookAndroid.login();	
		}
	}
	
	private string GetBonusImageName(SnsBonusData fData){
		// Picks by the first positive field in the order GP, grenade, bullet. A bonus with no
		// positive field gives an empty path.
		if(fData.m_iBonus_Gp > 0){
			return "Textures/Items/tweeticon_02";
		}else if(fData.m_iBonus_Granade > 0){
			return "Textures/Items/tweeticon_03";
		}else if(fData.m_iBonus_Bullet > 0){
			// 탄착 시간 연장
			return "Textures/Items/tweeticon_04";
		}
		
		return string.Empty;
	}
	
	private string GetBonusName(SnsBonusData fData){
		// Uses the same priority as GetBonusImageName; m_iBonus_Gp of 500 gives "500 GP!".
		if(fData.m_iBonus_Gp > 0){
			return fData.m_iBonus_Gp.ToString() + " GP!";
		}else if(fData.m_iBonus_Granade > 0){
			return fData.m_iBonus_Granade.ToString() + " " + Language.Get("ingame_grenade") + "!";
		}else if(fData.m_iBonus_Bullet > 0){
			// 탄착 시간 연장
			return fData.m_iBonus_Bullet.ToString() + " " + Language.Get("ingame_bullettime") + "!";
		}
		
		return string.Empty;
	}
	
	public void SetFaceBook(GameObject objFaceBook){
		if(!instance.HasFacebookDayBonus){
			GameObject objIcon = objFaceBook.transform.FindChild("BonusIcon").gameObject;
			
			Texture2D tmpTex = (Texture2D)Resources.Load(GetBonusImageName(GetFaceBookBonus()));
			objIcon.renderer.material.mainTexture = tmpTex;
			
			ExText tmpText = objFaceBook.transform.FindChild("balloon").transform.FindChild("Text_Bonus").GetComponent<ExText>();
			tmpText.SetText(GetBonusName(GetFaceBookBonus()));
			
			objFaceBook.animation.Play("Facebook_Bonus");
		}else{
			objFaceBook.animation.Play("Facebook");
		}
	}
	
	// 참여 보상 받을 Data
	public SnsBonusData GetFaceBookBonus(){
		return m_DataSnsBonus.GetFaceBookBonus(FacebookBonusCount);
	}
	
	public void SetFeedBonus(GameObject objFeedBonus, SnsBonusData fData){
		// Unlike GetBonusName, these checks are not exclusive: a later positive field overwrites
		// earlier text and image, so with both GP and bullet positive the bullet entry wins. With
		// no positive field, the text is left unchanged and UI_supplies_01 is shown.
		ExText tmpText = objFeedBonus.transform.FindChild("Animation").transform.FindChild("Text_Message").GetComponent<ExText>();
		GameObject objIcon = objFeedBonus.transform.FindChild("Animation").transform.FindChild("UI_Item").gameObject;
		
		string strImageName = "Textures/Supply/UI_supplies_01";
		if(fData.m_iBonus_Gp > 0){
			tmpText.SetText(fData.m_iBonus_Gp.ToString() + "GP");
			strImageName = "Textures/Supply/UI_supplies_03";
		}
		if(fData.m_iBonus_Granade > 0){
			tmpText.SetText(Language.Get("ingame_grenade"));
			strImageName = "Textures/Supply/UI_supplies_01";
		}
		if(fData.m_iBonus_Bullet > 0){
			tmpText.SetText(Language.Get("ingame_bullettime"));
			strImageName = "Textures/Supply/UI_supplies_02";
		}
		
		Texture2D tmpTex = (Texture2D)Resources.Load(strImageName);
		objIcon.renderer.material.mainTexture = tmpTex;
		
		objFeedBonus.animation.Play("FeedBonus");
	}
	
	public int FacebookFeedCount{
		get{
			return PlayerPrefs.GetInt("FacebookFeedCount", 0);
		}
		
		set{
            PlayerPrefs.SetInt("FacebookFeedCount", value);
		}
	}
	
	public void CompleteFaceBookFeed(){
		// Follows the same flow as CompleteTwitterFeed: the post always counts, and the reward
		// indexed by FacebookBonusCount is paid only when HasFacebookDayBonus is false.
		FacebookFeedCount++;
		
		if(HasFacebookDayBonus)
			return;
		
		SnsBonusData tmpFb = m_DataSnsBonus.GetFaceBookBonus(FacebookBonusCount);
		Gp += tmpFb.m_iBonus_Gp;
		instance.Grenade += tmpFb.m_iBonus_Granade;
		instance.BlitTime += tmpFb.m_iBonus_Bullet;
		
		FacebookBonusCount++;
		HasFacebookDayBonus = true;
	}
	
	public int FacebookBonusDailyCount{
		get{
			return PlayerPrefs.GetInt("FacebookBonusDailyCount", 0);
		}
		
		set{
            PlayerPrefs.SetInt("FacebookBonusDailyCount", value);
		}
	}
	
	public int FacebookBonusCount{
		get{
			return PlayerPrefs.GetInt("FacebookBonusCount", 0);
		}
		
		set{
            PlayerPrefs.SetInt("FacebookBonusCount", value);
		}
	}
	
	private void InitFacebookBonus(){
		CanFaceBook = true;
		FacebookBonusDailyCount = 0;
	}
	
	public bool CanFaceBook{
		get{
			if(PlayerPrefs.GetInt("CanFaceBook", 1) == 0)
				return false;
			return true;
		}
		
		set{
            if (value)
                PlayerPrefs.SetInt("CanFaceBook", 1);
            else
                PlayerPrefs.SetInt("CanFaceBook", 0);
	}
	}
	
	public int InitFacebookDay{
		get{
			return PlayerPrefs.GetInt("FaceBookInitDay", 1);
		}
		
		set{
            PlayerPrefs.SetInt("FaceBookInitDay", value);
	}	
	}
#endregion
	// 목표 완료 보너스
	public int ClearBonusGp(int iSet, int iCount)
	{
		return m_ClearBonus.GetBonus(iSet, iCount);
	}
	
	// 지옥 보너스
	public int HellClearBonusGp(int iKill)
	{
		// Pays the tier of the highest threshold reached: 3000 kills give 8000 GP, 2000 give 5000,
		// 1000 give 2000, 500 give 1000, 300 give 700 and 100 give 500. Fewer than 100 give 0. For
		// example, 1250 kills give 2000.
		int iClearBonusGp = 0;
		if(iKill >= 3000)
		{
			iClearBonusGp = 8000;			
		}
		else if(iKill >= 2000)
		{
			iClearBonusGp = 5000;
		}
		else if(iKill >= 1000)
		{
			iClearBonusGp = 2000;			
		}
		else if(iKill >= 500)
		{
			iClearBonusGp = 1000;
		}
		else if(iKill >= 300)
		{
			iClearBonusGp = 700;
		}
		else if(iKill >= 100)
		{
			iClearBonusGp = 500;
		}
		
		return iClearBonusGp;
	}
	
	// 지옥문 보너스
	public int HellGateClearBonusGp(int iKill)
	{
		// Tiered like HellClearBonusGp with lower rewards and an extra 50-kill tier worth 100; 75
		// kills give 100 and 49 give 0.
		int iClearBonusGp = 0;
		if(iKill >= 3000)
		{
			iClearBonusGp = 7000;
		}
		else if(iKill >= 2000)
		{
			iClearBonusGp = 4500;
		}
		else if(iKill >= 1000)
		{
			iClearBonusGp = 2000;			
		}
		else if(iKill >= 500)
		{
			iClearBonusGp = 1000;
		}
		else if(iKill >= 300)
		{
			iClearBonusGp = 600;
		}
		else if(iKill >= 100)
		{
			iClearBonusGp = 200;
		}
		else if(iKill >= 50)
		{
			iClearBonusGp = 100;
		}
		
		return iClearBonusGp;
	}
	
	#region Berserk Data	
	public int Berserk_Lv1{
		get{
			return EncryptedPlayerPrefs.GetInt("Berserk_Lv1", 0);
		}
		
		// Clamps to the range 0 to 5: -2 stores 0, and 6 or 9 store 5. Berserk_Lv2 and Berserk_Lv3
		// use the same rule.
		set{
			int iBerserk_Lv = value;
			
			if(iBerserk_Lv < 0)
				iBerserk_Lv = 0;
			if(iBerserk_Lv >= 6)
				iBerserk_Lv = 5;
			
			EncryptedPlayerPrefs.SetInt("Berserk_Lv1", iBerserk_Lv);
		}
	}
	
	public int Berserk_Lv2{
		get{
			return EncryptedPlayerPrefs.GetInt("Berserk_Lv2", 0);
		}
		
		set{
			int iBerserk_Lv = value;
			
			if(iBerserk_Lv < 0)
				iBerserk_Lv = 0;
			if(iBerserk_Lv >= 6)
				iBerserk_Lv = 5;
			
			EncryptedPlayerPrefs.SetInt("Berserk_Lv2", iBerserk_Lv);
		}
	}
	
	public int Berserk_Lv3{
		get{
			return EncryptedPlayerPrefs.GetInt("Berserk_Lv3", 0);
		}
		
		set{
			int iBerserk_Lv = value;
			
			if(iBerserk_Lv < 0)
				iBerserk_Lv = 0;
			if(iBerserk_Lv >= 6)
				iBerserk_Lv = 5;
			
			EncryptedPlayerPrefs.SetInt("Berserk_Lv3", iBerserk_Lv);
		}
	}
	#endregion

	
	// 미션 플레이 횟수	
	public int MissionPlayCount{
		// Stores increases only. Because this property cannot lower it, LoadDataPlayer's check for
		// 0 seeds starting resources once.
		get{
			return PlayerPrefs.GetInt("MissionPlayCount", 0);
		}
		
		set{
			if(MissionPlayCount >= value)
				return;

            PlayerPrefs.SetInt("MissionPlayCount", value);
		}
	}
	
	// 일일 퀘스트 시간 
	public int DailyQuestTime{
		get{
			return EncryptedPlayerPrefs.GetInt("DailyQuestTime", 0);
		}
		
		set{
			EncryptedPlayerPrefs.SetInt("DailyQuestTime", value);	
		}
	}
	
	public int DailyQuestDayVaule{
		get{
			return EncryptedPlayerPrefs.GetInt("DailyQuestDayVaule", 0);
		}
		
		set{
			EncryptedPlayerPrefs.SetInt("DailyQuestDayVaule", value);	
		}
	}
	
	
	public void DailyQuestDayCheck()
	{
		// DailyQuestTime holds the last date seen as yyyyMMdd. On the same day, the value is
		// rewritten unchanged. On a new day, DailyQuestDayVaule restarts at 1 if it has reached 30
		// and otherwise advances only if TodayTotalKill reached 1000. Then today is stored and the
		// kill counters are zeroed. A value of 12 with 1500 kills becomes 13; with 800 kills it
		// stays 12.
		string day = DateTime.Now.ToString("yyyyMMdd");
		string yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
		int iDay = int.Parse(day);
		int iyesterday = int.Parse(yesterday);
		
		int iQuestTime = DailyQuestTime;
		if(iDay == iQuestTime){
			DailyQuestTime = iQuestTime;
		}else{		
			if(DailyQuestDayVaule >= 30)
				DailyQuestDayVaule = 1;
			else if(TodayTotalKill >= 1000)
				DailyQuestDayVaule++;
			
			DailyQuestTime = iDay;
			TodayTotalKill = 0;
			BeforTodayTotalKill = 0;
		}
	}
	
	public bool AppADLoad{		
		get{
			// Reading is itself the daily gate: the first read on a new date stores that date and
			// returns true, and later reads that day return false. The setter marks today as used
			// without the check.
			int iPlayDay = EncryptedPlayerPrefs.GetInt("AppADLoad", 0);
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			if(iDay != iPlayDay){
				EncryptedPlayerPrefs.SetInt("AppADLoad", iDay);
				return true;
			}
			
			return false;
		}
				
		set{
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			EncryptedPlayerPrefs.SetInt("AppADLoad", iDay);
		}
	}
	
	public bool AppADResult{		
		get{
			// Uses the same read-once-per-date gate as AppADLoad, under its own key.
			int iPlayDay = EncryptedPlayerPrefs.GetInt("AppADResult", 0);
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			if(iDay != iPlayDay){
				EncryptedPlayerPrefs.SetInt("AppADResult", iDay);
				return true;
			}
			
			return false;
		}
				
		set{
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			EncryptedPlayerPrefs.SetInt("AppADResult", iDay);
		}
	}
	
	public bool GetShotGunCompareName(string strGunName){
		// True only for the exact names M870, SPAS-12 and M1014, and the comparison is
		// case-sensitive.
		if("M870" == strGunName || "SPAS-12" == strGunName || "M1014" == strGunName)
		{
			return true;
		}
		
		return false;
	}
	
	public AdPopCornRewardData GetRewardData(string strKey){
		return m_AdPopCornReward.GetBonus(strKey);
	}
	
	
	// 보스런 배지
	public int BossRushBadgeCount{		
		get{
			return EncryptedPlayerPrefs.GetInt("BossRushBadgeCount", 0);
		}
				
		set{
			EncryptedPlayerPrefs.SetInt("BossRushBadgeCount", value);
		}
	}
	
	public void NoticeTextLoad(string Text){
		// Hands the text to the notice data, whose lists AllNoticText and GetNoticeText return.
		m_DataNoticeText.LoadNoticeTextData(Text);
	}
	
	public ArrayList AllNoticText() {
		return m_DataNoticeText.AllNoticeText();
	}
	
	public ArrayList GetNoticeText(string strLanguage) {
		return m_DataNoticeText.GetNoticeText(strLanguage);
	}
	
	
	// 광고 텍스트
	public void ADTextLoad(string strText){
		m_DataNoticeText.LoadADTextData(strText);
	}
	
	public ArrayList AllADText() {
		return m_DataNoticeText.AllADText();
	}
	
	public ArrayList GetADTextx(string strLanguage) {
		return m_DataNoticeText.GetADText(strLanguage);
	}
	
	// 데일리 퀘스트 AN94 구매 
	public int DailyQuestAN94Purchase{
		get{
			return EncryptedPlayerPrefs.GetInt("DailyQuestAN94Purchase", 0);
		}
		
		set{
			EncryptedPlayerPrefs.SetInt("DailyQuestAN94Purchase", value);	
		}
	}
	
	// 주주 버블 패키지
	
	private bool	m_bZooZooBubbleEvent;		// 이벤트 팝업 연속 출력 방지
	private bool	m_bZooZooBubblePackage;		// 이벤트 패키지 팝업 연속 출력 방지
	
	public bool	ZooZooBubbleDaily{
		get{
			return false;
		}
		
		set{
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			EncryptedPlayerPrefs.SetInt("ZooZooBubbleDaily", iDay);
		}
	}
	
	public bool ZooZooBubbleEventState{
		get{
			return false;
		}
		
		set{
			m_bZooZooBubbleEvent = value;
		}
	}
	
	public bool ZooZooBubbleEventPackage{
		get{
			return m_bZooZooBubblePackage;
		}
		
		set{
			m_bZooZooBubblePackage = value;
		}
	}
	
	
	// 이벤트 할인 팝업
	public int EventSaleCount{
		get{
			// Repairs its own range on read: a stored value below 0 or above 10 is reset to 0, so
			// reads return 0 to 10; a stored 11 reads as 0. The setter accepts any value.
			if(EncryptedPlayerPrefs.GetInt("EventSaleCount", 0) < 0 ||
				EncryptedPlayerPrefs.GetInt("EventSaleCount", 0) > 10)
			{
				EncryptedPlayerPrefs.SetInt("EventSaleCount", 0);
			}
			
			return EncryptedPlayerPrefs.GetInt("EventSaleCount", 0);
		}
		
		set{
			EncryptedPlayerPrefs.SetInt("EventSaleCount", value);
		}
	}
	
	public bool CanEventHotTimePopup{		
		get{
			// Uses the same read-once-per-date gate as AppADLoad, under its own key.
			int iPlayDay = EncryptedPlayerPrefs.GetInt("CanEventHotTimePopup", 0);
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			if(iDay != iPlayDay){
				EncryptedPlayerPrefs.SetInt("CanEventHotTimePopup", iDay);
				return true;
			}
			
			return false;
		}
				
		set{
			string day = DateTime.Now.ToString("yyyyMMdd");
			int iDay = int.Parse(day);
			EncryptedPlayerPrefs.SetInt("CanEventHotTimePopup", iDay);
		}
	}
	
	private bool m_bRateReview;
	public bool RateReview
	{
		get
		{
			return m_bRateReview;
		}
		
		set
		{
			m_bRateReview = value;
		}
	}
	
}
