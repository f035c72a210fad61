using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Stands in for a popup (or a screen) that a script holds in its inspector: keeps what it is sent.
public class HellGateProbe : MonoBehaviour
{
	public readonly List<string> Calls = new List<string>();
	public GameObject Control;
	public bool Shown;
	public int Trophy = -2;
	void SetControl(GameObject objControl) { Control = objControl; }
	void SetScript(bool bOn) { Shown = bOn; Calls.Add("SetScript " + bOn); }
	void SetTrophy(int iTrophy) { Trophy = iTrophy; }
	void SetPopUp() { Calls.Add("SetPopUp"); }
	void LateSetPopUp() { Calls.Add("LateSetPopUp"); }
	void Change() { Calls.Add("Change"); }
	void SetMedal() { Calls.Add("SetMedal"); }
	void SetMove(bool bOn) { }
	void SetNum(int iNum) { }
}

// The hell gate and hell wave screens and popups, the mission select screen, objectives, trophies,
// medals and achievements, driven as their own code reaches each action: Start on the first frame,
// then the message a button, a closing popup or an animation event sends (the scenes' buttons are not
// built, so taps have nothing to land on). Prefabs are not built: where a script instantiates
// one, the exception is logged and the test goes on from the message that follows.
public class HellGateTests : EngineTest
{
	// Nothing but a missing prefab is logged as an error.
	public override void Dispose()
	{
		ZombieManagerScript.ResultGameData = default(GameData);
		base.Dispose();
		Assert.All(m_logged, e => Assert.Contains("The Object you want to instantiate is null.", e));
	}

	// Named children under root, by path; each one draws text (TextMesh, ExText and a renderer), the
	// text its script gives it, and has an Animation.
	static GameObject Tree(GameObject root, params string[] paths) { return TextTree(root, string.Empty, true, paths); }

	// A popup root with its sound and animation, and its share buttons' bonus parts.
	static GameObject PopUp(string name, string facebook, string twitter, params string[] paths)
	{
		GameObject popUp = Tree(new GameObject(name), paths);
		if (facebook != null)
			Tree(popUp, "Facebook/" + facebook + "/BonusIcon", "Facebook/" + facebook + "/balloon/Text_Bonus",
				"Twitter/" + twitter + "/BonusIcon", "Twitter/" + twitter + "/balloon/Text_Bonus");
		popUp.AddComponent<Animation>();
		popUp.AddComponent<AudioSource>();
		return popUp;
	}

	static HellGateProbe Probe(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Animation>();
		return go.AddComponent<HellGateProbe>();
	}

	static string Text(Component root, string path) { return root.transform.Find(path).GetComponent<TextMesh>().text; }
	static string ExText(Component root, string path) { return root.transform.Find(path).GetComponent<ExText>()._text; }
	static bool Drawn(Component root, string path) { return root.transform.Find(path).GetComponent<Renderer>().enabled; }

	static void PressEscape()
	{
		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
	}

	// ---------------------------------------------------------------- hell gate result

	HellGateProbe m_Level, m_Reward, m_Trophy;

	// The ResultHellGate scene as the host builds it, with the objects ResultHellGateScript looks up
	// and the popups it holds.
	ResultHellGateScript ResultHellGate(int score, int kills)
	{
		GameManager.instance.CurrentHellGateScore = score;
		GameManager.instance.Gp = 100;   // no store badge (a prefab)
		ZombieManagerScript.ResultGameData = new GameData { iCountZombieKill = kills };
		Host.BuildScene("ResultHellGate");
		GameObject root = GameObject.Find("ResultHellGate");
		Tree(root, "back1/TextRank/BarRankPrivate", "back1/TextRank/BarRankServer", "back2/Level/UI_result_exp", "back2/Level/Text_Lv",
			"back2/Level/UI_icon", "back2/Level/GradeParticle", "back2/Info/Text_NumKill", "back2/Info/Text_NumPlayCount",
			"back2/Info/Text_NumBonusScore", "Bar_Upper/Score/Text_HellGateHighScore", "Bar_Upper/Score/Text_HellGateOver",
			"Bar_Upper/Score/Text_HellGateNew", "Bar_Upper/Trophy", "Bar_Upper/TrophyGlow/TrophyGlowA", "Bar_Upper/TrophyGlow/TrophyGlowB",
			"Bar_Upper/Text_NumGp", "Bar_Upper/Facebook/FacebookResult/BonusIcon", "Bar_Upper/Facebook/FacebookResult/balloon/Text_Bonus",
			"Bar_Upper/Twitter/TwitterResult/BonusIcon", "Bar_Upper/Twitter/TwitterResult/balloon/Text_Bonus", "Bar_Lower/Store/BadgePosition");
		ResultHellGateScript result = root.GetComponent<ResultHellGateScript>();
		result.m_objPopUpGrade = (m_Level = Probe("PopUpGrade")).gameObject;
		result.m_objPopUpReward = (m_Reward = Probe("PopUpHellGateReward")).gameObject;
		result.m_objPopUpTrophy = (m_Trophy = Probe("PopUpTrophy")).gameObject;
		return result;
	}

