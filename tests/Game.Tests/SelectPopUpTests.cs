extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The select screen's panels, its gun pages, the gun window and the popups and small stores opened
// over it, driven as the game reaches each action: Awake/Start, then the message a tap's handler or
// the screen sends (the buttons are not built), the back key, or the purchase event the
// listener raises once a purchase is granted. Each fixture holds only the objects the script looks up.
public class SelectPopUpTests : EngineTest
{
	server::GameServer m_Server;

	public override void Dispose()
	{
		// A popup left open keeps its handler on the listener's static event; none may outlive the test.
		typeof(EventListenerScript).GetField("PurchasedViewEvent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		if (m_Server != null) m_Server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		base.Dispose();
		Assert.True(m_errors.Count == 0, string.Join("\n", m_errors));
	}

	// Named children under root, by path; each one draws the text a script gives it (TextMesh, ExText
	// and so a renderer).
	static GameObject Tree(GameObject root, params string[] paths) { return TextTree(root, string.Empty, false, paths); }

	static Transform At(GameObject root, string path) { return root.transform.Find(path); }
	static string Text(GameObject root, string path) { return At(root, path).GetComponent<TextMesh>().text; }
	static string ExText(GameObject root, string path) { return At(root, path).GetComponent<ExText>()._text; }
	static bool Shown(GameObject root, string path) { return At(root, path).GetComponent<Renderer>().enabled; }

	static MessageProbe Probe(string name) { return new GameObject(name).AddComponent<MessageProbe>(); }

	static EventListenerScript Listener() { return new GameObject("EventListener").AddComponent<EventListenerScript>(); }

	// What the listener does once a purchase is granted (the receipt check passed).
	static void Granted(EventListenerScript listener, string productId) { listener.SendMessage("PurchaseSucceededEvent", productId); }

	static void MainCamera()
	{
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
		camera.tag = "MainCamera";
	}

	static void StepUntil(Func<bool> done, int frames = 600)
	{
		Stopwatch watch = Stopwatch.StartNew();
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < frames && watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
			Engine.Step();
			if (i > 20) System.Threading.Thread.Sleep(2);
		}
	}

	static void Buy(string gun)
	{
		GunData data = GameManager.instance.GetGunData(gun);
		data.Purchase = true;
		GameManager.instance.SetGunPurchaseCount(data.iCategory - 1, GameManager.instance.GetGunPurchaseCount(data.iCategory - 1) + 1);
	}

	// ---------------------------------------------------------------------------------------------
	// The menu bar and the player's statistics panel

	// The bar's PressedStat (its stat button, or the screen's) opens the statistics panel, which
	// shows the player's totals and level benefits; the back key hands control back to the bar and
	// the screen.
	[Fact]
	public void StatPanelOpensFromTheBarWithThePlayersTotals_AndBackReturnsToTheBar()
	{
		GameManager.instance.Gp = 1200;			// under one store badge (a prefab not built here)
		GameManager.instance.UserExp = 150;		// Corporal: EXP +1%, HP +1%
		MessageProbe manager = Probe("SelectManager");
		GameObject panel = Tree(new GameObject("MyInformation", typeof(AudioSource)), "UI_bar_exp", "Text_LeaderBoard", "UI_popup_LeaderBoard",
			"Text_Lv", "UI_icon", "Text_LvBenefit", "Text_NumTotalKill", "Text_NumBossrushClear", "Text_NumBossrushKill", "Text_NumHellWaveBest",
			"Text_NumHeadShot", "Text_NumHeadShotCombo", "Text_NumGunCollection", "Text_NumMissionPlayCount", "Text_NumTotalEarn", "Text_NumBossKill",
			"Text_RankTotalKill", "Text_RankHellWaveBest", "Text_NumHellGateBest", "Text_NumHellGateKill");
		SelectMyInformationScript info = panel.AddComponent<SelectMyInformationScript>();
		GameObject bar = new GameObject("ControlBar", typeof(AudioSource));
		bar.SetActive(false);
		Tree(bar, "Text_NumMp", "Text_Lv", "Text_Lv2", "Text_NumKill", "Text_Set", "UI_icon", "UI_bar_exp", "UI_bar_store/BadgePosition");
		SelectMenuScript menu = bar.AddComponent<SelectMenuScript>();
		menu.m_objManager = manager.gameObject;
		menu.m_objMyInfo = panel;
		menu.m_objMedal = new GameObject("Medal");
		menu.m_objBossRushCount = Tree(new GameObject("BossRushCount"), "Text_NumClear");
		bar.SetActive(true);
		info.m_objBar = bar;
		Assert.False(info.enabled);
		Assert.Equal("1200", Text(bar, "Text_NumMp"));

		bar.SendMessage("PressedStat");

		Assert.False(menu.enabled);
		Assert.True(info.enabled);
		Assert.Equal(-320f, panel.transform.localPosition.y);
		Assert.Equal("EXP +1% / HP +1%", ExText(panel, "Text_LvBenefit"));
		Assert.Equal("1", Text(panel, "Text_NumGunCollection"));	// the AK-47, owned from the start

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.False(info.enabled);
		Assert.Equal(500f, panel.transform.localPosition.y);
		Assert.True(menu.enabled);
		Assert.Equal(new[] { "SetScript False", "SetScript True" }, manager.Got);
	}

