using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// GameSetting's markers and texts, Language, LocalizeManager and iPhoneToMouse, through the screens
// that use them.
public class GameSettingTests : EngineTest
{
	// These keep their state in statics for the whole run; each test starts as a new launch and
	// leaves none of its language or mouse state to the next.
	public GameSettingTests()
	{
		ResetStatics();
	}

	public override void Dispose()
	{
		base.Dispose();
		ResetStatics();
	}

	static void ResetStatics()
	{
		ResetSingleton(typeof(Language), "s_eLanguage");
		ResetSingleton(typeof(Language), "s_dicText");
		ResetSingleton(typeof(LocalizeManager), "s_Instance");
		typeof(iPhoneToMouse).GetField("s_iFrame", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
	}

	[Fact]
	public void HellGateOver_PrintsScoresWithThousandsCommasInAnyCulture()
	{
		InCulture("de-DE", () =>
		{
			GameManager.instance.HellGateBestScore = 1234567;
			GameManager.instance.CurrentHellGateScore = 0;
			GameObject popup = new GameObject("HellGateOver");
			TextMesh best = Child(popup, "Text_HellGateHighScore", typeof(TextMesh)).GetComponent<TextMesh>();
			TextMesh over = Child(popup, "Text_HellGateOver", typeof(TextMesh)).GetComponent<TextMesh>();
			Child(popup, "Text_HellGateNew");
			popup.AddComponent<HellGateOverScript>();
			Engine.Step();

			Assert.Equal("1,234,567", best.text);
			Assert.Equal("0", over.text);
		});
	}

	[Theory]
	[InlineData(2, "nd")]
	[InlineData(3, "rd")]
	[InlineData(4, "th")]
	[InlineData(11, "th")]
	[InlineData(21, "st")]
	public void RankString_FollowsEnglishOrdinals(int iRank, string strSuffix)
	{
		Assert.Equal(strSuffix, GameSetting.instance.GetRankString(iRank));
	}

	[Fact]
	public void SelectMenu_HidesOnlyTheHintOfAPanelAlreadyOpened()
	{
		// Opening the stat panel marks it seen, as the menu bar does on the tap.
		GameSetting.instance.SetIndicate("INDICATE_STAT", true);
		ResetSingleton(typeof(GameSetting), "s_Instance");

		GameObject bar = new GameObject("ControlBar");
		Renderer[] hints = new Renderer[3];
		for (int i = 0; i < 3; i++) hints[i] = Child(bar, "Touch" + (i + 1), typeof(MeshRenderer)).renderer;
		bar.AddComponent<SelectMenuScript>();
		// The select screen asks the bar to refresh its hints on returning to the menu.
		bar.SendMessage("SetIndicate");

		Assert.False(hints[0].enabled);
		Assert.True(hints[1].enabled);
		Assert.True(hints[2].enabled);
	}

	[Fact]
	public void OptionLanguageButton_RingsThroughTheTenLanguagesWithTheirTextsAndFonts()
	{
		GameObject label = new GameObject("Text_Set", typeof(ExText));
		label.tag = "Local";
		ExText text = label.GetComponent<ExText>();
		text.strAddress = "common_set";
		Engine.Step();
		Assert.Equal(LanguageCode.EN, Language.CurrentLanguage());
		Assert.Equal("SET", text._text);

		GameObject option = new GameObject("OptionPopUp", typeof(OptionScript));
		LanguageCode[] ring = { LanguageCode.JA, LanguageCode.ZH, LanguageCode.CH, LanguageCode.DE, LanguageCode.FR,
			LanguageCode.ES, LanguageCode.PT, LanguageCode.RU, LanguageCode.KO, LanguageCode.EN };
		foreach (LanguageCode code in ring)
		{
			option.SendMessage("ChangeLanguage");
			Assert.Equal(code, Language.CurrentLanguage());
			Assert.NotEqual(string.Empty, text._text);
			// Every letter is drawn: the font of the new language was loaded before the text.
			Assert.Equal(4 * text._text.Length, label.GetComponent<MeshFilter>().mesh.vertices.Length);
		}
	}

	[Theory]
	[InlineData("JA", LanguageCode.JA)]
	[InlineData("N", LanguageCode.EN)]
	public void Language_StartsInTheSavedChoiceElseTheDeviceLanguage(string strSaved, LanguageCode eExpected)
	{
		PlayerPrefs.SetString("Language", strSaved);

		Assert.Equal(eExpected, Language.CurrentLanguage());
		Assert.NotEqual(string.Empty, Language.Get("common_set"));
		Assert.Equal(string.Empty, Language.Get("no_such_key"));
	}

	[Fact]
	public void Language_SwitchIsKeptForTheNextLaunch()
	{
		Language.SwitchLanguage(LanguageCode.KO);
		ResetStatics();

		Assert.Equal(LanguageCode.KO, Language.CurrentLanguage());
		Assert.Equal("세트", Language.Get("common_set"));
	}

	// The first visit: the select screen hands itself to SelectStartScript, which slides the pages in
	// from the right after a short wait and hands the screen back (StartMenu), now as a later visit.
	[Fact]
	public void SelectScreen_FirstVisitSlidesThePagesInAndHandsTheScreenBack()
	{
		Host.BuildScene("Select");
		SelectManagerScript select = Camera.main.GetComponent<SelectManagerScript>();
		SelectStartScript start = Camera.main.GetComponent<SelectStartScript>();
		start.m_objPageOne = new GameObject("PageOne");
		select.m_objControlBar = Child(null, "ControlBar", typeof(UiBarUpDownScript));
		BarScrollScript scroll = Child(null, "ControlBarScroll").AddComponent<BarScrollScript>();
		scroll.m_arrTextScroll = scroll.m_arrOnBarScroll = new GameObject[0];
		select.m_objControlBarScroll = scroll.gameObject;
		select.m_arrSound = new[] { Child(null, "SoundOff", typeof(MeshRenderer)), Child(null, "SoundOn", typeof(MeshRenderer)) };
		select.m_objControlWeaponPopUp = new GameObject("WeaponPopUp");
		Child(Camera.main.gameObject, "Arrow_Left", typeof(Animation));
		Child(Camera.main.gameObject, "Arrow_Right", typeof(Animation));
		foreach (string seen in new[] { "INDICATE_SUPPLY", "INDICATE_HOTTIME", "INDICATE_DAILYQUEST" })
			GameSetting.instance.SetIndicate(seen, true);	// no event popup (a prefab) opens after the intro
		Engine.Step();

		Assert.False(select.enabled);
		Assert.True(start.enabled);
		Assert.True(Camera.main.transform.position.x > 240f);

		Engine.Step(90);
		Assert.True(select.enabled);
		Assert.False(start.enabled);
		Assert.Equal(240f, Camera.main.transform.position.x, 3);
		Assert.True(GameManager.instance.StartSelect);
	}

	[Fact]
	public void SelectScreen_PagesFollowAMouseDragAndSpringBack()
	{
		GameManager.instance.StartSelect = true;		// a later visit: the intro has played
		Host.BuildScene("Select");
		// The select screen's camera shows one 480-unit page on the 960-pixel screen.
		Camera.main.orthographic = true;
		Camera.main.orthographicSize = 160f;
		Transform pages = Camera.main.transform;
		Engine.Step();

		Input.QueueMouse(new Vector3(600f, 300f), true);
		Input.QueueMouse(new Vector3(500f, 300f), true);
		Engine.Step(2);
		Assert.Equal(240f + 50f, pages.position.x, 3);

		Input.QueueMouse(new Vector3(500f, 300f), false);
		Engine.Step(60);
		Assert.Equal(240f, pages.position.x, 3);
	}

	// The select bar's store button: SelectMenuScript's tap (a ray from Camera.main) sends the main
	// camera StarNextLevel, where the select screen's manager fades out (GameSetting.NextLevel) to the
	// store scene.
	[Fact]
	public void SelectBar_StoreTapReachesTheStoreThroughTheMainCamera()
	{
		Engine.SceneLoader = Host.BuildScene;
		GameManager.instance.Gp = 1200;					// under one store badge (a prefab not built here)
		Host.BuildScene("Select");
		Vector2 store = new Vector2(800f, 40f);
		GameObject bar = Child(Camera.main.gameObject, "ControlBar", typeof(AudioSource));	// moves with the view
		bar.SetActive(false);
		Button(bar, "UI_bar_store", store);
		TextTree(bar, string.Empty, false, new[] { "Text_NumMp", "Text_Lv", "Text_Lv2", "Text_NumKill", "Text_Set", "UI_icon",
			"UI_bar_exp", "UI_bar_store/BadgePosition" });
		SelectMenuScript menu = bar.AddComponent<SelectMenuScript>();
		menu.m_objMedal = new GameObject("Medal");
		menu.m_objBossRushCount = TextTree(new GameObject("BossRushCount"), string.Empty, false, new[] { "Text_NumClear" });
		bar.SetActive(true);
		Engine.Step();

		Tap(store);
		Engine.Step(3);

		Assert.Equal("Store", Application.loadedLevelName);
		Assert.NotNull(Camera.main.GetComponent<StoreCameraScript>());
	}

	[Fact]
	public void MouseStandsInForFingerZero()
	{
		Input.QueueMouse(new Vector3(10f, 20f), true);
		Input.QueueMouse(new Vector3(10f, 20f), true);
		Input.QueueMouse(new Vector3(15f, 28f), true);
		Input.QueueMouse(new Vector3(15f, 28f), false);

		TouchPhase[] phases = { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Moved, TouchPhase.Ended };
		foreach (TouchPhase phase in phases)
		{
			Engine.Step();
			Assert.Equal(1, iPhoneToMouse.touchCount);
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			Assert.Equal(phase, touch.phase);
			if (phase == TouchPhase.Moved)
			{
				Assert.Equal(new Vector2(15f, 28f), touch.position);
				Assert.Equal(new Vector2(5f, 8f), touch.deltaPosition);
			}
		}
		Engine.Step();
		Assert.Equal(0, iPhoneToMouse.touchCount);
	}

	[Fact]
	public void RealTouchesComeBeforeTheMouse()
	{
		Input.QueueMouse(new Vector3(10f, 20f), true);
		Input.QueueTouch(new Vector2(300f, 200f), TouchPhase.Began, 3);
		Engine.Step();

		iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
		Assert.Equal(3, touch.fingerId);
		Assert.Equal(new Vector2(300f, 200f), touch.position);
	}
}