	// Score 3500 (the Stone trophy, index 1) with 120 kills (a 200 GP bonus) from 0 experience: the
	// play and its kills are counted, the score goes to experience, and the popups open one after
	// another as each one closes: level up, reward, the new trophy, then the screen itself.
	[Fact]
	public void ResultHellGateCountsThePlayAndOpensLevelRewardAndTrophyInTurn()
	{
		ResultHellGateScript result = ResultHellGate(3500, 120);
		Engine.Step();

		Assert.Equal(1, GameManager.instance.HellGatePlayCount);
		Assert.Equal(120, GameManager.instance.HellGateTotalKill);
		Assert.Equal(3500, GameManager.instance.UserExp);
		Assert.Equal(1, GameSetting.instance.TrophyData[1]);
		Assert.Equal("3,500", Text(result, "Bar_Upper/Score/Text_HellGateOver"));
		Assert.True(m_Level.Shown);
		Assert.Same(result.gameObject, m_Level.Control);
		Assert.False(result.enabled);

		result.gameObject.SendMessage("SetPopUp");
		Assert.True(m_Reward.Shown);
		Assert.Same(result.gameObject, m_Reward.Control);

		result.gameObject.SendMessage("SetPopUp");
		Assert.True(m_Trophy.Shown);
		Assert.Equal(1, m_Trophy.Trophy);
		Assert.False(result.enabled);

		result.gameObject.SendMessage("SetPopUp");
		Assert.True(result.enabled);

		// Offline, the score post ends at once and the rank request follows it, neither throwing.
		Engine.Step(2);
		Assert.Empty(m_errors);
	}

	// The trophy of a score is counted each time it is won; its popup opens only the first time,
	// and a score below the first trophy wins none and puts out the trophy's glow.
	[Theory]
	[InlineData(999, 0, -1, false)]
	[InlineData(1000, 0, 0, true)]
	[InlineData(3500, 1, 1, false)]
	public void ResultHellGateCountsTheTrophyAndShowsItTheFirstTime(int score, int held, int trophy, bool popUp)
	{
		GameManager.instance.UserExp = 25000;
		int[] data = new int[10];
		if (trophy >= 0) data[trophy] = held;
		GameSetting.instance.TrophyData = data;
		ResultHellGateScript result = ResultHellGate(score, 10);
		Engine.Step();

		int[] expected = new int[10];
		if (trophy >= 0) expected[trophy] = held + 1;
		Assert.Equal(expected, GameSetting.instance.TrophyData);
		Assert.Equal(popUp, m_Trophy.Shown);
		Assert.Equal(!popUp, result.enabled);
		Assert.Equal(trophy >= 0, result.transform.Find("Bar_Upper/TrophyGlow").gameObject.activeSelf);
	}

	// Back from the store the result is only shown again: the play is not counted twice.
	[Fact]
	public void ResultHellGateBackFromTheStoreCountsNothing()
	{
		ResultHellGateScript result = ResultHellGate(3500, 120);
		GameSetting.instance.S_PRESCENE = "store";
		Engine.Step();

		Assert.Equal(0, GameManager.instance.HellGatePlayCount);
		Assert.Equal(0, GameManager.instance.UserExp);
		Assert.Equal(new int[10], GameSetting.instance.TrophyData);
		Assert.False(m_Reward.Shown);
		Assert.Equal("3,500", Text(result, "Bar_Upper/Score/Text_HellGateOver"));
	}