	// ---------------------------------------------------------------------------------------------
	// A gun on a set page (SelectGunScript) and its info bar

	// A gun of a set page as the scene holds it: the page's backdrop and the gun's info bar beside
	// it, the gun's lock, light and model ("Gun").
	static SelectGunScript PageGun(string name, GameObject page = null)
	{
		if (page == null) page = new GameObject("page");
		Child(page, "back");
		GameObject bar = Tree(Child(page, name + "_GunInfoBar"), "PerfectS", "AllClear", "Difficulty/Text_Difficulty", "Text_NumGp", "UI_bar_gp");
		GameObject skins = Child(bar, "Skin_Collection");
		foreach (string skin in new[] { "Normal", "Rare", "SuperRare", "Epic", "Legendary" }) Child(skins, skin, typeof(Sprite));
		GameObject gun = new GameObject(name);
		gun.SetActive(false);
		gun.transform.parent = page.transform;
		Child(gun, "lock", typeof(MeshRenderer));
		Child(gun, "light", typeof(MeshRenderer));
		Child(gun, "Gun", typeof(MessageProbe));
		SelectGunScript script = gun.AddComponent<SelectGunScript>();
		script.m_objGunbody = new GameObject[0];
		gun.SetActive(true);
		return script;
	}

	static GameObject InfoBar(SelectGunScript gun) { return gun.transform.parent.Find(gun.name + "_GunInfoBar").gameObject; }

	// Whether a page's gun is locked: a GP gun needs a gun of the set before it and its own
	// difficulty's condition (an EXPERT gun: another gun of its set has played stage 20), unless the
	// set's unlock was bought; a cash gun is never locked. An owned gun lights up with its level.
	[Theory]
	[InlineData("P-90", null, null, 0, false, false, "2000")]
	[InlineData("G36C", null, null, 0, true, false, "12000")]
	[InlineData("G36C", "MP5", null, 0, true, false, "12000")]
	[InlineData("G36C", "MP5", "SPAS-12", 0, false, false, "12000")]
	[InlineData("G36C", null, null, 3, false, false, "12000")]
	[InlineData("Vector", null, null, 0, false, false, null)]
	[InlineData("AK-47", null, null, 0, false, true, "Lv. 1/5")]
	public void PageGunIsLockedUntilItsSetAndDifficultyAllowIt(string name, string bought, string playedStage20, int unlockedSet, bool locked, bool lit, string barText)
	{
		if (bought != null) Buy(bought);
		if (playedStage20 != null) GameManager.instance.SetStageGrade(playedStage20, 20, 1);
		if (unlockedSet != 0) { SItem unlock = GameManager.instance.GetItem(17, unlockedSet); unlock.Purchased = true; }
		SelectGunScript gun = PageGun(name);
		Engine.Step();

		Assert.Equal(locked, gun.transform.Find("lock").renderer.enabled);
		Assert.Equal(lit, gun.transform.Find("light").renderer.enabled);
		Assert.Equal(barText, Text(InfoBar(gun), "Text_NumGp"));
		Assert.Equal(new[] { "SetName " + name }, gun.transform.Find("Gun").GetComponent<MessageProbe>().Got);
	}

	// An owned gun's bar shows one badge: PerfectS when every mission has an S, AllClear when every
	// mission is cleared, none while one is unplayed.
	[Theory]
	[InlineData(4, true, false)]
	[InlineData(3, false, true)]
	[InlineData(-1, false, false)]
	public void PageGunShowsTheBadgeOfItsMissionGrades(int gradeOfMission7, bool perfect, bool allClear)
	{
		for (int i = 1; i <= 30; i++) GameManager.instance.SetStageGrade("AK-47", i, i == 7 ? gradeOfMission7 : 4);
		SelectGunScript gun = PageGun("AK-47");
		Engine.Step();

		Assert.Equal(perfect, Shown(InfoBar(gun), "PerfectS"));
		Assert.Equal(allClear, Shown(InfoBar(gun), "AllClear"));
	}

