using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Stands in for a popup prefab a screen holds in its inspector: keeps what the screen sends it.
public class PopUpProbe : MonoBehaviour
{
	public GameObject Control;
	public bool Shown;
	void SetControl(GameObject objControl) { Control = objControl; }
	void SetScript(bool bOn) { Shown = bOn; }
	void SetSupply(SupplyData data) { }
}

// The menu, result and store screens (Result, ResultBossRush, store) and their popups, driven as
// their own code reaches each action: Start on the first frame, then the message a button or a
// closing popup sends, or a tap on a button built where the screen's camera sees it.
// Review 1's mends (the select screen's gun page and info window, the set-clear popup): each screen
// object gets only the children its own code looks up, and is sent what the game sends it.
public class ScreenTests : EngineTest
{
	// Every screen here runs without logging an exception or error.
	public override void Dispose()
	{
		ZombieManagerScript.ResultGameData = default(GameData);
		base.Dispose();
		Assert.Empty(m_logged);
	}

	// Named children under root, by path; each one draws text (TextMesh, ExText and a renderer), its
	// ExText keeping its own address, and has an Animation.
	static GameObject Tree(GameObject root, params string[] paths) { return TextTree(root, null, true, paths); }

	static TextMesh Text(GameObject parent, string name)
	{
		return Child(parent, name, typeof(TextMesh)).GetComponent<TextMesh>();
	}

	static PopUpProbe Probe(string name) { return new GameObject(name).AddComponent<PopUpProbe>(); }

	// The objective banner the screens notify.
	static GameObject Objective()
	{
		GameObject banner = Tree(new GameObject("Objective"), "txtObjective", "IconObjective", "IconGameCenter");
		banner.AddComponent<AudioSource>();
		banner.AddComponent<UiObjectiveScript>();
		return banner;
	}

	PopUpProbe m_Level, m_Medal, m_Objective, m_GunUpgrade, m_Supply;

	// The Result scene as the host builds it, with the objects ResultManagerScript looks up.
	ResultManagerScript Result(int stage, int kills, int headShots, float damageTaken)
	{
		ZombieManagerScript.ResultGameData = new GameData { iCountZombieKill = kills, iCountZombieHeadShot = headShots, iCountHeadShotCombo = 5, m_fDamageTaken = damageTaken, m_fAccuracy = 1f };
		GameManager.instance.Stage = stage;
		GameManager.instance.Gp = 100;
		Host.BuildScene("Result");
		GameObject root = GameObject.Find("ResultManager");
		Tree(root, "Result_Back1/UI_result_exp", "Result_Back1/Text_NumKills", "Result_Back1/Text_NumCombo", "Result_Back1/Text_NumDamageTaken",
			"Result_Back1/Text_Lv", "Result_Back1/UI_icon", "Result_Back1/GradeParticle", "Result_Back2/UI_result_grade", "Result_Back2/Result_New",
			"Result_Back2/Facebook/BonusIcon", "Result_Back2/Facebook/balloon/Text_Bonus", "Result_Back2/Twitter/BonusIcon", "Result_Back2/Twitter/balloon/Text_Bonus",
			"Result_Back2/Text_NumGp", "Result_Back2/Text_GpPlus", "Result_Back2/Text_NumGpPlus", "Result_Back2/GpPlusPosition",
			"Result_Bar_Upper", "Result_Bar_Lower/Store/BadgePosition", "Text_HotTime", "Text_HotTimeShadow");
		ResultManagerScript result = root.GetComponent<ResultManagerScript>();
		result.m_arrGrade = new AudioClip[5];
		result.m_objObjective = Objective();
		result.m_objPopUpGrade = (m_Level = Probe("PopUpGrade")).gameObject;
		result.m_objPopUpMedal = (m_Medal = Probe("PopUpMedal")).gameObject;
		result.m_objPopUpObjective = (m_Objective = Probe("PopUpObjective")).gameObject;
		result.m_objPopUpGunUpgrade = (m_GunUpgrade = Probe("PopUpGunUpgrade")).gameObject;
		result.m_objPopUpSupply = (m_Supply = Probe("PopUpSupply")).gameObject;
		return result;
	}