	// A tap on Berserk opens the upgrade popup under the main camera, drawn and tappable, while the
	// result hides itself behind it.
	[Fact]
	public void ResultHellGateBerserkTapOpensTheUpgradePopupDrawn()
	{
		ResultHellGateScript result = ResultHellGate(3500, 120);
		GameSetting.instance.S_PRESCENE = "store";		// shown again: no popups of its own
		Vector2 berserk = new Vector2(300f, 100f);
		Button(result.gameObject, "Berserk", berserk, typeof(MeshRenderer));
		GameObject prefabs = PrefabHolder();
		Resources.AddPrefab("Common/Popup/HellGateUpgrade", Child(prefabs, "HellGateUpgrade", typeof(MeshRenderer), typeof(BoxCollider), typeof(MessageProbe)));
		Engine.Step();

		Tap(berserk);
		Engine.Step(2);

		GameObject popUp = Camera.main.transform.Find("HellGateUpgrade(Clone)").gameObject;
		Assert.True(popUp.renderer.enabled);
		Assert.True(popUp.collider.enabled);
		Assert.Equal(new[] { "SetControl" }, popUp.GetComponent<MessageProbe>().Got);
		Assert.False(result.enabled);
		Assert.False(result.transform.Find("Berserk").renderer.enabled);
	}

	// ---------------------------------------------------------------- hell gate over

	// The game-over board of the hell gate: a score equal to the best is still new (its label stays
	// and the animation's sound event plays the high-score sound); the board's end loads the result.
	[Theory]
	[InlineData(500, true)]
	[InlineData(499, false)]
	public void HellGateOverMarksANewHighScoreThenLoadsTheResult(int score, bool isNew)
	{
		GameManager.instance.HellGateBestScore = 500;
		GameManager.instance.CurrentHellGateScore = score;
		GameObject board = PopUp("HellGateOver", null, null, "Text_HellGateHighScore", "Text_HellGateOver", "Text_HellGateNew");
		HellGateOverScript over = board.AddComponent<HellGateOverScript>();
		over.m_sndNewHighScore = new AudioClip();
		Engine.Step();

		board.SendMessage("PlayNewHightSound");
		Assert.Equal(isNew, board.transform.Find("Text_HellGateNew").gameObject.activeSelf);
		Assert.Equal(isNew, board.GetComponent<AudioSource>().isPlaying);

		board.SendMessage("SetPopUp");
		Engine.Step();
		Assert.Equal("ResultHellGate", Application.loadedLevelName);
	}

	// ---------------------------------------------------------------- reward popups

	// A reward popup as the result screens hold it: the kill tiers of its list, the GP-plus icon.
	static GameObject RewardPopUp(string name, string facebook, string twitter, int tiers)
	{
		GameObject popUp = PopUp(name, facebook, twitter, "UI_popup_ok", "Benefit/Text_Killed", "Benefit/Text_NumGp", "Text_GpPlus",
			"Text_NumGpPlus", "GpPlusPosition", "Text_BonusList/BonusBack", "Text_HotTime", "Text_HotTimeShadow");
		for (int i = 1; i <= tiers; i++)
		{
			Tree(popUp, "Text_BonusList/BonusBack/BonusBack" + i, "Text_BonusList/Gp" + i, "Text_BonusList/Text_Gp" + i, "Text_BonusList/Text_Kill" + i);
			popUp.transform.Find("Text_BonusList/Gp" + i).gameObject.AddComponent<Sprite>();
		}
		return popUp;
	}

	static GameObject SmallItem()
	{
		GameObject icon = Tree(new GameObject("SmallItem"), "Text_ItemText");
		icon.AddComponent<MeshRenderer>();
		return icon;
	}

	static void WearGpPlus()
	{
		GameSetting.instance.CAN_ITEM = true;			// the store's billing is supported
		SItem gpPlus = GameManager.instance.GetItem((int)ITEM.ITEM_GP_PLUS, 1);
		gpPlus.Purchased = true;
		gpPlus.Equip = true;
	}

	static int LitTier(GameObject popUp, int tiers)
	{
		int lit = 0;
		for (int i = 1; i <= tiers; i++)
			if (Drawn(popUp.transform, "Text_BonusList/BonusBack/BonusBack" + i)) { Assert.Equal(0, lit); lit = i; }
		return lit;
	}