	// Tapped, the gun zooms in and hands the gun window control once it has arrived; sent back, it
	// returns to its place with its light and bar, and hands the screen control back.
	[Fact]
	public void SelectedGunZoomsIn_ThenReturnsToItsPlace()
	{
		MainCamera();
		SelectGunScript gun = PageGun("AK-47");
		Engine.Step();
		Vector3 home = gun.transform.position;
		Vector3 scale = gun.transform.localScale;
		MessageProbe window = Probe("WeaponPopUp"), manager = Probe("SelectManager");

		gun.SendMessage("SelectGun", window.gameObject);
		Assert.Equal(new[] { "SetScript False" }, window.Got);
		Assert.False(gun.transform.Find("light").renderer.enabled);
		StepUntil(() => window.Got.Count == 2);
		Assert.Equal("SetScript True", window.Got[1]);
		Assert.Equal(scale * gun.m_fGunScale, gun.transform.localScale);

		gun.SendMessage("UnSelectGun", manager.gameObject);
		StepUntil(() => manager.Got.Count == 2);
		Assert.Equal(new[] { "SetScript False", "SetScript True" }, manager.Got);
		Assert.Equal(home, gun.transform.position);
		Assert.Equal(scale, gun.transform.localScale);
		Assert.True(gun.transform.Find("light").renderer.enabled);
		Assert.True(Shown(InfoBar(gun), "Text_NumGp"));
	}

	// ---------------------------------------------------------------------------------------------
	// The gun window (SelectGunInformationScript) and what it opens

	// The gun window as the select scene holds it, with the screen's manager and menu bar.
	static SelectGunInformationScript Window(GameObject manager, GameObject bar)
	{
		Child(null, "Text_NumUserMp", typeof(TextMesh));
		Child(null, "WeaponLv_guage");
		GameObject window = new GameObject("WeaponPopUp", typeof(AudioSource));
		window.SetActive(false);
		SelectGunInformationScript script = window.AddComponent<SelectGunInformationScript>();
		script.m_objManager = manager;
		script.m_objBar = bar;
		script.m_objControlBarInfo = Tree(new GameObject("BarInfo"), "Text_NumWeaponLv", "Text_WeaponName");
		script.m_objControlDefault = Tree(new GameObject("Default"), "Text_NumDamage", "Text_NumCartridge", "Text_NumRate", "Text_NumDuration",
			"GpBonus/Text_Gp", "GpBonus/Text_GpBonus");
		script.m_objControlBuy = Tree(new GameObject("Buy"), "Text_NumMp", "Text_Numdollar", "UI_popup_mp");
		script.m_objControlPlay = Tree(new GameObject("Play"), "Text_Difficulty", "UI_popup_hell/lock");
		script.m_objControlDecal = new GameObject("Decal");
		script.m_objControlSim = new GameObject("Sim");
		script.m_objControlWeaonInfo = Probe("WeaponInfo").gameObject;
		window.SetActive(true);
		return script;
	}

	// The screen opens the window on a tapped gun (SetGunInformation: SetScript, then OnStart): the
	// gun is asked to zoom, and the window offers the gun at its GP or cash price with the GP bonus
	// its set's next boss clear pays (the first: 500 GP in set 1, 1000 GP in set 2).
	[Theory]
	[InlineData("P-90", "Text_NumMp", "2000", "500GP")]
	[InlineData("Vector", "Text_Numdollar", "2.99", "1000GP")]
	public void GunWindowOffersTheGunAtItsPriceWithItsSetsBossBonus(string name, string priceText, string price, string bonusGp)
	{
		GameManager.instance.strGun = name;
		SelectGunInformationScript window = Window(Probe("SelectManager").gameObject, Probe("ControlBar").gameObject);
		MessageProbe gun = Probe(name);

		window.SendMessage("SetScript", true);
		window.SendMessage("OnStart", gun.gameObject);

		Assert.Equal(new[] { "SelectGun" }, gun.Got);
		Assert.False(window.enabled);	// until the gun has zoomed in
		Assert.True(Shown(window.m_objControlBuy, priceText));
		Assert.Equal(price, Text(window.m_objControlBuy, priceText));
		Assert.False(Shown(window.m_objControlBuy, priceText == "Text_NumMp" ? "Text_Numdollar" : "Text_NumMp"));
		Assert.False(Shown(window.m_objControlPlay, "Text_Difficulty"));
		Assert.True(Shown(window.m_objControlDefault, "GpBonus/Text_Gp"));
		Assert.Equal(bonusGp, Text(window.m_objControlDefault, "GpBonus/Text_Gp"));
		Assert.Equal("1st boss clear bonus", ExText(window.m_objControlDefault, "GpBonus/Text_GpBonus"));
	}