	// Mission 1-4: 20 kills, 15 head shots, a combo of 5, no damage, full accuracy. Score
	// (15*170 + 5*160) * (1 + 0.2 + 5/20*0.3) * (1 + 4*0.03) = 4783, GP 1% of it.
	[Fact]
	public void ResultPaysGpAndExperienceForTheMissionAndOpensTheLevelUp()
	{
		ResultManagerScript result = Result(4, 20, 15, 0f);
		Engine.Step();

		Assert.Equal(100 + 47, GameManager.instance.Gp);
		Assert.Equal(4783, GameManager.instance.UserExp);
		Assert.Equal((int)GRADE.GRADE_S, GameManager.instance.GetStgageGrade("AK-47", 4));
		GunData gun = GameManager.instance.GetGunData("AK-47");
		gun.LoadKill();
		Assert.Equal(20, gun.TotalKill);
		Assert.True(m_Level.Shown);
		Assert.Same(result.gameObject, m_Level.Control);
		Assert.False(result.enabled);
	}

	// Grade from the head-shot share and the damage taken (percent); a worse grade keeps the
	// stage's better one.
	[Theory]
	[InlineData(15, 0f, -1, GRADE.GRADE_S)]
	[InlineData(15, 0.1f, -1, GRADE.GRADE_A)]
	[InlineData(9, 0.3f, -1, GRADE.GRADE_B)]
	[InlineData(7, 0.6f, -1, GRADE.GRADE_C)]
	[InlineData(15, 0.8f, -1, GRADE.GRADE_D)]
	[InlineData(15, 0.8f, 3, GRADE.GRADE_A)]
	public void ResultGradesTheMission(int headShots, float damageTaken, int storedGrade, GRADE expected)
	{
		GameManager.instance.UserExp = 5000;
		if (storedGrade >= 0) GameManager.instance.SetStageGrade("AK-47", 4, storedGrade);
		Result(4, 20, headShots, damageTaken);
		Engine.Step();

		Assert.Equal((int)expected, GameManager.instance.GetStgageGrade("AK-47", 4));
	}

	// Coming back from the store the result is only shown again: nothing is paid twice.
	[Fact]
	public void ResultBackFromTheStorePaysNothing()
	{
		Result(4, 20, 15, 0f);
		GameSetting.instance.S_PRESCENE = "store";
		Engine.Step();

		Assert.Equal(100, GameManager.instance.Gp);
		Assert.Equal(0, GameManager.instance.UserExp);
		Assert.False(m_Level.Shown);
	}

	// A boss stage pays the full score of the stage before it (Stage9: 10 zombies), whatever the
	// counts: (10*170) * (1 + 0.2 + 9/10*0.3) * (1 + 9*0.03) = 3173, floored to 3000, GP 30. (The
	// rate-us bonus is taken, so set 1's boss stage opens no rate popup, a prefab not built here.)
	[Fact]
	public void ResultOnABossStagePaysTheFullScore()
	{
		GameManager.instance.CompleteRateBonus = true;
		GameManager.instance.UserExp = 5000;
		Result(10, 1, 0, 0.9f);
		Engine.Step();

		Assert.Equal(100 + 30, GameManager.instance.Gp);
	}

	// Set 1's boss stage asks for a rating once its other popups are closed: a tap on the rate box's
	// Rate opens the store page and, when the player comes back to the app, the box closes and the
	// result pays the rate bonus (5 grenades) once.
	[Fact]
	public void ResultRateBoxClosesOnTheReturnFromRatingAndPaysTheBonus()
	{
		GameManager.instance.UserExp = 5000;
		ResultManagerScript result = Result(10, 1, 0, 0.9f);
		result.m_objPopUpManager = new GameObject("PopUpManager").AddComponent<PopUpManager>();
		result.m_objFeedBonus = Tree(Child(null, "FeedBonus", typeof(Animation)), "Animation/Text_Message", "Animation/UI_Item");
		GameObject prefabs = PrefabHolder();
		GameObject box = Child(prefabs, "RateBox", typeof(AudioSource), typeof(RatePopUpScript));
		Child(box, "Rate", typeof(BoxCollider));		// at the box's centre, which PopUpManager puts at the screen's
		Resources.AddPrefab("Common/PopUp/RateBox", box);
		Engine.Step();
		for (int i = 0; i < 5 && Camera.main.transform.Find("RateBox(Clone)") == null; i++) result.gameObject.SendMessage("SetPopUp");
		Transform rate = Camera.main.transform.Find("RateBox(Clone)");
		Assert.True(rate != null);
		int grenades = GameManager.instance.Grenade;

		Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
		Engine.Step(2);
		Engine.ApplicationPause(true);
		Engine.Step();
		Engine.ApplicationPause(false);
		Engine.Step();

		Assert.True(rate == null);
		Assert.Equal(grenades + 5, GameManager.instance.Grenade);
		Assert.True(GameManager.instance.CompleteRateBonus);
	}