	// The hell gate reward pays the bonus of the kills (750: 1000 GP; 3000: 7000 GP) as the result
	// screen shows it, with hot time's 10% and then the worn GP Plus's 50% on top, and lights the
	// kills' tier of seven.
	[Theory]
	[InlineData(750, false, false, 1000, 4)]
	[InlineData(3000, true, true, 11550, 7)]
	[InlineData(30, false, false, 0, 0)]
	public void HellGateRewardPaysTheKillBonusAndLightsItsTier(int kills, bool hotTime, bool gpPlus, int gp, int tier)
	{
		GameManager.instance.Gp = 100;
		GameSetting.instance.HOTTIME = hotTime;
		if (gpPlus) WearGpPlus();
		ZombieManagerScript.ResultGameData = new GameData { iCountZombieKill = kills };
		GameObject popUp = RewardPopUp("PopUpHellGateReward", "FacebookHellGateReward", "TwitterHellGateReward", 7);
		HellGateRewardScript reward = popUp.AddComponent<HellGateRewardScript>();
		reward.m_objSmallItem = SmallItem();
		HellGateProbe screen = Probe("ResultHellGate");
		Engine.Step();
		Assert.False(reward.enabled);

		popUp.SendMessage("SetControl", screen.gameObject);
		popUp.SendMessage("SetScript", true);

		Assert.True(reward.enabled);
		Assert.Equal(100 + gp, GameManager.instance.Gp);
		Assert.Equal("+" + GameSetting.instance.CommaCount(gp), Text(popUp.transform, "Text_NumGpPlus"));
		Assert.Equal(tier, LitTier(popUp, 7));
		Assert.Equal(gpPlus, popUp.transform.Find("GpPlusPosition").childCount == 1);
	}

	// The hell wave reward (ResultBossRush) with hot time and GP Plus: 150 kills' 500 GP, then 10%,
	// then 50%: 825; the 100-kill tier lit.
	[Fact]
	public void HellWaveRewardAddsHotTimeAndGpPlusToTheKillBonus()
	{
		GameManager.instance.Gp = 100;
		GameSetting.instance.HOTTIME = true;
		WearGpPlus();
		GameManager.instance.CurrentHellKill = 150;
		GameObject popUp = RewardPopUp("PopUpHellReward", "FacebookHellWave", "TwitterHellWave", 6);
		HellWaveRewardScript reward = popUp.AddComponent<HellWaveRewardScript>();
		reward.m_objSmallItem = SmallItem();
		Engine.Step();

		popUp.SendMessage("SetControl", Probe("HellResult").gameObject);
		popUp.SendMessage("SetScript", true);

		Assert.Equal(100 + 825, GameManager.instance.Gp);
		Assert.Equal("+825", Text(popUp.transform, "Text_NumGpPlus"));
		Assert.Equal(1, LitTier(popUp, 6));
	}

	// ---------------------------------------------------------------- trophy popups

	// The new-trophy popup as the result opens it: the trophy and the score; Escape closes it and
	// hands the result screen its next popup.
	[Fact]
	public void TrophyPopUpShowsTheScoreAndClosesBackToTheResult()
	{
		GameManager.instance.CurrentHellGateScore = 3500;
		GameObject popUp = PopUp("PopUpTrophy", "FacebookTrophy", "TwitterTrophy", "Ok", "Trophy", "Text_HellGateOver");
		PopUpTrophyScript trophy = popUp.AddComponent<PopUpTrophyScript>();
		HellGateProbe screen = Probe("ResultHellGate");
		Engine.Step();

		popUp.SendMessage("SetTrophy", 1);
		popUp.SendMessage("SetControl", screen.gameObject);
		popUp.SendMessage("SetScript", true);
		Assert.Equal("3,500", Text(popUp.transform, "Text_HellGateOver"));

		PressEscape();
		Assert.Equal(new[] { "SetPopUp" }, screen.Calls);
		Assert.True(trophy == null);
	}

	// The trophy list: how many of each of the ten trophies were won, the ones never won drawn dark;
	// closing it hands the result screen back with LateSetPopUp.
	[Fact]
	public void TrophyListShowsEachTrophysCountAndClosesBackToTheResult()
	{
		GameSetting.instance.TrophyData = new int[] { 0, 2, 0, 0, 0, 0, 0, 0, 0, 1 };
		GameObject popUp = PopUp("TrophyListPopUp", null, null);
		for (int i = 1; i <= 10; i++)
		{
			Tree(popUp, "Trophy" + i + "/Text_NumTrophy", "Trophy" + i + "/Trophy");
			popUp.transform.Find("Trophy" + i + "/Trophy").gameObject.AddComponent<Sprite>();
		}
		PopUpTrophyListScript list = popUp.AddComponent<PopUpTrophyListScript>();
		HellGateProbe screen = Probe("ResultHellGate");
		popUp.SendMessage("SetControl", screen.gameObject);
		Engine.Step();

		Assert.Equal("x0", Text(popUp.transform, "Trophy1/Text_NumTrophy"));
		Assert.Equal("x2", Text(popUp.transform, "Trophy2/Text_NumTrophy"));
		Assert.Equal("x1", Text(popUp.transform, "Trophy10/Text_NumTrophy"));
		Color dark = new Color(0.1f, 0.1f, 0.1f, 1f);
		Assert.Equal(dark, popUp.transform.Find("Trophy1/Trophy").GetComponent<Sprite>().color);
		Assert.Equal(Color.white, popUp.transform.Find("Trophy2/Trophy").GetComponent<Sprite>().color);

		PressEscape();
		Assert.Equal(new[] { "LateSetPopUp" }, screen.Calls);
		Assert.True(list == null);
	}

