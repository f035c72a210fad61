using System;
using System.Collections;
using UnityEngine;
using Xunit;

// GameManager's data jobs and its tables and profile as the screens call them.
public class GameManagerTests : EngineTest
{
	// A restarted game: the stored prefs are read again and the game's singletons are built anew.
	static GameManager Restart()
	{
		PlayerPrefs.Reload();
		ResetSingleton(typeof(GameManager), "s_Instance");
		ResetSingleton(typeof(GameSetting), "s_Instance");
		return GameManager.instance;
	}

	static int Day(int daysFromToday)
	{
		return int.Parse(DateTime.Now.AddDays(daysFromToday).ToString("yyyyMMdd"));
	}

	// The tables the other tests here don't read: the gun wiki, Twitter bonus, AdPopcorn reward and
	// Facebook messages.
	[Fact]
	public void Start_LoadsEveryTable()
	{
		GameManager gm = GameManager.instance;

		Assert.NotEmpty(gm.AllPlayGun());
		Assert.Equal("Assault rifle", gm.GetGunWiki("AK-47")[0]);
		Assert.Equal(300, gm.GetTwitterBonus().m_iBonus_Gp);
		Assert.Equal(1000, gm.GetRewardData("gp").m_iCount);
		Assert.NotEmpty(gm.m_DataFacebookmessage.GetFacebookMessage((int)FEEDMESSAGE.FEED_GUNLEVEL, "1"));
	}

	// The tables write their decimals with a dot, whatever the phone's language writes them with.
	[Fact]
	public void Start_ReadsTheTablesDecimalsInAnyCulture()
	{
		InCulture("de-DE", () => Assert.Equal(0.15f, Restart().GetGunData("AK-47").Speed));
	}

	[Fact]
	public void Profile_IsKeptAcrossRestart_AndStartingItemsAreGivenOnce()
	{
		GameManager gm = GameManager.instance;
		Assert.Equal(3000, gm.Gp);
		Assert.Equal(10, gm.Grenade);
		gm.Gp += 500;
		gm.Grenade -= 3;
		gm.TotalKill = 120;
		gm.TotalHeadShot = 40;
		OptionData option = gm.optionData;
		option.GameSensitivity = 12f;
		option.GameVibration = false;
		string uuid = gm.UUID;

		gm = Restart();

		Assert.Equal(3500, gm.Gp);
		Assert.Equal(7, gm.Grenade);
		Assert.Equal(10, gm.BlitTime);
		Assert.Equal(120, gm.TotalKill);
		Assert.Equal(40, gm.TotalHeadShot);
		Assert.Equal(OptionData.MAX_GAME_SENSITIVITY, gm.optionData.GameSensitivity);
		Assert.False(gm.optionData.GameVibration);
		Assert.False(string.IsNullOrEmpty(uuid));
		Assert.Equal(uuid, gm.UUID);
	}

	[Fact]
	public void EncryptedValue_EditedInStoredPrefs_IsRefusedAfterRestart()
	{
		GameManager.instance.Gp = 5000;
		string stored = PlayerPrefs.GetString("Gp");
		PlayerPrefs.SetString("Gp", "999999" + stored.Substring(stored.LastIndexOf(':')));

		GameManager gm = Restart();

		Assert.Equal(0, gm.Gp);
		Assert.Equal(10, gm.Grenade);
	}

	// Kills as the result screen stores them (TotalKill then SaveTotalKill), read back as the
	// select screen does (GetGunData then LoadKill). MP5's row: Lv1..Lv5 = 0,100,300,600,1000.
	[Theory]
	[InlineData(99, 1)]
	[InlineData(100, 2)]
	[InlineData(1000, 5)]
	public void GunKills_TakeTheGunToItsRowsLevel(int kills, int level)
	{
		GunData gun = GameManager.instance.GetGunData("MP5");
		gun.TotalKill = kills;
		gun.SaveTotalKill();

		GunData read = GameManager.instance.GetGunData("MP5");
		read.LoadKill();

		Assert.Equal(level, read.Level);
		Assert.Equal(level, read.GetLevel(kills));
	}

	[Fact]
	public void GunBought_CountsInItsSetAfterRestart_AndStartsAtItsSetsKills()
	{
		GameManager gm = GameManager.instance;
		Assert.True(gm.GetGunData("AK-47").Purchase);
		Assert.Equal(1, gm.GetGunPurchaseCount(0));
		GunData gun = gm.GetGunDataItemNumber(4);
		Assert.Equal("AN-94", gun.strName);
		Assert.False(gun.Purchase);

		gun.Purchase = true;
		gm = Restart();

		GunData read = gm.GetGunData("AN-94");
		read.LoadKill();
		Assert.True(read.Purchase);
		Assert.Equal(read.GetLevelKill(read.iCategory), read.TotalKill);
		Assert.Equal(1, gm.GetGunPurchaseCount(read.iCategory - 1));
		Assert.Equal(2, gm.GetGunAllPurchaseCount());
	}