	// All of the current group's objectives done: the medal popup opens and the group's GP reward
	// (its first objective's, 300) is paid on top of the mission's 7 (at the last rank's +15%).
	[Fact]
	public void ResultAwardsTheMedalWhenTheGroupIsDone()
	{
		GameManager.instance.UserExp = 25000;
		foreach (ObjectiveData objective in GameManager.instance.GetArrayObjective(0, -1))
		{
			ObjectiveData done = objective;
			done.Success = true;
		}
		Result(4, 2, 0, 0.9f);
		Engine.Step();

		Assert.True(m_Medal.Shown);
		Assert.Equal(100 + 7 + 300, GameManager.instance.Gp);
	}

	// The first S rank of set 1 earns supply 2 (a grenade and a bullet time), through the supply
	// popup; closing it hands the result screen back.
	[Fact]
	public void ResultGivesTheFirstSRankSupply()
	{
		GameManager.instance.UserExp = 25000;
		ResultManagerScript result = Result(4, 20, 15, 0f);
		GameObject popUp = Tree(new GameObject("PopUpSupply"), "Ok", "Facebook/FacebookSupply/BonusIcon", "Facebook/FacebookSupply/balloon/Text_Bonus",
			"Twitter/TwitterSupplies/BonusIcon", "Twitter/TwitterSupplies/balloon/Text_Bonus", "Text_Subtitle", "Text_Benefit", "UI_Item1", "UI_Item2", "UI_Item3");
		popUp.AddComponent<Animation>();
		popUp.AddComponent<AudioSource>();
		SupplyPopUpScript supply = popUp.AddComponent<SupplyPopUpScript>();
		result.m_objPopUpSupply = popUp;
		Engine.Step();

		Assert.True(supply.enabled);
		Assert.Equal(11, GameManager.instance.Grenade);
		Assert.Equal(11, GameManager.instance.BlitTime);
		popUp.SendMessage("Quit");
		Assert.False(supply.enabled);
		Assert.True(result.enabled);
	}

	// The gacha result popup as PopUpGachaScript sends it each drawn item.
	PopUpGachaResultScript GachaResult()
	{
		GameObject popUp = Tree(new GameObject("Gachapon_result"), "UI_ItemPosition/UI_Item3", "UI_ItemPosition/Text_Benefit", "Text_Supplies");
		popUp.AddComponent<Animation>();
		return popUp.AddComponent<PopUpGachaResultScript>();
	}

	[Theory]
	[InlineData(1, 5000, 0, 0)]
	[InlineData(4, 0, 5, 0)]
	[InlineData(8, 0, 0, 10)]
	public void GachaResultGrantsTheDrawnItem(int item, int gp, int bulletTime, int grenades)
	{
		int gp0 = GameManager.instance.Gp, bt0 = GameManager.instance.BlitTime, gr0 = GameManager.instance.Grenade;
		GachaResult().gameObject.SendMessage("SetItem", item);

		Assert.Equal(gp0 + gp, GameManager.instance.Gp);
		Assert.Equal(bt0 + bulletTime, GameManager.instance.BlitTime);
		Assert.Equal(gr0 + grenades, GameManager.instance.Grenade);
	}