	// A cash gun bought from its window: once the listener has granted it, the window shows the gun
	// as playable and opens its weapon info, the gun and its page light up, and the screen rechecks
	// its pages and objectives.
	[Fact]
	public void CashGunBoughtFromItsWindowBecomesPlayable()
	{
		MainCamera();
		EventListenerScript listener = Listener();
		MessageProbe manager = Probe("SelectManager"), bar = Probe("ControlBar");
		SelectGunScript gun = PageGun("Vector", new GameObject("page_gun02"));
		gun.gameObject.tag = "Ui_Gun";
		SelectGunInformationScript window = Window(manager.gameObject, bar.gameObject);
		MessageProbe weaponInfo = window.m_objControlWeaonInfo.GetComponent<MessageProbe>();
		GameManager.instance.strGun = "Vector";
		Engine.Step();
		window.SendMessage("SetScript", true);
		window.SendMessage("OnStart", gun.gameObject);
		StepUntil(() => window.enabled);
		Assert.True(Shown(window.m_objControlBuy, "Text_Numdollar"));

		Granted(listener, "gz.vector");

		Assert.True(GameManager.instance.GetGunData("Vector").Purchase);
		Assert.Equal(1, GameManager.instance.GetGunPurchaseCount(1));
		Assert.False(Shown(window.m_objControlBuy, "Text_Numdollar"));
		Assert.True(Shown(window.m_objControlPlay, "Text_Difficulty"));
		Assert.True(gun.transform.Find("light").renderer.enabled);
		Assert.Equal(new[] { "SetControl", "SetScript True" }, weaponInfo.Got);
		Assert.Equal(new[] { "Change" }, bar.Got);
		Assert.Equal(new[] { "SetPageBack", "ObjectiveUnLock" }, manager.Got);
	}

	// Closing the weapon info of a category-1 gun seen for the first time goes straight into its
	// mission (the window's SetMissionScene); seen before, it hands the window back.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WeaponInfoClosedOnAFirstLookStartsTheMission(bool seenBefore)
	{
		if (seenBefore) GameSetting.instance.SetIndicate("INDICATE_GUN_AK-47", true);
		GameManager.instance.strGun = "AK-47";
		MessageProbe manager = Probe("SelectManager");
		SelectGunInformationScript window = Window(manager.gameObject, Probe("ControlBar").gameObject);
		GameObject info = Tree(new GameObject("WeaponInfo"), "Control/Text_WeaponName", "Control/Text_Title", "Control/Text_Contents");
		WeaponInfoScript script = info.AddComponent<WeaponInfoScript>();
		Engine.Step();
		info.SendMessage("SetControl", window.gameObject);

		info.SendMessage("Quit");

		Assert.False(GameSetting.instance.CanIndicate("INDICATE_GUN_AK-47"));
		Assert.Equal(seenBefore ? new string[0] : new[] { "StarNextLevel Mission" }, manager.Got);
		Assert.Equal(seenBefore, window.enabled);
		if (seenBefore) Assert.Equal("Lv. 1/5", Text(window.m_objControlBarInfo, "Text_NumWeaponLv"));
	}

	// ---------------------------------------------------------------------------------------------
	// The skin screen (DecalControlScript)