	// ---------------------------------------------------------------- berserk upgrades

	// The berserk upgrade popup: each track's gauge shows its level and the price of its next step
	// from its own table; a track at level 5 is fully upgraded. Back from the GP store it shows the
	// new GP; Quit gives the result screen its input back.
	[Fact]
	public void HellGateUpgradeShowsEachTracksLevelAndNextPrice()
	{
		GameManager.instance.Berserk_Lv1 = 0;
		GameManager.instance.Berserk_Lv2 = 2;
		GameManager.instance.Berserk_Lv3 = 5;
		GameManager.instance.Gp = 1000;
		GameObject popUp = PopUp("HellGateUpgrade", null, null, "Bar_Upper/Text_NumGp");
		for (int track = 1; track <= 3; track++)
		{
			string b = "Bar_Upper/Berserk" + track + "/";
			Tree(popUp, b + "Text_GpPrice", b + "Gp", b + "Text_FullyUpgraded", b + "UpgradeButton");
			for (int i = 1; i <= 5; i++) Tree(popUp, b + "Guage" + i);
		}
		PopUpHellGateUpgradeScript upgrade = popUp.AddComponent<PopUpHellGateUpgradeScript>();
		HellGateProbe screen = Probe("ResultHellGate");
		popUp.SendMessage("SetControl", screen.gameObject);
		Engine.Step();

		Assert.Equal("500", Text(popUp.transform, "Bar_Upper/Berserk1/Text_GpPrice"));
		Assert.Equal("4,000", Text(popUp.transform, "Bar_Upper/Berserk2/Text_GpPrice"));
		Assert.False(Drawn(popUp.transform, "Bar_Upper/Berserk1/Guage1"));
		Assert.True(Drawn(popUp.transform, "Bar_Upper/Berserk2/Guage2"));
		Assert.False(Drawn(popUp.transform, "Bar_Upper/Berserk2/Guage3"));
		Assert.False(Drawn(popUp.transform, "Bar_Upper/Berserk2/Text_FullyUpgraded"));
		Assert.True(Drawn(popUp.transform, "Bar_Upper/Berserk3/Guage5"));
		Assert.True(Drawn(popUp.transform, "Bar_Upper/Berserk3/Text_FullyUpgraded"));
		Assert.False(Drawn(popUp.transform, "Bar_Upper/Berserk3/Text_GpPrice"));
		Assert.False(Drawn(popUp.transform, "Bar_Upper/Berserk3/UpgradeButton"));

		GameManager.instance.Gp += 5000;
		popUp.SendMessage("SetPopUp");
		Assert.Equal("6,000", Text(popUp.transform, "Bar_Upper/Text_NumGp"));

		popUp.SendMessage("Quit");
		Engine.Step();
		Assert.Equal(new[] { "SetScript True" }, screen.Calls);
		Assert.True(upgrade == null);
	}

	// ---------------------------------------------------------------- hell gate unlock and intro

	// The unlock popup over the select screen: the store's success reaches the game's listener,
	// which grants the unlock; the popup hears it, closes back to the select screen and refreshes
	// the M1014 on the first gun page.
	[Fact]
	public void HellGateUnlockPurchaseOpensTheGateAndClosesThePopUp()
	{
		GameObject listener = new GameObject("EventListener");
		listener.AddComponent<EventListenerScript>();
		HellGateProbe m1014 = Probe("M1014");
		m1014.transform.parent = new GameObject("page_gun01").transform;
		GameObject popUp = PopUp("HellgateUnlock", null, null, "Buy", "Cancel");
		PopUpHellgateUnlockScript unlock = popUp.AddComponent<PopUpHellgateUnlockScript>();
		HellGateProbe select = Probe("SelectManager");
		popUp.SendMessage("SetControl", select.gameObject);
		Engine.Step();
		Assert.False(GameSetting.instance.CanHellGate());

		listener.SendMessage("PurchaseSucceededEvent", "gz.hellgateunlock");
		Engine.Step();

		Assert.True(GameSetting.instance.CanHellGate());
		Assert.Equal(new[] { "SetPopUp" }, select.Calls);
		Assert.Equal(new[] { "Change" }, m1014.Calls);
		Assert.True(unlock == null);
	}