	// A rare-skin draw gives one gun that lacks it the rare skin; once every gun has it, the draw
	// is made again among the plain prizes.
	[Fact]
	public void GachaResultGivesASkinUntilEveryGunHasIt()
	{
		System.Collections.ArrayList guns = GameManager.instance.AllPlayGun();
		Func<int> owners = () => { int n = 0; foreach (GunData g in guns) if (g.GetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_RARE)) n++; return n; };
		GachaResult().gameObject.SendMessage("SetItem", 10);
		Assert.Equal(1, owners());

		foreach (GunData g in guns) g.SetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_RARE, true);
		int before = GameManager.instance.Gp + GameManager.instance.BlitTime + GameManager.instance.Grenade;
		GachaResult().gameObject.SendMessage("SetItem", 10);
		Assert.True(GameManager.instance.Gp + GameManager.instance.BlitTime + GameManager.instance.Grenade > before);
	}

	// The daily-mission result as PopUpManager opens it: SetKill, then SetControl to the mission
	// window; each reward slot ends its animation with EndReward.
	GameObject DailyResult(PopUpProbe window, int kill)
	{
		GameObject popUp = Tree(new GameObject("DailyMissionPopUp"), "SlotReward/Text_Kill", "SlotReward/Reward/Reward_1", "SlotReward/Reward/Reward_2",
			"SlotReward/Reward/Reward_3", "SlotReward_10/Text_SlotReward", "SlotReward_10/Reward/Reward_10B", "SlotReward_10/Reward/Reward_20B",
			"SlotReward_10/Reward/Reward_30A", "SlotReward_10/Reward/Reward_30B");
		popUp.AddComponent<AudioSource>();
		popUp.transform.Find("SlotReward").gameObject.AddComponent<DailyMissionSlotRewardScript>();
		popUp.transform.Find("SlotReward_10").gameObject.AddComponent<DailyMissionSlotRewardScript>();
		popUp.AddComponent<DailyMissionPopUpScript>();
		popUp.SendMessage("SetKill", kill);
		popUp.SendMessage("SetControl", window.gameObject);
		return popUp;
	}

	// 1000 kills on attendance day 10: the kill reward (1000 GP), then the day-10 reward (10000 GP),
	// then the window gets its input back.
	[Fact]
	public void DailyMissionPaysTheKillAndAttendanceRewards()
	{
		GameManager.instance.DailyQuestDayVaule = 10;
		PopUpProbe window = Probe("DailyMission");
		int gp0 = GameManager.instance.Gp;
		GameObject popUp = DailyResult(window, 1000);
		Assert.False(window.Shown);
		Assert.Equal(gp0 + 1000, GameManager.instance.Gp);

		popUp.SendMessage("EndReward");
		Assert.Equal(gp0 + 1000 + 10000, GameManager.instance.Gp);
		popUp.SendMessage("EndReward");
		Assert.True(window.Shown);
	}

	[Theory]
	[InlineData(300, 1, 0)]
	[InlineData(600, 0, 1)]
	public void DailyMissionKillRewards(int kill, int bulletTime, int grenades)
	{
		int bt0 = GameManager.instance.BlitTime, gr0 = GameManager.instance.Grenade;
		DailyResult(Probe("DailyMission"), kill);

		Assert.Equal(bt0 + bulletTime, GameManager.instance.BlitTime);
		Assert.Equal(gr0 + grenades, GameManager.instance.Grenade);
	}

	// The store scene's objects StoreManagerScript looks up and its inspector links: the slot
	// prefab, the scroll bar, the small item icon and the popups it opens.
	StoreManagerScript Store()
	{
		new GameObject("Main Camera", typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
		GameObject bar = new GameObject("BarScroll");
		for (int i = 0; i < 15; i++) Tree(bar, "Text_NumMp" + i, "UI_bar_scroll" + i);
		bar.AddComponent<StoreBarScrollScript>();
		Tree(new GameObject("Scene"), "Revenge", "Bar_Upper", "Text_NumGp");
		GameObject slot = Tree(new GameObject("SlotPrefab"), "StoreItem", "StoreItemSmall", "img_Best", "img_50off", "img_New", "Text_ItemName",
			"Text_ItemPrice", "Text_SoldOut", "Gp", "Store_Equip/Text_Equip", "Store_Equip/Text_EquipShadow", "Text_Amount", "Text_Equip",
			"Text_EquipShadow", "Store_Buy/BadgePosition/Badge000/Text_NumBadge");
		for (int i = 1; i <= 5; i++) Tree(slot, "Text_Item" + i, "Text_Item" + i + "Shadow");
		GameObject store = new GameObject("StoreManager");
		store.SetActive(false);
		StoreManagerScript script = store.AddComponent<StoreManagerScript>();
		script.m_objSlot = slot;
		script.m_objSlotGacha = new GameObject("SlotGachaPrefab");
		script.m_objSmallItem = Tree(new GameObject("SmallItemPrefab"), "Text_ItemText");
		script.m_objSmallItem.AddComponent<MeshRenderer>();
		script.m_objBarScroll = bar;
		script.m_objSaleAndNew_L = new GameObject("SaleAndNew_L");
		script.m_objSaleAndNew_R = new GameObject("SaleAndNew_R");
		script.m_objArrow_Left = new GameObject("Arrow_Left");
		script.m_objArrow_Right = new GameObject("Arrow_Right");
		script.go_FreeCoin = new GameObject("FreeCoin");
		script.m_objObjective = Objective();
		script.m_objPopUpObjective = (m_Objective = Probe("PopUpObjective")).gameObject;
		script.m_objPopUpGunUpgrade = (m_GunUpgrade = Probe("PopUpGunUpgrade")).gameObject;
		script.m_objPopUpMedal = (m_Medal = Probe("PopUpMedal")).gameObject;
		store.SetActive(true);
		Engine.Step();
		return script;
	}

	// A tap on a slot's Store_Buy, in front of the store's camera at the screen's centre.
	static void TapBuy(StoreManagerScript store, int slot)
	{
		Vector2 centre = new Vector2(480f, 320f);
		Place(Slot(store, slot).Find("Store_Buy").gameObject, Camera.main, centre);
		Tap(centre);
		Engine.Step(2);
	}

	static Transform Slot(StoreManagerScript store, int slot) { return store.transform.Find("Slot" + slot); }

	// A paid purchase is granted through the listener (the test's own success call): the store shows
	// the item bought, put on and sold out, and a tap on its buy button then only takes it off.
	[Fact]
	public void StoreShowsABoughtItemAndItsTapTogglesTheEquip()
	{
		GameSetting.instance.CAN_ITEM = true;			// the store's billing is supported
		GameObject listener = new GameObject("EventListener");
		listener.AddComponent<EventListenerScript>();
		StoreManagerScript store = Store();
		listener.SendMessage("PurchaseSucceededEvent", "gz.ironbullet");	// the receipt check passed

		SItem item = GameManager.instance.ItemData[0];
		Assert.True(item.Purchased);
		Assert.True(item.Equip);
		Assert.True(Slot(store, 0).Find("Text_SoldOut").GetComponent<Renderer>().enabled);

		TapBuy(store, 0);
		Assert.False(item.Equip);
		Assert.True(item.Purchased);
	}

	// A level-up item: once rate of fire Lv1 is bought, its slot offers Lv2.
	[Fact]
	public void StoreUpgradesALevelUpItem()
	{
		GameObject listener = new GameObject("EventListener");
		listener.AddComponent<EventListenerScript>();
		StoreManagerScript store = Store();
		listener.SendMessage("PurchaseSucceededEvent", "gz.rateoffire1");

		Assert.True(GameManager.instance.GetItem(3, 1).Purchased);
		Assert.Equal(2, GameManager.instance.ItemData[3].iId);
		Assert.Equal(Language.Get("store_itemname3_2"), Slot(store, 3).Find("Text_ItemName").GetComponent<ExText>()._text);
	}

	// After a failed mission the store counts its kills to the gun: 120 kills take the AK-47 to
	// level 2, which meets set 1's gun-level objective; its popup opens, then the gun upgrade.
	[Fact]
	public void StoreAfterAFailedMissionCountsTheKillsToTheGun()
	{
		GameManager.instance.m_bMissionFailed = true;
		ZombieManagerScript.ResultGameData = new GameData { iCountZombieKill = 120 };
		StoreManagerScript store = Store();

		GunData gun = GameManager.instance.GetGunData("AK-47");
		gun.LoadKill();
		Assert.Equal(120, gun.TotalKill);
		Assert.True(m_Objective.Shown);
		Assert.False(store.enabled);
		store.gameObject.SendMessage("SetPopUp");
		Assert.True(m_GunUpgrade.Shown);
	}

	// A purchase that completes after a popup has opened and closed over the store (SetScript off and
	// on) still reaches the store, whose slot then shows the item sold out.
	[Fact]
	public void StoreShowsAPurchaseCompletedAfterAPopupClosed()
	{
		GameObject listener = new GameObject("EventListener");
		listener.AddComponent<EventListenerScript>();
		StoreManagerScript store = Store();
		GameObject storeObject = store.gameObject;

		storeObject.SendMessage("SetScript", false);	// a popup opens over the store
		storeObject.SendMessage("SetScript", true);		// and closes
		listener.SendMessage("PurchaseSucceededEvent", "gz.ironbullet");	// the receipt check passed

		Assert.True(store.transform.Find("Slot0").Find("Text_SoldOut").GetComponent<Renderer>().enabled);
	}

	// The decal screen equips a skin and tells the gun on the select page to redraw (SetGunSkin): the
	// top skin (level 5) tints the body with its colour, as every other screen shows it.
	[Fact]
	public void SelectPageGunTakesTheColourOfItsTopSkin()
	{
		GunData gun = GameManager.instance.GetGunData("AK-47");
		gun.SetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_MASTER, true);
		gun.SetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_MASTER, true);
		GameObject body = Child(null, "Body", typeof(MeshRenderer));
		body.renderer.material.mainTexture = new Texture2D(1, 1) { name = "Sim_Gun_07" };
		SelectGunScript page = Child(null, "AK-47").AddComponent<SelectGunScript>();
		page.m_objGunbody = new GameObject[] { body };

		page.SendMessage("SetGunSkin");

		Assert.Equal(GameSetting.instance.COLO_SKIN_BODY[5], body.renderer.material.GetColor("_TintColor"));
	}

	// Kills earned since the game started (saved to prefs by the result screen) raise the gun's level;
	// the info window, handed back control, shows the stats of the level it prints.
	[Fact]
	public void GunInfoWindowShowsTheStatsOfTheCurrentLevel()
	{
		GameManager.instance.strGun = "AK-47";			// damage 30 +2, cartridge 30 +1 a level
		PlayerPrefs.SetInt("AK-47TotalKill", 150);		// level 2 (thresholds 0, 100, 300, ...)
		Text(null, "Text_NumUserMp");
		Child(null, "WeaponLv_guage");
		SelectGunInformationScript window = Child(null, "WeaponPopUp").AddComponent<SelectGunInformationScript>();
		window.m_objControlBarInfo = Child(null, "BarInfo");
		TextMesh level = Text(window.m_objControlBarInfo, "Text_NumWeaponLv");
		Text(window.m_objControlBarInfo, "Text_WeaponName");
		window.m_objControlDefault = Child(null, "Default");
		TextMesh damage = Text(window.m_objControlDefault, "Text_NumDamage");
		TextMesh cartridge = Text(window.m_objControlDefault, "Text_NumCartridge");
		Text(window.m_objControlDefault, "Text_NumRate");
		Text(window.m_objControlDefault, "Text_NumDuration");

		window.SendMessage("SetPopUp");

		Assert.Equal("Lv. 2/5", level.text);
		Assert.Equal("34", damage.text);
		Assert.Equal("32", cartridge.text);
	}

	// The first gun of set 1 to clear its boss stage: the popup names the 1st clear and pays the bonus
	// the set page offered for it (ClearBonus set 1, count 0: 500 GP).
	[Fact]
	public void SetCompletePopupNamesTheFirstClearAndPaysItsBonus()
	{
		GameManager.instance.Set = 1;
		GameManager.instance.SetStageGrade("AK-47", 30, 2);
		int gp = GameManager.instance.Gp;
		GameObject popup = Child(null, "SetComplete", typeof(Animation), typeof(AudioSource));
		Child(popup, "Ok");
		Tree(popup, "Facebook/Facebook/BonusIcon", "Facebook/Facebook/balloon/Text_Bonus", "Twitter/Twitter/BonusIcon",
			"Twitter/Twitter/balloon/Text_Bonus");	// the SNS bonus its Awake ends with
		ExText subtitle = Child(popup, "Text_Supplies", typeof(ExText)).GetComponent<ExText>();
		Child(popup, "Text_Benefit", typeof(ExText));
		for (int i = 1; i <= 3; i++) Child(popup, "UI_Item" + i, typeof(MeshRenderer));

		popup.AddComponent<SetCompleteScript>();

		Assert.Equal("1st GUN CLEAR BONUS!", subtitle._text);
		Assert.Equal(gp + 500, GameManager.instance.Gp);
	}

	// Set 4's stage 30 cleared with its guns in turn: the result saves the stage's grade and asks for the
	// set-clear popup (PopUpManager's prefab is not built, so its Instantiate is the one exception, and
	// the popup is built here as the prefab is); the popup pays ClearBonus set 4 at the clears before this
	// one: 2000 GP for the first gun, 4000 for the second.
	[Theory]
	[InlineData("Thompson", null, 2000)]
	[InlineData("AN-94", "Thompson", 4000)]
	public void ResultOfSetFoursLastStagePaysTheSetClearBonus(string gun, string clearedBefore, int bonus)
	{
		GameManager.instance.Set = 4;
		GameManager.instance.strGun = gun;
		GameManager.instance.UserExp = 25000;
		if (clearedBefore != null) GameManager.instance.SetStageGrade(clearedBefore, 30, 2);
		ResultManagerScript result = Result(30, 1, 0, 0.9f);
		result.m_objPopUpManager = new GameObject("PopUpManager").AddComponent<PopUpManager>();
		Engine.Step();

		Assert.NotEqual(-1, GameManager.instance.GetStgageGrade(gun, 30));
		Assert.True(((System.Collections.ArrayList)typeof(ResultManagerScript).GetField("m_arrPopUp",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(result)).Contains("SetComplete"));
		Assert.Contains("at PopUpManager.CreatePopUp", Assert.Single(m_logged));
		m_logged.Clear();
		int gp = GameManager.instance.Gp;
		GameObject popup = Child(null, "SetComplete", typeof(Animation), typeof(AudioSource));
		Tree(popup, "Ok", "Facebook/Facebook/BonusIcon", "Facebook/Facebook/balloon/Text_Bonus", "Twitter/Twitter/BonusIcon",
			"Twitter/Twitter/balloon/Text_Bonus", "Text_Supplies", "Text_Benefit", "UI_Item1", "UI_Item2", "UI_Item3");
		popup.AddComponent<SetCompleteScript>();
		popup.SendMessage("SetControl", result.gameObject);

		Assert.Equal(gp + bonus, GameManager.instance.Gp);
	}

	// The hell wave's result (ResultBossRush) with its reward popup: 150 kills in the wave earn the
	// 100-kill bonus, 500 GP, on top of the AK-47's (category 1) 1000 for the clear.
	[Fact]
	public void BossRushResultPaysTheHellWaveReward()
	{
		GameManager.instance.Gp = 100;
		GameManager.instance.CurrentHellKill = 150;
		GameObject reward = Tree(new GameObject("PopUpHellReward"), "UI_popup_ok", "Facebook/FacebookHellWave/BonusIcon", "Facebook/FacebookHellWave/balloon/Text_Bonus",
			"Twitter/TwitterHellWave/BonusIcon", "Twitter/TwitterHellWave/balloon/Text_Bonus", "Benefit/Text_Killed", "Benefit/Text_NumGp", "Text_GpPlus",
			"Text_NumGpPlus", "Text_BonusList/BonusBack", "Text_HotTime", "Text_HotTimeShadow");
		for (int i = 1; i <= 6; i++)
		{
			Tree(reward, "Text_BonusList/BonusBack/BonusBack" + i, "Text_BonusList/Gp" + i, "Text_BonusList/Text_Gp" + i, "Text_BonusList/Text_Kill" + i);
			reward.transform.Find("Text_BonusList/Gp" + i).gameObject.AddComponent<Sprite>();
		}
		reward.AddComponent<Animation>();
		reward.AddComponent<AudioSource>();
		HellWaveRewardScript rewardScript = reward.AddComponent<HellWaveRewardScript>();
		Host.BuildScene("ResultBossRush");
		GameObject root = Tree(GameObject.Find("HellResult"), "back1/Text_Score", "back2/Text1", "back2/Text2", "back2/Text3", "back2/Text4",
			"back2/Text5", "back2/Text_NumDuration", "back2/UI_bar_gp", "Bar_Upper/UI_result_exp", "Bar_Upper/Text_Lv", "Bar_Upper/UI_icon",
			"Bar_Upper/Text_Killed", "Bar_Upper/Text_Wave", "Bar_Upper/GradeParticle", "Bar_Lower/Store/BadgePosition", "back1/TextRank/BarRankPrivate");
		HellResultScript result = root.GetComponent<HellResultScript>();
		result.m_objPopUpReward = reward;
		GameObject prefabs = Tree(PrefabHolder(), "TextPrivateRank", "TextPrivateKilled");
		result.m_objTextPrivateRank = prefabs.transform.Find("TextPrivateRank").gameObject;
		result.m_objTextPrivateKilled = prefabs.transform.Find("TextPrivateKilled").gameObject;
		Transform bar = root.transform.Find("back1/TextRank/BarRankPrivate");
		Engine.Step();

		Assert.True(rewardScript.enabled);
		Assert.Equal(100 + 1000 + 500, GameManager.instance.Gp);

		// The result animation's end lists the local ranks, the bar on the player's row (the first).
		root.SendMessage("StartPass");
		Assert.Equal("1st", root.transform.Find("back1/TextRank").GetChild(0).GetComponent<TextMesh>().text);
		Assert.Equal("0 " + Language.Get("resulthell_killed"), bar.parent.GetComponent<ExText>()._text);
	}

	// A result that lifts the player to rank 8 (Level.xml: 12000 experience) sends the player, once
	// the rank-up popup closes, to the hell gate intro, which keeps the scene the result was going
	// to; a rank-up to 7 goes straight on. Two kills, D grade: 733 experience at rank 7, 713 at 6.
	// The popup is made before the scene, so its Start (which hides it) runs before the result shows it.
	[Theory]
	[InlineData(11500, 8, "PopUpHellGateIntro")]
	[InlineData(5500, 7, "mission")]
	public void ResultRankUpToTheHellGateLevelOpensTheHellGateIntro(int exp, int rank, string scene)
	{
		GameManager.instance.UserExp = exp;
		GameObject popUp = Tree(new GameObject("PopUpGrade"), "UI_popup_ok", "UI_icon", "Text_Lv", "Text_LvBenefit", "Facebook/FacebookGrade/BonusIcon",
			"Facebook/FacebookGrade/balloon/Text_Bonus", "Twitter/TwitterGrade/BonusIcon", "Twitter/TwitterGrade/balloon/Text_Bonus");
		popUp.AddComponent<Animation>();
		popUp.AddComponent<AudioSource>();
		GradePopUpScript grade = popUp.AddComponent<GradePopUpScript>();
		ResultManagerScript result = Result(4, 2, 0, 0.9f);
		result.m_objPopUpGrade = popUp;
		Engine.Step();

		Assert.True(grade.enabled);
		Assert.NotEmpty(Language.Get("level_" + rank));
		Assert.Equal(Language.Get("level_" + rank), popUp.transform.Find("Text_Lv").GetComponent<ExText>()._text);
		popUp.SendMessage("Quit");
		Assert.True(result.enabled);
		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.Equal(scene, Application.loadedLevelName);
		if (rank == 8) Assert.Equal("mission", GameSetting.instance.S_NEXTSCENE);
		Assert.False(GradePopUpScript.LevelHellGate);
	}
}