	// The skin screen as the gun window holds it: six copies of its slot prefab, its arrows, the
	// scrolled strip and the page bar (BarScrollScript) under it.
	static DecalControlScript Decal(GameObject window)
	{
		GameObject slot = new GameObject("SkinSlotPrefab");
		Tree(slot, "Slot/Text_SkinName", "Slot/Num_Damage", "Slot/Num_RateofFire", "Slot/Num_Health", "Slot/Num_DamageShadow",
			"Slot/Num_RateofFireShadow", "Slot/Num_HealthShadow", "Slot/Skin_Equip", "Slot_Empty");
		for (int i = 1; i < 6; i++) Tree(slot, "Slot/Grade_" + i);
		GameObject bar = new GameObject("BarScroll");
		BarScrollScript scroll = bar.AddComponent<BarScrollScript>();
		scroll.m_arrTextScroll = new GameObject[3];
		scroll.m_arrOnBarScroll = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			scroll.m_arrTextScroll[i] = Child(bar, "Text_Num" + i, typeof(MeshRenderer));
			scroll.m_arrOnBarScroll[i] = Child(bar, "UI_bar_scroll" + i, typeof(MeshRenderer));
		}
		GameObject decal = Tree(new GameObject("Decal", typeof(AudioSource)), "ColorSlot", "Arrow_Left", "Arrow_Right", "SkinSlot");
		decal.SetActive(false);
		DecalControlScript script = decal.AddComponent<DecalControlScript>();
		script.m_objControlWeaponPopUp = window;
		script.m_objSkinSlot = slot;
		script.m_objSkinSlotScroll = new GameObject("SkinSlotScroll");
		script.m_objBarScroll = bar;
		decal.SetActive(true);
		return script;
	}

	static GameObject SkinSlot(DecalControlScript decal, int skin) { return decal.transform.Find("SkinSlot/Skin" + skin).gameObject; }

	// Opened from the gun window (SetScript), the skin screen shows the skins bought with their
	// bonuses and the plain skin put on; a tap on a skin's equip button puts that one on alone and
	// has the gun on its page redraw; the back key returns to the gun window.
	[Fact]
	public void SkinScreenShowsTheBoughtSkins_AndEquipsTheOneTapped()
	{
		GameManager.instance.strGun = "AK-47";
		GunData gun = GameManager.instance.GetGunData("AK-47");
		gun.SetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_SUPERRARE, true);
		MessageProbe window = Probe("WeaponPopUp"), pageGun = Probe("AK-47");
		DecalControlScript decal = Decal(window.gameObject);

		decal.SendMessage("SetScript", true);

		Assert.True(decal.enabled);
		Assert.True(gun.GetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_NORMAL));
		Assert.False(Shown(SkinSlot(decal, 0), "Slot/Skin_Equip0"));
		Assert.True(Shown(SkinSlot(decal, 2), "Slot/Skin_Equip2"));
		Assert.Equal("Super Rare", ExText(SkinSlot(decal, 2), "Slot/Text_SkinName"));
		Assert.Equal("+4%", Text(SkinSlot(decal, 2), "Slot/Num_Damage"));
		Assert.False(Shown(SkinSlot(decal, 1), "Slot/Text_SkinName"));
		Assert.True(decal.m_objBarScroll.GetComponent<BarScrollScript>().m_arrTextScroll[0].renderer.enabled);

		decal.SendMessage("SetEquipSkin", 2);

		Assert.True(gun.GetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_SUPERRARE));
		Assert.False(gun.GetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_NORMAL));
		Assert.False(Shown(SkinSlot(decal, 2), "Slot/Skin_Equip2"));
		Assert.True(Shown(SkinSlot(decal, 0), "Slot/Skin_Equip0"));
		Assert.Equal(new[] { "SetGunSkin" }, pageGun.Got);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(decal.enabled);
		Assert.Equal(new[] { "CloseDecal" }, window.Got);
	}

	// ---------------------------------------------------------------------------------------------
	// The popups and small stores

	// The set unlock offered for a locked gun's set (GameManager.Set): its price, and once its
	// purchase is granted it closes, handing control back and then asking the screen to unlock the
	// set's page; another product's purchase leaves it open.
	[Fact]
	public void SetUnlockPopupClosesOnItsSetsUnlockPurchase()
	{
		GameManager.instance.Set = 3;
		EventListenerScript listener = Listener();
		MessageProbe control = Probe("SelectManager");
		GameObject popUp = Tree(new GameObject("SetUnlock", typeof(AudioSource)), "Text_ItemPrice", "Text_UnlockInfo");
		popUp.AddComponent<PopUpSetUnlockScript>();
		popUp.SendMessage("SetControl", control.gameObject);
		popUp.SendMessage("SetText", "Buy a gun of SET 2 first");
		Engine.Step();
		Assert.Equal("$0.99", Text(popUp, "Text_ItemPrice"));
		Assert.Equal("Buy a gun of SET 2 first", ExText(popUp, "Text_UnlockInfo"));

		Granted(listener, "gz.setunlock2");
		Assert.Empty(control.Got);
		Granted(listener, "gz.setunlock3");
		Engine.Step();

		Assert.Equal(new[] { "SetPopUp", "SetUnlock" }, control.Got);
		Assert.True(popUp == null);
		Granted(listener, "gz.setunlock3");
		Assert.Equal(2, control.Got.Count);
	}

	// The GP store: the four GP products' prices, the GP held refreshed when a purchase is granted;
	// the back key closes it, handing control back.
	[Fact]
	public void GpStoreShowsTheGpAPurchaseBrings_AndBackClosesIt()
	{
		GameManager.instance.Gp = 100;
		EventListenerScript listener = Listener();
		MessageProbe control = Probe("Store");
		GameObject popUp = Tree(new GameObject("StorePopup_Gp", typeof(AudioSource)), "Text_NumGp", "Store_Buy1/Text_ItemPrice",
			"Store_Buy2/Text_ItemPrice", "Store_Buy3/Text_ItemPrice", "Store_Buy4/Text_ItemPrice");
		popUp.AddComponent<PopUpGpScript>();
		popUp.SendMessage("SetControl", control.gameObject);
		Engine.Step();
		Assert.Equal("100", Text(popUp, "Text_NumGp"));
		Assert.Equal("$19.99", ExText(popUp, "Store_Buy4/Text_ItemPrice"));

		Granted(listener, "gz.gp30000");
		Assert.Equal("30100", Text(popUp, "Text_NumGp"));

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(new[] { "SetPopUp" }, control.Got);
		Assert.True(popUp == null);
		Granted(listener, "gz.gp5000");
		Assert.Equal(35100, GameManager.instance.Gp);
	}

	// The grenade store: each buy button with its pack's price (Buy1 the 100 pack, Buy2 to Buy4 the
	// 5, 20 and 50 packs), the grenades held refreshed when a purchase is granted; hidden while the GP
	// store it opened is over it, shown again when that store hands back (SetPopUp).
	[Fact]
	public void GrenadeStoreShowsThePacksPricesAndTheGrenadesAPurchaseBrings()
	{
		GameManager.instance.Grenade = 3;
		EventListenerScript listener = Listener();
		GameObject popUp = Tree(new GameObject("StorePopup_Grenade", typeof(AudioSource)), "SmallItem/Text_ItemText", "Text_NumGp",
			"Store_Buy1/Text_ItemPrice", "Store_Buy2/Text_ItemPrice", "Store_Buy3/Text_ItemPrice", "Store_Buy4/Text_ItemPrice");
		PopUpGrenadeScript script = popUp.AddComponent<PopUpGrenadeScript>();
		Engine.Step();
		Assert.Equal(new[] { "$7.99", "$0.99", "$2.99", "$4.99" }, new[] { 1, 2, 3, 4 }.Select(i => ExText(popUp, "Store_Buy" + i + "/Text_ItemPrice")));
		Assert.Equal("3", Text(popUp, "SmallItem/Text_ItemText"));

		Granted(listener, "gz.grenade20");
		Assert.Equal("23", Text(popUp, "SmallItem/Text_ItemText"));

		GameManager.instance.SetView(popUp, false);	// as its Charge button opens the GP store
		script.enabled = false;
		popUp.SendMessage("SetPopUp");
		Assert.True(script.enabled);
		Assert.True(Shown(popUp, "Text_NumGp"));
	}

	// The bullet-time store's GP offer (5 for 5000 GP) is lit only while the GP held pays for it; a
	// GP purchase granted while it is open (through the GP store it opens) lights it.
	[Fact]
	public void BulletTimeStoreLightsItsGpOfferOnceTheGpPaysForIt()
	{
		GameManager.instance.Gp = 0;
		EventListenerScript listener = Listener();
		GameObject popUp = Tree(new GameObject("StorePopup_BulletTime", typeof(AudioSource)), "SmallItem/Text_ItemText", "Text_NumGp",
			"Store_Buy1/Text_Amount", "Store_Buy1/Text_GpPrice", "Store_Buy1/Store_Buy/Text_Buy", "Store_Buy1/Store_Buy/Text_BuyShadow",
			"Store_Buy2/Text_ItemPrice", "Store_Buy3/Text_ItemPrice");
		Sprite offer = At(popUp, "Store_Buy1/Store_Buy").gameObject.AddComponent<Sprite>();
		popUp.AddComponent<PopUpBlitTimeScript>();
		Engine.Step();
		Assert.Equal(0.5f, offer.color.a);
		Assert.Equal("$2.99", ExText(popUp, "Store_Buy3/Text_ItemPrice"));

		Granted(listener, "gz.gp5000");

		Assert.Equal("5000", Text(popUp, "Text_NumGp"));
		Assert.Equal(1f, offer.color.a);
		Assert.Equal(new Color(1f, 0.7734f, 0f, 1f), At(popUp, "Store_Buy1/Text_GpPrice").renderer.material.color);
	}

	// The ticket store (opened from the gacha) counts the tickets a purchase brings; back closes it.
	[Fact]
	public void TicketStoreShowsTheTicketsAPurchaseBrings_AndBackClosesIt()
	{
		EventListenerScript listener = Listener();
		MessageProbe control = Probe("Gachapon");
		GameObject popUp = Tree(new GameObject("StorePopup_Ticket", typeof(AudioSource)), "Text_NumTicket");
		popUp.AddComponent<PopupCouponScript>();
		popUp.SendMessage("SetControl", control.gameObject);
		Engine.Step();
		Assert.Equal("0", Text(popUp, "Text_NumTicket"));

		Granted(listener, "gz.coupon5");
		Assert.Equal("5", Text(popUp, "Text_NumTicket"));

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(new[] { "SetPopUp" }, control.Got);
		Assert.True(popUp == null);
	}

	// The forge offers the chainsaw and the invincible edge; an item owned shows no buy button, and
	// the one bought while the forge is open loses its button at once.
	[Fact]
	public void ForgeHidesTheBuyButtonOfAnItemBought()
	{
		SItem edge = GameManager.instance.GetItem(13, 2);
		edge.Purchased = true;
		EventListenerScript listener = Listener();
		GameObject popUp = new GameObject("StorePopup_Package", typeof(AudioSource));
		popUp.SetActive(false);
		PopUpConsolidationScript script = popUp.AddComponent<PopUpConsolidationScript>();
		script.m_objBuy1 = Tree(Child(popUp, "Buy1"), "Img_StoreItem", "Store_Buy");
		script.m_objBuy2 = Tree(Child(popUp, "Buy2"), "Img_StoreItem", "Store_Buy");
		popUp.SetActive(true);
		Engine.Step();
		Assert.True(Shown(script.m_objBuy1, "Store_Buy"));
		Assert.False(Shown(script.m_objBuy2, "Store_Buy"));

		Granted(listener, "gz.consolidation1");

		Assert.False(Shown(script.m_objBuy1, "Store_Buy"));
	}

	// Back from rating the game in the store (the app resumes with RateReview set by the Rate
	// button), the rate box closes and tells its screen the rate button was used; resumed without
	// it, the box stays until the back key closes it.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RateBoxOnResumeAfterRatingReportsTheRate(bool rated)
	{
		MessageProbe control = Probe("ResultManager");
		GameObject popUp = new GameObject("RateBox", typeof(AudioSource));
		popUp.AddComponent<RatePopUpScript>();
		popUp.SendMessage("SetControl", control.gameObject);
		Engine.Step();
		GameManager.instance.RateReview = rated;

		Engine.ApplicationPause(false);
		Engine.Step();

		Assert.Equal(rated ? new[] { "SetPopUp", "RateButtonClicked" } : new string[0], control.Got);
		Assert.Equal(rated, popUp == null);
		if (rated) return;
		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(new[] { "SetPopUp" }, control.Got);
		Assert.True(popUp == null);
	}

	// The notices the select and result screens queue (supply and hot-time events, the event
	// notice, the random sale) close on the back key and hand their screen control back.
	[Theory]
	[InlineData(typeof(PopUpEventSupplyScript))]
	[InlineData(typeof(PopUpEventHottimeScript))]
	[InlineData(typeof(EventBuddaScript))]
	[InlineData(typeof(PopUpRandomSaleScript))]
	public void NoticeClosesOnBackAndHandsItsScreenControl(Type notice)
	{
		MessageProbe control = Probe("SelectManager");
		GameObject popUp = Tree(new GameObject("Notice", typeof(AudioSource)), "Store_Buy1_Bullettime/item_bullettime", "Store_Buy2_Grenade/item_Grenade",
			"Store_Buy3_GP/item_Gp");
		popUp.AddComponent(notice);
		popUp.SendMessage("SetControl", control.gameObject);
		Engine.Step();
		Assert.Empty(control.Got);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.Equal(new[] { "SetPopUp" }, control.Got);
		Assert.True(popUp == null);
	}

	// After a set's clear the guide names the set it opened (after the last set, the hell gate);
	// back closes it.
	[Theory]
	[InlineData(2, "SET CLEAR!", "SET 3 is now open.")]
	[InlineData(5, "ALL SETS CLEAR!", "Now take on the Hell Gate!")]
	public void SetGuideNamesTheSetItOpened(int set, string title, string text)
	{
		GameManager.instance.Set = set;
		MessageProbe control = Probe("ResultManager");
		GameObject popUp = Tree(new GameObject("SetGuide", typeof(AudioSource)), "TextSet/Text_01", "TextSet/Text_02");
		popUp.AddComponent<PopUpSetNextGuideScript>();
		popUp.SendMessage("SetControl", control.gameObject);
		Engine.Step();

		Assert.Equal(title, ExText(popUp, "TextSet/Text_01"));
		Assert.Equal(text, ExText(popUp, "TextSet/Text_02"));
		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(new[] { "SetPopUp" }, control.Got);
	}

	// The gun list (the hell gate's gun check) lights each berserk track's gauges up to its level,
	// redrawn when the upgrade popup over it hands control back (SetScript).
	[Fact]
	public void GunListLightsTheBerserkGaugesUpToEachLevel()
	{
		GameObject list = new GameObject("Gun_CheckList_UI");
		for (int track = 1; track <= 3; track++)
			for (int i = 1; i <= 5; i++) Tree(list, "BerserkLevel/Berserk" + track + "/Guage" + i);
		PopUpGunListScript script = list.AddComponent<PopUpGunListScript>();
		GameManager.instance.Berserk_Lv1 = 3;
		GameManager.instance.Berserk_Lv3 = 5;

		list.SendMessage("SetScript", true);

		Func<int, int> lit = track => Enumerable.Range(1, 5).Count(i => Shown(list, "BerserkLevel/Berserk" + track + "/Guage" + i));
		Assert.True(script.enabled);
		Assert.Equal(3, lit(1));
		Assert.Equal(0, lit(2));
		Assert.Equal(5, lit(3));
		Assert.True(Shown(list, "BerserkLevel/Berserk1/Guage3"));
		Assert.False(Shown(list, "BerserkLevel/Berserk1/Guage4"));
	}

	// A set page (PageScript) stands one screen width per page and is dimmed while its set is out of
	// reach (no gun bought in the set before it); once a gun of that set is bought, the screen's
	// SetPageBack (PageClose) lights it.
	[Fact]
	public void SetPageIsDimmedUntilAGunOfTheSetBeforeIsBought()
	{
		MainCamera();
		GameObject page = new GameObject("page_gun03");
		page.SetActive(false);
		Sprite back = Child(page, "back", typeof(Sprite)).GetComponent<Sprite>();
		GameObject bonus = Child(page, "GpBonus", typeof(MeshRenderer));
		PageScript script = page.AddComponent<PageScript>();
		script.m_iPageCount = 3;
		page.SetActive(true);

		Assert.Equal(GameSetting.SCREEN_WIDTH * 3f, page.transform.position.x);
		Assert.Equal(script.m_cNonComplete, back.color);
		Assert.False(bonus.renderer.enabled);

		Buy("MP5");
		page.SendMessage("PageClose");
		Assert.Equal(Color.white, back.color);
	}

	// The sale shown after a result (5 of every 100 draws, the result and store screens' rule) wins
	// exactly 5 times a run of 100, a run resumed where it stood after a restart; a changed share
	// starts a new run.
	[Fact]
	public void SaleDrawWinsItsShareOfEveryRun_AcrossRestarts()
	{
		Func<FixedProbability, int, int> wins = (draw, count) => Enumerable.Range(0, count).Count(i => draw.NextProb());
		FixedProbability sale = new FixedProbability();
		sale.Init("Event_On_Sale", 5, 100, 22);
		int first = wins(sale, 40);
		FixedProbability restarted = new FixedProbability();
		restarted.Init("Event_On_Sale", 5, 100, 22);
		Assert.Equal(5, first + wins(restarted, 60));
		Assert.Equal(5, wins(restarted, 100));

		wins(restarted, 30);
		FixedProbability changed = new FixedProbability();
		changed.Init("Event_On_Sale", 10, 100, 22);
		Assert.Equal(10, wins(changed, 100));
	}

	// The app ad (opened over a screen when the server holds one): its sound when the server says so;
	// a tap on it takes the player to the advertised app and keeps its promotion, whose items the
	// listener grants once, when that app is found installed.
	[Fact]
	public void AppAdLeadsToTheAppWhosePromotionIsGrantedWhenFound()
	{
		m_Server = new server::GameServer(0);
		m_Server.Start();
		m_Server.Ads["gunzombie.Google"] = new server::GameServer.AppAd { Id = "ad7", Url = "market://details?id=com.example.app",
			Item = "gz.grenade5,gz.gp5000", ItemName = "Starter Pack", Sound = true };
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + m_Server.Port);
		ServerSetting.Apply();
		Listener();
		MessageProbe control = Probe("SelectManager");
		GameObject popUp = new GameObject("UI_AppAD(Clone)", typeof(AudioSource));
		Child(popUp, "Camera", typeof(Camera));
		PopUpAppADScript ad = popUp.AddComponent<PopUpAppADScript>();
		ad.m_sndAD = new AudioClip();
		ad.SetControl(control.gameObject);
		int gp = GameManager.instance.Gp, grenades = GameManager.instance.Grenade;

		StepUntil(() => popUp.audio.clip == ad.m_sndAD);
		popUp.SendMessage("GetAppURL");
		StepUntil(() => popUp == null);

		Assert.Equal(new[] { "SetPopUp" }, control.Got);
		Assert.Equal("com.example.app", GameManager.instance.strPopupPackage);
		AndroidNativeUtility.instance.RaiseFoundPackage("com.example.app");
		AndroidNativeUtility.instance.RaiseFoundPackage("com.example.app");
		Assert.Equal(gp + 5000, GameManager.instance.Gp);
		Assert.Equal(grenades + 5, GameManager.instance.Grenade);
		Assert.Equal(1, PlayerPrefs.GetInt("ad7", 0));	// the select screen offers this ad no more
	}

	// The shotgun store marks each gun owned: sold out instead of its buy button, and the AN-94
	// earned in the daily mission with its success mark instead; it redraws when a purchase is
	// granted. (Its gun models are prefabs, not built here: their load fails as in Unity.)
	[Fact]
	public void ShotgunStoreMarksTheGunsOwned()
	{
		Buy("M870");
		Buy("AN-94");
		GameManager.instance.DailyQuestAN94Purchase = 1;
		EventListenerScript listener = Listener();
		GameObject popUp = new GameObject("StorePopup_Shotgun", typeof(AudioSource));
		for (int i = 1; i <= 4; i++) Tree(popUp, "Store_Buy" + i + "/Store_Buy", "Store_Buy" + i + "/Text_Soldout", "Store_Buy" + i + "/Text_Success", "Store_Buy" + i + "/Text_ItemPrice");
		popUp.AddComponent<PopUpShotGunScript>();
		Engine.Step();
		Assert.Equal("$1.99", ExText(popUp, "Store_Buy1/Text_ItemPrice"));
		Assert.True(Shown(popUp, "Store_Buy1/Store_Buy"));
		Assert.False(Shown(popUp, "Store_Buy1/Text_Soldout"));
		Assert.False(Shown(popUp, "Store_Buy2/Store_Buy"));
		Assert.True(Shown(popUp, "Store_Buy2/Text_Soldout"));
		Assert.True(Shown(popUp, "Store_Buy4/Text_Success"));
		Assert.False(Shown(popUp, "Store_Buy4/Text_Soldout"));

		Granted(listener, "gz.m1014");
		Assert.False(Shown(popUp, "Store_Buy1/Store_Buy"));
		Assert.Equal(2, m_errors.Count);	// Start's and the redraw's load of the M1014 model
		Assert.All(m_errors, e => Assert.StartsWith("ArgumentException: The Object you want to instantiate is null.", e));
		m_errors.Clear();
	}
}