	// The PopUpHellGateIntro scene that the result loads at the hell gate's level: its message popup
	// asks about the hell gate; "yes" goes to the select screen, "no" to the scene the result meant.
	[Theory]
	[InlineData("Select")]
	[InlineData("mission")]
	public void HellGateIntroSceneAsksThenGoesWhereTheAnswerSends(string next)
	{
		Host.BuildScene("PopUpHellGateIntro");
		GameObject message = Tree(new GameObject("UI_MessageBox"), "Ok", "Text_Message", "Text_Message1", "buy/Text_Buy",
			"buy/Text_ShadowBuy", "Later/Text_Cancel", "Later/Text_ShadowCancel");
		message.AddComponent<PopUpScript>();
		GameObject intro = GameObject.Find("PopUpHellGateIntro");
		intro.GetComponent<PopUpHellGateIntroScript>().m_objHellGateIntro = message;
		Engine.Step();

		Assert.Same(Camera.main.transform, message.transform.parent);
		Assert.Equal(Language.Get("popup_hellgate_intro_level1"), ExText(message.transform, "Text_Message"));
		Assert.Equal(Language.Get("update_yes"), ExText(message.transform, "buy/Text_Buy"));
		Assert.False(Drawn(message.transform, "Ok"));

		intro.SendMessage("StarNextLevel", next);
		Engine.Step(2);
		Assert.Equal(next, Application.loadedLevelName);
	}

	// The intro's animation ends by putting away the gate's scenery and the script itself.
	[Fact]
	public void HellGateIntroEndPutsAwayTheScenery()
	{
		string[] pieces = { "HellGateBack/L1", "HellGateBack/L2", "HellGateBack/L3", "HellGateBack/R1", "HellGateBack/R2", "HellGateBack/R3",
			"HellGateDoor", "HellGateWallA", "HellGateWallB", "HellGateWallC1", "HellGateWallC2", "HellGateWallD1", "HellGateWallD2" };
		GameObject gate = Tree(new GameObject("HellGateIntro"), pieces);
		HellGateIntroScript script = gate.AddComponent<HellGateIntroScript>();
		Engine.Step();

		gate.SendMessage("SetEndScript");

		foreach (string piece in pieces) Assert.False(gate.transform.Find(piece).gameObject.activeSelf, piece);
		Assert.True(gate.transform.Find("HellGateBack").gameObject.activeSelf);
		Assert.False(script.enabled);
	}

	// ---------------------------------------------------------------- mission select

	HellGateProbe m_Bar;

	// The mission scene as the host builds it, with the objects MissionManagerScript looks up and
	// the slot prefabs it lays out. Start stops at the gun model (a prefab, not built here).
	MissionManagerScript Mission()
	{
		GameObject play = Tree(new GameObject("MissionPlay"), "Text_NumArea");
		play.AddComponent<MissionScript>();
		GameObject cleared = Tree(new GameObject("MissionCleared"), "Text_NumArea", "UI_mission_grade", "GradeParticle");
		cleared.transform.Find("GradeParticle").gameObject.AddComponent<ParticleEmitter>();
		cleared.AddComponent<MissionScript>();
		Tree(new GameObject("Scene"), "UI_mission_back", "UI_mission_hell/Text_Rank", "UI_mission_hell/Text_NumHell", "Text_WeaponName",
			"Text_NumWeaponLv", "Text_Set", "GunPosition", "UI_mission_weaponguage", "Tutorial");
		Host.BuildScene("mission");
		GameObject root = Tree(Camera.main.gameObject, "ItemAdPosition/TextureAD", "ItemAdPosition/TextAD");
		MissionManagerScript mission = root.GetComponent<MissionManagerScript>();
		mission.m_objMissionPlay = play;
		mission.m_objMissionCleared = cleared;
		mission.m_objLock = new GameObject("Lock");
		mission.m_objBar = (m_Bar = Probe("Bar")).gameObject;
		mission.m_objBarScroll = Probe("BarScroll").gameObject;
		return mission;
	}