	// Buying a gun of category 4 seeds its kills at that category's threshold (1000, the last
	// one), which must open it at the top level, not at level 0, with its kill gauge full.
	[Fact]
	public void BoughtCategoryFourGun_OpensAtMaxLevel()
	{
		GunData gun = GameManager.instance.GetGunData("Thompson");
		gun.Purchase = true;

		GunData bought = GameManager.instance.GetGunData("Thompson");
		Assert.True(bought.IsMaxLevel());
		Assert.Equal(bought.iMaxLevel, bought.Level);
		Assert.Equal(bought.iMaxLevel, bought.GetLevel(1000));
		Assert.Equal(1f, bought.ExpRate);
	}

	[Fact]
	public void GunSkin_EquipsOnlyOnceBought()
	{
		GunData gun = GameManager.instance.GetGunData("AK-47");
		Assert.True(gun.GetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_NORMAL));

		gun.SetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_RARE, true);
		Assert.False(gun.GetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_RARE));

		gun.SetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_RARE, true);
		Assert.True(GameManager.instance.GetGunData("AK-47").GetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_RARE));
	}

	[Theory]
	[InlineData("gz.grenade20", 7, 2)]
	[InlineData("gz.no-such-product", 0, 1)]
	public void GetIdItem_FindsTheItemByProductId_ElseTheFirstRow(string productId, int type, int id)
	{
		SItem item = GameManager.instance.GetIdItem(productId);

		Assert.Equal(type, item.iType);
		Assert.Equal(id, item.iId);
	}

	[Fact]
	public void ItemList_ShowsALevelUpItemsNextLevelOnceThePreviousIsBought()
	{
		SItem shown = GameManager.instance.ItemData[(int)ITEM.ITEM_RATEOFFIRE];
		Assert.Equal(1, shown.iId);

		shown.Purchased = true;

		SItem next = GameManager.instance.ItemData[(int)ITEM.ITEM_RATEOFFIRE];
		Assert.Equal(2, next.iId);
		Assert.Equal(1, GameManager.instance.GetLevelUpItem(next).iId);
	}

	// Gun damage up runs id by id up to its consolidated row 10: after Lv1 and Lv2 are granted the
	// store offers Lv3, and the bonus in play (one level back) is the bought Lv2.
	[Fact]
	public void GunDamageUp_AfterLv2TheStoreOffersLv3AndLv2StaysInPlay()
	{
		GameObject listener = new GameObject("EventListener");
		listener.AddComponent<EventListenerScript>();
		listener.SendMessage("PurchaseSucceededEvent", "gz.gundamageup1");
		listener.SendMessage("PurchaseSucceededEvent", "gz.gundamageup2");

		SItem shown = GameManager.instance.ItemData[(int)ITEM.ITEM_GUNDAMAGEUP];
		Assert.Equal(3, shown.iId);
		SItem inPlay = GameManager.instance.GetLevelUpItem(shown);
		Assert.Equal(2, inPlay.iId);
		Assert.True(inPlay.Purchased);
	}

	// Level.xml: scores 100, 300, 700, 1500, 3000, 6000, 12000, 25000.
	[Theory]
	[InlineData(0, 1, 0f, false)]
	[InlineData(150, 2, 0.25f, false)]
	[InlineData(30000, 8, 1f, true)]
	public void Experience_GivesTheLevelFromTheTable(int exp, int id, float rate, bool last)
	{
		GameManager.instance.UserExp = exp;
		int stored = Restart().UserExp;

		Level level = GameManager.instance.GetLevel(stored);

		Assert.Equal(id, level.iId);
		Assert.Equal(rate, GameManager.instance.LevelRate(stored), 3);
		Assert.Equal(last, GameManager.instance.IsLastLevel(level));
	}

	[Fact]
	public void ObjectiveGroupDone_MovesTheSetOn_AndGivesItsMedal()
	{
		GameManager gm = GameManager.instance;
		foreach (ObjectiveData objective in gm.GetArrayObjective(0, -1))
		{
			ObjectiveData done = objective;
			done.Success = true;
		}

		gm = Restart();
		gm.LoadObjectiveData();
		gm.InitMedal();

		Assert.Equal(1, gm.GetCurrentGroupNum(0));
		Assert.True(gm.IsClearObjectiveGroup(0, 0));
		Assert.True(gm.HasMedal(0, 0));
		Assert.False(gm.HasMedal(0, 1));
		Assert.Equal(1, gm.HasMedalCount());
	}

	[Fact]
	public void TotalKills_ReportAnAchievementAtItsThreshold_NotOneShort_AndOnlyOnce()
	{
		GameManager gm = GameManager.instance;
		int threshold = gm.GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_TOTALKILL)[0].iCount;

		Assert.Equal(0, gm.ReportTotalKill(threshold - 1));
		Assert.Equal(threshold, gm.ReportTotalKill(threshold));

		gm = Restart();
		Assert.Equal(0, gm.ReportTotalKill(threshold));
	}

	// The gun-master achievement counts max-level guns of every set, the last set's included (the result
	// screen's count covers categories 1 to 5, so a mastered set-5 gun clears the first gun master).
	[Fact]
	public void MaxLevelGunOfTheLastSet_CountsForGunMaster()
	{
		GunData gun = GameManager.instance.GetGunData("RPD");
		Assert.Equal(5, gun.iCategory);
		gun.TotalKill = 100000;
		gun.SaveTotalKill();

		int masters = GameManager.instance.GetGunMasterCount();

		Assert.Equal(1, masters);
		Assert.Equal(1, GameManager.instance.ReportGunMaster(masters));
	}

	[Fact]
	public void SnsFeed_GrantsTheTablesNextBonus_OncePerOpening()
	{
		GameManager gm = GameManager.instance;
		int gp = gm.Gp, grenade = gm.Grenade;

		gm.CompleteFaceBookFeed();
		gm.CompleteFaceBookFeed();
		Assert.Equal(gp + 500, gm.Gp);

		gm.CanFaceBook = true;
		gm.CompleteFaceBookFeed();
		Assert.Equal(grenade + 2, gm.Grenade);
		Assert.Equal(3, gm.FacebookFeedCount);
	}

	[Fact]
	public void ClearBonus_FollowsTheSetsBossClears()
	{
		GameManager gm = GameManager.instance;
		Assert.Equal(500, gm.ClearBonusGp(1, gm.GetSetBossClearCount(1)));

		gm.SetStageGrade("AK-47", 30, 2);

		Assert.Equal(1000, gm.ClearBonusGp(1, gm.GetSetBossClearCount(1)));
		Assert.Equal(1000, gm.ClearBonusGp(2, gm.GetSetBossClearCount(2)));
		Assert.Equal(3000, gm.ClearBonusGp(5, gm.GetSetBossClearCount(5)));
	}

	[Fact]
	public void SupplyGiven_StaysGivenAfterRestart()
	{
		SupplyData supply = default(SupplyData);
		foreach (SupplyData row in GameManager.instance.GetArrSupply())
			if (row.m_eType == eSUPPLY.SUPPLY_STAGECLEAR) supply = row;
		Assert.Equal(1000, supply.m_iBonus_Gp);
		Assert.False(supply.Success);

		supply.Success = true;

		foreach (SupplyData row in Restart().GetArrSupply())
			Assert.Equal(row.m_iId == supply.m_iId, row.Success);
	}

	// The day check as a mission's end runs it (then adds the mission's kills).
	[Theory]
	[InlineData(1000, 3, 4)]
	[InlineData(999, 3, 3)]
	[InlineData(0, 30, 1)]
	public void DailyQuest_NewDayAdvancesOnlyAfterAThousandKills(int killsYesterday, int day, int nextDay)
	{
		GameManager gm = GameManager.instance;
		gm.DailyQuestTime = Day(-1);
		gm.DailyQuestDayVaule = day;
		gm.TodayTotalKill = killsYesterday;

		gm.DailyQuestDayCheck();
		gm.TodayTotalKill += 50;
		gm.DailyQuestDayCheck();

		Assert.Equal(nextDay, gm.DailyQuestDayVaule);
		Assert.Equal(Day(0), gm.DailyQuestTime);
		Assert.Equal(50, gm.TodayTotalKill);
	}

	[Fact]
	public void NoticeAndAdTexts_AreGivenInTheAskedLanguage()
	{
		GameManager gm = GameManager.instance;
		gm.NoticeTextLoad("<NoticeList><Notice><EN>Sale</EN><KO>할인</KO></Notice><Notice><EN>Event</EN><KO>이벤트</KO></Notice></NoticeList>");
		gm.ADTextLoad("<NoticeList><Notice><EN>New game</EN><JA>新作</JA></Notice></NoticeList>");

		Assert.Equal(new ArrayList { "할인", "이벤트" }, gm.GetNoticeText(LanguageCode.KO.ToString()));
		Assert.Equal(new ArrayList { "New game" }, gm.GetADTextx(LanguageCode.EN.ToString()));
		Assert.Equal(new ArrayList { "新作" }, gm.GetADTextx(LanguageCode.JA.ToString()));
	}
}