	static MissionScript Slot(int stage)
	{
		foreach (MissionScript slot in UnityEngine.Object.FindObjectsOfType(typeof(MissionScript)))
			if (slot.GetStage() == stage) return slot;
		return null;
	}

	// Set 1 with the AK-47, stages 1 (S) and 2 (B) cleared: the cleared ones show their number and
	// grade (S sparkles), stage 3 is the next to play, stage 4 on is locked; tapping stage 3 makes it
	// the stage played and the page kept. The hell wave panel shows its records.
	[Fact]
	public void MissionSelectLaysOutTheStagesByTheirGrades()
	{
		GameManager.instance.SetStageGrade("AK-47", 1, (int)GRADE.GRADE_S);
		GameManager.instance.SetStageGrade("AK-47", 2, (int)GRADE.GRADE_B);
		GameManager.instance.BossRushBestScore = 77;
		GameManager.instance.HellTotalKill = 1234;
		Mission();
		Engine.Step();

		Assert.Equal("1", Text(Slot(1), "Text_NumArea"));
		Assert.True(Slot(1).transform.Find("GradeParticle").GetComponent<ParticleEmitter>().enabled);
		Assert.False(Slot(2).transform.Find("GradeParticle").GetComponent<ParticleEmitter>().enabled);
		Assert.NotNull(Slot(2).transform.Find("UI_mission_grade"));
		Assert.Equal("3", Text(Slot(3), "Text_NumArea"));
		Assert.Null(Slot(3).transform.Find("Lock(Clone)"));
		Assert.False(Slot(4).transform.Find("Text_NumArea").gameObject.activeSelf);
		Assert.NotNull(Slot(30).transform.Find("Lock(Clone)"));
		Assert.Equal("1234", Text(GameObject.Find("UI_mission_hell").transform, "Text_NumHell"));
		Assert.Equal("77", Text(GameObject.Find("UI_mission_hell").transform, "Text_Rank"));

		Slot(3).Pressed();
		Assert.Equal(3, GameManager.instance.Stage);
		Assert.Equal(3, GameManager.instance.LastStage);
	}

	// The current group's objectives all done and its medal not yet given: the mission screen opens
	// the medal popup and pays the group's reward (its first objective's 300 GP); the popup's close
	// records the medal, moves the set on to its next group and gives the screen its input back.
	[Fact]
	public void MissionSelectGivesTheMedalOfADoneGroup()
	{
		GameManager.instance.Gp = 100;
		foreach (ObjectiveData objective in GameManager.instance.GetArrayObjective(0, -1))
		{
			ObjectiveData done = objective;
			done.Success = true;
		}
		MissionManagerScript mission = Mission();
		GameObject medal = PopUp("PopUpMedal", "FacebookMedal", "TwitterMedal", "Ok", "MedalPosition", "Text_MedalBenefit");
		medal.AddComponent<PopUpMedalScript>();
		mission.m_objPopUpMedal = medal;
		Engine.Step();

		// What Start does after the gun model: the objectives, then the first popup.
		mission.gameObject.SendMessage("SetObjective");
		mission.gameObject.SendMessage("SetPopUp");
		Assert.True(medal.GetComponent<PopUpMedalScript>().enabled);
		Assert.False(mission.enabled);
		Assert.Equal(100 + 300, GameManager.instance.Gp);

		medal.SendMessage("Quit");
		Assert.True(GameManager.instance.HasMedal(0, 0));
		Assert.Equal(1, GameManager.instance.GetCurrentGroupNum(0));
		Assert.False(medal.GetComponent<PopUpMedalScript>().enabled);
		Assert.True(mission.enabled);
		Assert.Equal(new[] { "SetScript False", "SetScript True", "SetMedal" }, m_Bar.Calls);
	}

	// ---------------------------------------------------------------- objectives and achievements

	// The in-game banner: messages queue and show one at a time, first in first out, each sliding
	// down, waiting 1.5 s and sliding back; an objective shows its icon, an achievement Game
	// Center's; with the queue empty the banner rests.
	[Fact]
	public void ObjectiveBannerShowsMessagesOneAfterAnother()
	{
		GameObject banner = Tree(new GameObject("Objective"), "txtObjective", "IconObjective", "IconGameCenter");
		banner.AddComponent<AudioSource>();
		UiObjectiveScript ui = banner.AddComponent<UiObjectiveScript>();
		ui.m_fMoveSpeed = 120f;
		ui.m_fUp = 60f;
		Assert.False(ui.enabled);

		ui.NotificationObjective("first");
		ui.NotificationAchievement("second");
		Engine.Step();
		Assert.True(GameSetting.instance.OBJECTIVE_CLEAR);
		Assert.Equal("first", ExText(banner.transform, "txtObjective"));
		Assert.True(Drawn(banner.transform, "IconObjective"));
		Assert.False(Drawn(banner.transform, "IconGameCenter"));

		Engine.Step(60);
		Assert.Equal(-60f, banner.transform.localPosition.y, 3);
		Assert.Equal("first", ExText(banner.transform, "txtObjective"));

		Engine.Step(120);
		Assert.Equal("second", ExText(banner.transform, "txtObjective"));
		Assert.True(Drawn(banner.transform, "IconGameCenter"));
		Assert.False(Drawn(banner.transform, "IconObjective"));

		Engine.Step(180);
		Assert.Equal(0f, banner.transform.localPosition.y, 3);
		Assert.False(ui.enabled);
	}

	// The editor's objective preset: it starts the game at a set and stage and marks whole groups
	// done before the objectives are read.
	[Fact]
	public void ObjectivePresetStartsAtItsStageWithItsGroupsDone()
	{
		GameObject preset = new GameObject("ResultObjective");
		preset.SetActive(false);
		ResultObjectiveScript script = preset.AddComponent<ResultObjectiveScript>();
		script.m_bStage = true;
		script.m_iSet = 2;
		script.m_iStage = 15;
		script.m_arrSet1 = new[] { true, true };
		script.m_arrSet2 = script.m_arrSet3 = script.m_arrSet4 = script.m_arrSet5 = new bool[0];
		preset.SetActive(true);

		Assert.Equal(2, GameManager.instance.Set);
		Assert.Equal(15, GameManager.instance.Stage);
		Assert.True(GameManager.instance.IsClearObjectiveGroup(0, 1));
		Assert.False(GameManager.instance.IsClearObjectiveGroup(0, 2));
		Assert.Equal(2, GameManager.instance.GetCurrentGroupNum(0));
	}

	// The achievements list: every tier of the seven kinds, the ones won lit, with the count won; a drag
	// scrolls it.
	[Fact]
	public void AchievementListShowsEveryTierAndHowManyAreWon()
	{
		GameManager.instance.ReportTotalKill(100);
		GameManager.instance.ReportHellWaveKill(30);
		GameObject popUp = PopUp("PopUpAchievement", null, null, "AllElement", "Text_NumAchievements");
		PopUpAchievementScript list = popUp.AddComponent<PopUpAchievementScript>();
		list.prfTxtObjective = new GameObject("TxtObjective");
		list.prfTxtObjective.AddComponent<ExText>().strAddress = string.Empty;
		list.prfIconGameCenter = new GameObject("IconGameCenter");
		list.prfIconGameCenter.AddComponent<Sprite>();
		HellGateProbe select = Probe("SelectManager");
		popUp.SendMessage("SetControl", select.gameObject);
		Engine.Step();

		Assert.Equal("2 / 50", ExText(popUp.transform, "Text_NumAchievements"));
		Transform rows = popUp.transform.Find("AllElement");
		Assert.Equal(100, rows.childCount);
		Assert.Equal("100 " + Language.Get("achieve_totalkill"), rows.GetChild(0).GetComponent<ExText>()._text);
		Color won = new Color(33f / 255f, 239f / 255f, 237f / 255f, 1);
		Assert.Equal(won, rows.GetChild(1).GetComponent<Sprite>().color);
		Assert.NotEqual(won, rows.GetChild(3).GetComponent<Sprite>().color);
		int hellWave = 2 * (7 + 6 + 10);
		Assert.Equal("30 " + Language.Get("achieve_hellkill"), rows.GetChild(hellWave).GetComponent<ExText>()._text);
		Assert.Equal(won, rows.GetChild(hellWave + 1).GetComponent<Sprite>().color);

		Input.QueueTouch(new Vector2(400f, 100f), TouchPhase.Began);		// a drag up scrolls the list
		Input.QueueTouch(new Vector2(400f, 140f), TouchPhase.Moved);
		Engine.Step(2);
		Assert.True(rows.localPosition.y > 0f, "scrolled to " + rows.localPosition.y);

		PressEscape();
		Assert.Equal(new[] { "SetPopUp" }, select.Calls);
		Assert.True(list == null);
	}
}
