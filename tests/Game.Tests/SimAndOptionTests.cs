using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The gun trial (SimControlScript and the Sim gun scripts), the options popup, the pause menu, the
// revival popup and the end-of-run screens, each driven as the game's own code reaches it: the
// messages the owning screen sends, the frame loop, and the mouse where the script reads it.
// A press off the buttons fires; a button is a BoxCollider the ray of a click hits. Prefabs are not
// written: a prefab the code loads is stood in by an object under an inactive holder.
public class SimAndOptionTests : EngineTest
{
	readonly GameObject m_Prefabs;
	readonly Action<string> m_SceneLoader = Engine.SceneLoader;

	public SimAndOptionTests()
	{
		Engine.SceneLoader = null;					// a scene change is only recorded
		m_Prefabs = PrefabHolder();
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
		camera.tag = "MainCamera";
	}

	public override void Dispose()
	{
		Engine.SceneLoader = m_SceneLoader;
		Time.timeScale = 1f;
		ZombieManagerScript.GameMode = GAMEMODE.GAME_MISSION;
		ZombieManagerScript.ResultGameData = default(GameData);
		base.Dispose();
		Assert.Empty(m_logged);
	}

	GameObject Prefab(string name, params Type[] components) { return Child(m_Prefabs, name, components); }

	static void SetField(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(field);
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	// ---- The gun trial in the select screen ----

	SimGunScript m_Gun;
	SimControlScript m_Sim;
	MessageProbe m_WeaponPopUp;

	// The select screen's trial area as SelectGunInformationScript.StartSim opens it: SetGun with the
	// page's gun, then SetScript(true). The gun has 10 rounds; the AK-47 fires every 0.148 s at level 1.
	void Trial<T>(FireRateMode savedMode, Action<T> inspector = null) where T : SimGunScript
	{
		GameManager.instance.m_eSimFireMode = savedMode;
		GameObject page = Gun(inspector);

		GameObject control = new GameObject("ControlSim");
		control.SetActive(false);
		control.AddComponent<AudioSource>();
		m_Sim = control.AddComponent<SimControlScript>();
		m_Sim.m_objFire = Child(null, "Fire", typeof(MeshRenderer), typeof(Animation));
		m_WeaponPopUp = Child(null, "WeaponPopUp").AddComponent<MessageProbe>();
		m_Sim.m_objControlWeaponPopUp = m_WeaponPopUp.gameObject;
		m_Sim.m_arrDecreaseShell = new AudioClip[] { new AudioClip { length = 5f } };
		control.SetActive(true);
		Engine.Step();

		control.SendMessage("SetGun", page);
		control.SendMessage("SetScript", true);
		FireShell();
	}

	// The fire-mode icons, the reload button and a gun page: the gun ("Gun") under the page.
	GameObject Gun<T>(Action<T> inspector) where T : SimGunScript
	{
		foreach (string name in new[] { "UI_sim_shot1", "UI_sim_shot3", "UI_sim_shotc" }) Child(null, name, typeof(MeshRenderer));
		Button(null, "UI_sim_reload", ReloadPoint, typeof(MeshRenderer));

		GameObject page = Child(null, "AK-47");
		GameObject body = Child(page, "Gun", typeof(AudioSource), typeof(Animation));
		Child(body, "Gunfire", typeof(MeshRenderer));
		Child(body, "shadow", typeof(MeshRenderer));
		m_Gun = body.AddComponent<T>();
		m_Gun.m_objTrigger = Child(body, "Trigger");
		m_Gun.m_fTriggerMove = 10f;
		m_Gun.m_fTimeTrigger = 0.2f;
		m_Gun.objShell = Prefab("Shell", typeof(MeshRenderer));
		m_Gun.objShell.tag = "Shell";
		m_Gun.m_effSmoke = Prefab("Smoke", typeof(MeshRenderer));
		m_Gun.m_iMaxShell = 10;
		m_Gun.m_fShellWidth = 12f;
		m_Gun.vecBound = new Vector3(8f, 6f, 0f);
		m_Gun.fRotate = 4f;
		m_Gun.fSpeed = 10f;
		m_Gun.TIME_FIRE = 0.1f;
		m_Gun.strReLoadAni = "Reload";
		if (inspector != null) inspector((T)m_Gun);
		return page;
	}

	// The case the gun ejects at each shot.
	void FireShell()
	{
		GameObject fireShell = Prefab("FireShell", typeof(MeshRenderer), typeof(SimFireShellScript));
		fireShell.tag = "FireShell";
		SetField(m_Gun, "m_objFireShell", fireShell);		// Resources "Sim_FireShell/AK-47FireShell"
	}

	static readonly Vector2 ReloadPoint = new Vector2(100f, 100f);

	static void Press() { Input.QueueMouse(new Vector3(300f, 200f, 0f), true); }
	static void Release() { Input.QueueMouse(new Vector3(300f, 200f, 0f), false); }

	// A press off the buttons fires one round: a shell icon goes, the muzzle flash and the fire show,
	// the gun kicks; the ejected case falls out of sight and the trial plays a case-drop sound.
	[Fact]
	public void Trial_PressFiresARound_AndTheEjectedCaseDropsWithASound()
	{
		Trial<SimGunScript>(FireRateMode.ONE_SHOT);
		Assert.Equal(10, Count("Shell"));
		Vector3 rest = m_Gun.transform.position;

		Press();
		Engine.Step();

		Assert.Equal(9, Count("Shell"));
		Assert.True(m_Gun.transform.Find("Gunfire").renderer.enabled);
		Assert.True(m_Sim.m_objFire.animation.IsPlaying("Fire_02"));
		Assert.NotEqual(rest, m_Gun.transform.position);
		Assert.Equal(1, Count("FireShell"));

		Engine.Step(120);

		Assert.Equal(0, Count("FireShell"));
		Assert.Same(m_Sim.m_arrDecreaseShell[0], m_Sim.audio.clip);
		Assert.True(m_Sim.audio.isPlaying);
		Assert.Equal(rest, m_Gun.transform.position);
		Assert.False(m_Gun.transform.Find("Gunfire").renderer.enabled);
	}

	// The back key ends the trial: the rounds left are cleared, the gun's shadow shows again, the trial
	// stops taking input and the gun window takes the gun back (CloseSim).
	[Fact]
	public void Trial_BackKeyHandsTheGunBackToTheGunWindow()
	{
		Trial<SimGunScript>(FireRateMode.ONE_SHOT);
		Assert.False(m_Gun.transform.Find("shadow").renderer.enabled);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.Equal(0, Count("Shell"));
		Assert.True(m_Gun.transform.Find("shadow").renderer.enabled);
		Assert.False(m_Sim.enabled);
		Assert.Equal(new[] { "CloseSim" }, m_WeaponPopUp.Got);
	}

	// The fire mode saved from the last trial is shown and used: holding the trigger fires one round in
	// one-shot, a burst of three in three-shot, and the whole magazine in auto.
	[Theory]
	[InlineData(FireRateMode.ONE_SHOT, "UI_sim_shot1", 1)]
	[InlineData(FireRateMode.THREE_SHOT, "UI_sim_shot3", 3)]
	[InlineData(FireRateMode.AUTO_SHOT, "UI_sim_shotc", 10)]
	public void Trial_HoldingTheTriggerFiresAsTheSavedModeAllows(FireRateMode mode, string icon, int rounds)
	{
		Trial<SimGunScript>(mode);
		Assert.True(GameObject.Find(icon).renderer.enabled);

		Press();
		Engine.Step(150);
		Release();
		Engine.Step();

		Assert.Equal(10 - rounds, Count("Shell"));
		Assert.Equal(mode, GameManager.instance.m_eSimFireMode);
	}

	// The magazine runs dry: half a second after the last round the reload button shows, and a press
	// only clicks the trigger. A click on the button plays the gun's reload and hides the button; when the
	// reload animation ends (CompleteReload) the rounds are back and a press fires again.
	[Fact]
	public void Trial_EmptyMagazineShowsReload_AndReloadRefills()
	{
		Trial<SimGunScript>(FireRateMode.AUTO_SHOT);
		GameObject reload = GameObject.Find("UI_sim_reload");
		Assert.False(reload.renderer.enabled);
		Press();
		Engine.Step(150);
		Release();
		Engine.Step();
		Assert.Equal(0, Count("Shell"));
		Assert.True(reload.renderer.enabled);
		Assert.True(reload.collider.enabled);
		Assert.Equal(0, reload.layer);

		Press();
		Engine.Step();
		Assert.False(m_Gun.transform.Find("Gunfire").renderer.enabled);
		Release();
		Engine.Step();

		Click(ReloadPoint);
		Engine.Step(2);
		Assert.False(reload.renderer.enabled);
		Assert.Equal(2, reload.layer);
		Assert.True(m_Gun.animation.IsPlaying("Reload"));
		m_Gun.SendMessage("CompleteReload");			// the reload animation's end
		Engine.Step();
		Assert.Equal(10, Count("Shell"));

		Press();
		Engine.Step();
		Assert.Equal(9, Count("Shell"));
	}

	// With the shake option on (its default) a swing of the phone left then right fires a round; with
	// it off the swing does nothing.
	[Theory]
	[InlineData(true, 9)]
	[InlineData(false, 10)]
	public void Trial_ShakeFiresOnlyWithTheShakeOption(bool shake, int left)
	{
		OptionData option = GameManager.instance.optionData;
		option.SimShake = shake;
		Trial<SimGunScript>(FireRateMode.AUTO_SHOT);

		Input.acceleration = new Vector3(-1.5f, 0f, 0f);
		Engine.Step();
		Input.acceleration = new Vector3(1.5f, 0f, 0f);
		Engine.Step(2);

		Assert.Equal(left, Count("Shell"));
	}

	// A shotgun shell is spent at each shot, and the next shot waits for the bolt: it is pulled back,
	// ejects the case and returns before the gun fires again.
	[Fact]
	public void Trial_ShotgunFiresAgainOnlyAfterItsBoltHasCycled()
	{
		GameObject bolt = null;
		Trial<SimShotGunScript>(FireRateMode.ONE_SHOT, gun =>
		{
			bolt = gun.m_objBolt = Child(gun.gameObject, "Bolt");
			gun.m_vecMoveBolt = new Vector3(-20f, 0f, 0f);
			gun.m_fSpeedBolt = 10f;
			gun.m_fSpeedBolt2 = 10f;
			gun.BlotReloadTime = 0.1f;
			gun.BlotReloadTime2 = 0.3f;
		});

		Press();
		Engine.Step();
		Release();
		Engine.Step(6);
		Press();
		Engine.Step();
		Assert.Equal(9, Count("Shell"));
		Assert.Equal(0, Count("FireShell"));
		Release();
		Engine.Step(20);
		Assert.True(bolt.transform.localPosition.x < -1f);
		Assert.Equal(1, Count("FireShell"));

		Engine.Step(30);
		Assert.Equal(0f, bolt.transform.localPosition.x, 0);
		Press();
		Engine.Step();
		Assert.Equal(8, Count("Shell"));
	}

	// The pistol's slide goes back with each shot and returns, and the smoke shows at once.
	[Fact]
	public void Trial_PistolSlideGoesBackAndReturns()
	{
		GameObject slide = null;
		Trial<SimGunPistolScript>(FireRateMode.ONE_SHOT, gun =>
		{
			slide = gun.m_objBolt = Child(gun.gameObject, "Slide");
			gun.m_vecMoveBolt = new Vector3(-15f, 0f, 0f);
			gun.m_fSpeedBolt = 10f;
		});
		m_Gun.m_effSmoke.tag = "Smoke";

		Press();
		Engine.Step();
		Assert.Equal(-15f, slide.transform.localPosition.x, 3);
		Assert.Equal(1, Count("Smoke"));
		Assert.Equal(9, Count("Shell"));

		Release();
		Engine.Step(120);
		Assert.Equal(0f, slide.transform.localPosition.x, 2);
	}

	// The machine gun ejects a belt link with each case.
	[Fact]
	public void Trial_MachineGunEjectsALinkWithEachCase()
	{
		Trial<SimGunMachineScript>(FireRateMode.ONE_SHOT);
		GameObject link = Prefab("FireShellBelt", typeof(MeshRenderer));
		link.tag = "Link";
		SetField(m_Gun, "m_objFireShellBelt", link);		// Resources "Sim_FireShell/AK-47FireShellBelt"

		Press();
		Engine.Step();

		Assert.Equal(1, Count("FireShell"));
		Assert.Equal(1, Count("Link"));
	}

	// ---- The options popup ----

	// The options popup as its prefab holds it: the three tab rows (content, selected tab art, tab
	// button), each with a drawn child; the sliders; the on/off buttons (two labels, two markers).
	static OptionScript Options()
	{
		GameObject popup = Child(null, "OptionPopUp");
		foreach (string name in new[] { "General", "UI_popup_tab11", "UI_popup_tab12", "Sim", "UI_popup_tab21", "UI_popup_tab22", "Ingame", "UI_popup_tab31", "UI_popup_tab32" })
			Child(Child(popup, name), "Art", typeof(MeshRenderer), typeof(BoxCollider));
		GameObject sim = popup.transform.Find("Sim").gameObject;
		Child(sim, "UI_popup_scrollbar_Horizontal", typeof(MeshRenderer), typeof(BoxCollider));
		Child(sim, "UI_popup_scrollbar_Rotation", typeof(MeshRenderer), typeof(BoxCollider));
		Child(popup.transform.Find("Ingame").gameObject, "UI_popup_scrollbar_Control", typeof(MeshRenderer), typeof(BoxCollider));
		OptionScript option = popup.AddComponent<OptionScript>();
		option.m_arrSound = Buttons(popup, "Sound");
		option.m_arrSimVibration = Buttons(popup, "Vibration");
		option.m_arrSimShake = Buttons(popup, "Shoot");
		option.m_arrGameVibration = Buttons(popup, "GameVibration");
		option.m_arrGameHandle = Buttons(popup, "Handler");
		return option;
	}

	static GameObject[] Buttons(GameObject popup, string name)
	{
		GameObject[] buttons = new GameObject[4];
		for (int i = 0; i < 4; i++)
			buttons[i] = Child(popup, "UI_popup_" + name + i, i < 2 ? typeof(ExText) : typeof(MeshRenderer));
		return buttons;
	}

	static bool Shown(OptionScript option, string row) { return option.transform.Find(row + "/Art").renderer.enabled; }

	// The trial's option button: the popup opens on the sim tab with the sliders where the stored
	// values put them. The player drags rotation to the end and leaves with the back key: the popup
	// parks, the trial takes input again and the gun kicks by the new settings.
	[Fact]
	public void Options_FromTheTrial_ChangeTheGunsKickWhenTheTrialResumes()
	{
		OptionData stored = GameManager.instance.optionData;
		stored.SimHorizon = 5f;
		Trial<SimGunScript>(FireRateMode.ONE_SHOT);
		OptionScript option = Options();
		m_Sim.m_objControlOption = option.gameObject;
		Engine.Step();
		Assert.False(option.enabled);
		Vector3 rest = m_Gun.transform.position;

		m_Sim.SendMessage("StartOption");				// the trial's option button
		Assert.False(m_Sim.enabled);
		Assert.True(option.enabled);
		Assert.Equal(new Vector3(0f, 0f, 80f), option.transform.localPosition);
		Assert.True(Shown(option, "Sim"));
		Assert.False(Shown(option, "General"));
		Assert.Equal(227f, option.transform.Find("Sim/UI_popup_scrollbar_Horizontal").localPosition.x, 3);
		Assert.Equal(163f, option.transform.Find("Sim/UI_popup_scrollbar_Rotation").localPosition.x, 3);
		Assert.True(option.m_arrSimVibration[2].renderer.enabled);	// vibration: off
		Assert.True(option.m_arrSimShake[3].renderer.enabled);		// shake: on

		OptionData dragged = GameManager.instance.optionData;
		dragged.SimRotation = 10f;						// the rotation slider at its right end
		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(option.enabled);
		Assert.Equal(500f, option.transform.localPosition.y);
		Assert.True(m_Sim.enabled);

		Press();
		Engine.Step();
		// Kick: x = 8/2*5/10/2 + 8/2*10/10/2 = 3, y = 6/2*10/10 = 3; roll = 4/2*10/10 = 2 degrees.
		Assert.Equal(rest + new Vector3(3f, 3f, 0f), m_Gun.transform.position);
		Assert.Equal(2f, m_Gun.transform.rotation.eulerAngles.z, 3);
	}

	// Each tab shows its own row and sets the buttons of its settings: sound (off here) on the general
	// tab, shake (on by default) on the sim tab, vibration (on by default) on the in-game tab, whose
	// sensitivity slider sits at the default 4.5 of 9.
	[Theory]
	[InlineData(GameManager.EOption.Option_General, "General", "Sound", 3)]
	[InlineData(GameManager.EOption.Option_Simulation, "Sim", "Shoot", 2)]
	[InlineData(GameManager.EOption.Option_Game, "Ingame", "GameVibration", 2)]
	public void Options_OpenOnTheTabTheCallerChose(GameManager.EOption tab, string row, string button, int hiddenMarker)
	{
		OptionScript option = Options();
		Engine.Step();
		GameManager.instance.SoundOnOFF = false;
		GameManager.instance.m_bSelectOption = tab;

		option.SendMessage("CreateView", Child(null, "Caller"));

		foreach (string other in new[] { "General", "Sim", "Ingame" })
			Assert.Equal(other == row, Shown(option, other));
		Assert.False(option.transform.Find("UI_popup_" + button + hiddenMarker).renderer.enabled);
		Assert.True(option.transform.Find("UI_popup_" + button + (5 - hiddenMarker)).renderer.enabled);
		Assert.Equal(227f, option.transform.Find("Ingame/UI_popup_scrollbar_Control").localPosition.x, 3);
	}

	// ---- The pause menu ----

	static ExText Label(GameObject parent, string name) { return Child(parent, name, typeof(ExText)).GetComponent<ExText>(); }

	// FpsManagerScript's pause in the hell modes: SetCount with the run's count, then OnStart. The game
	// stops and the menu shows the mode, this run and the best; the medal board lights the medals won.
	// The back key resumes: time runs again, the menu leaves and the game is told to Play.
	[Theory]
	[InlineData(GAMEMODE.GAME_HELLWAVE, "HELL WAVE 3", "37 KILLED", "120 KILLED")]
	[InlineData(GAMEMODE.GAME_HELLGATE, "HELL GATE", "37 SCORE", "500 SCORE")]
	public void Pause_StopsTheGameShowingTheRun_AndBackResumes(GAMEMODE mode, string title, string run, string best)
	{
		ZombieManagerScript.GameMode = mode;
		GameManager.instance.CurrentHellWave = 3;
		GameManager.instance.HellWaveMaxKill = 120;
		GameManager.instance.HellGateBestScore = 500;
		PlayerPrefs.SetInt("Medal01", 1);				// the medal of set 1, group 2 is won
		GameObject menu = Child(null, "Pause");
		Child(Child(menu, "Contents"), "Art", typeof(MeshRenderer));
		GameObject hell = Child(menu, "HellMode");
		ExText textRun = Label(hell, "TextKilled");
		ExText textBest = Label(hell, "TextWorldKilled");
		ExText textTitle = Label(menu, "Text_NumStage");
		Child(menu, "Text_Complete", typeof(MeshRenderer));
		PauseScript pause = menu.AddComponent<PauseScript>();
		MessageProbe game = Child(null, "FpsManager").AddComponent<MessageProbe>();
		pause.m_objManager = game.gameObject;
		MessageProbe uiCamera = Child(null, "UiCamera", typeof(Camera)).AddComponent<MessageProbe>();
		pause.m_cUiManager = uiCamera.camera;
		pause.m_objMedalGroup = Child(null, "Medals");
		GameObject medal11 = Child(pause.m_objMedalGroup, "Medal1_1", typeof(MeshRenderer));
		GameObject medal12 = Child(pause.m_objMedalGroup, "Medal1_2", typeof(MeshRenderer));
		pause.m_arrSound = new[] { Child(menu, "SoundOff", typeof(MeshRenderer)), Child(menu, "SoundOn", typeof(MeshRenderer)) };
		Engine.Step();
		Assert.False(pause.enabled);

		menu.SendMessage("SetCount", 37);
		menu.SendMessage("OnStart");

		Assert.Equal(0f, Time.timeScale);
		Assert.True(pause.enabled);
		Assert.Equal(new Vector3(0f, 0f, 87f), menu.transform.localPosition);
		Assert.Equal(title, textTitle._text);
		Assert.Equal(run, textRun._text);
		Assert.Equal(best, textBest._text);
		Assert.False(menu.transform.Find("Contents/Art").renderer.enabled);
		Assert.False(medal11.renderer.enabled);
		Assert.True(medal12.renderer.enabled);
		Assert.True(pause.m_arrSound[1].renderer.enabled);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(900f, menu.transform.localPosition.y);
		Assert.False(pause.enabled);
		Assert.Equal(new[] { "Play" }, game.Got);
		Assert.Contains("SetLanguage", uiCamera.Got);
	}

	// ---- The revival popup ----

	RevivalScript m_Revival;
	MessageProbe m_Game;

	// FpsManagerScript.MissionFail opens Game/Revival under the UI camera and sends SetControl,
	// SetdShieldZombieShow and SetGunBullet.
	void Revival(bool shieldZombieShown)
	{
		Child(null, "EventListener").AddComponent<EventListenerScript>();
		GameObject uiCamera = Child(null, "UiCamera", typeof(Camera));
		GameObject popup = Child(uiCamera, "Revival", typeof(AudioSource));
		foreach (string item in new[] { "Item_1", "Item_2" })
		{
			GameObject slot = Child(popup, item);
			Label(slot, "Text_ItemName");
			Child(slot, "Text_ItemPrice", typeof(TextMesh));
			Child(slot, "Img_Item", typeof(MeshRenderer));
		}
		GameObject revival = Child(popup, "Item_Revival");
		Child(revival, "Btn_Buy3", typeof(MeshRenderer), typeof(BoxCollider));
		Child(revival, "Text_ItemPrice", typeof(TextMesh), typeof(MeshRenderer));
		Child(revival, "Btn_Use", typeof(MeshRenderer), typeof(BoxCollider));
		Child(revival, "Text_Amount", typeof(TextMesh), typeof(MeshRenderer));
		m_Revival = popup.AddComponent<RevivalScript>();
		m_Game = Child(null, "FpsManager").AddComponent<MessageProbe>();
		Engine.Step();

		popup.SendMessage("SetControl", m_Game.gameObject);
		popup.SendMessage("SetdShieldZombieShow", shieldZombieShown);
		popup.SendMessage("SetGunBullet");
	}

	string Offer(int slot) { return m_Revival.transform.Find("Item_" + slot + "/Text_ItemName").GetComponent<ExText>()._text; }

	// The player has no revival: the popup offers to buy one. Buying revivals in the store (the receipt
	// check passed) turns the offer into a use button with the count. The back key gives up: the game
	// is told EndRevival and the popup goes, no longer listening to purchases.
	[Fact]
	public void Revival_BuyingRevivalsOffersToUseThem_AndBackGivesUp()
	{
		Revival(false);
		Transform revival = m_Revival.transform.Find("Item_Revival");
		Assert.False(revival.Find("Btn_Use").renderer.enabled);
		Assert.True(revival.Find("Btn_Buy3").renderer.enabled);

		GameObject.Find("EventListener").SendMessage("PurchaseSucceededEvent", "gz.revival3");

		Assert.Equal(3, GameManager.instance.Revival);
		Assert.True(revival.Find("Btn_Use").renderer.enabled);
		Assert.False(revival.Find("Btn_Buy3").renderer.enabled);
		Assert.Equal("x3", revival.Find("Text_Amount").GetComponent<TextMesh>().text);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(new[] { "EndRevival" }, m_Game.Got);
		Assert.True(m_Revival == null);
		GameObject.Find("EventListener").SendMessage("PurchaseSucceededEvent", "gz.revival3");
		Assert.Equal(6, GameManager.instance.Revival);
	}

	// The two offers come from a priority list: grenades when the player has none, the items not yet
	// bought (iron bullets only after a shield zombie showed), and bullet time last; with nothing left
	// to sell, grenades and bullet time. Buying an offered item moves the next one up.
	[Theory]
	[InlineData(10, false, "", "Infinity Cartridge", "Reload Free")]
	[InlineData(0, false, "", "Grenade", "Infinity Cartridge")]
	[InlineData(10, true, "1_1 2_1", "Iron Bullet", "Gun Damage Up Lv1")]
	[InlineData(10, false, "1_1 2_1 13_1 13_2 5_1 5_2", "Grenade", "Bullet Time")]
	public void Revival_OffersTheFirstTwoItemsInPriority(int grenades, bool shield, string bought, string first, string second)
	{
		GameManager.instance.Grenade = grenades;
		foreach (string id in bought.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] typeId = id.Split('_');
			SItem item = GameManager.instance.GetItem(int.Parse(typeId[0]), int.Parse(typeId[1]));
			item.Purchased = true;
		}

		Revival(shield);

		Assert.Equal(first, Offer(1).Trim());
		Assert.Equal(second, Offer(2).Trim());
	}

	// The Sim scene's option button: the manager stops and opens the popup; the back key there returns
	// control (OnStart), and the manager takes input again with the gun re-reading the options. Start
	// loads the gun prefab (Sim_Guns/AK-47), so the gun it finds stands in here and Start does not run.
	[Fact]
	public void Options_FromTheSimScene_HandControlBackToItsManager()
	{
		SimManagerScript manager = Child(null, "SimManager").AddComponent<SimManagerScript>();
		manager.enabled = false;						// its SetScript(false) at the option button
		MessageProbe gun = Child(null, "Gun").AddComponent<MessageProbe>();
		SetField(manager, "selectGun", gun.gameObject);
		OptionScript option = Options();
		Engine.Step();
		option.SendMessage("CreateView", manager.gameObject);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.False(option.enabled);
		Assert.True(manager.enabled);
		Assert.Equal(new[] { "SetOption" }, gun.Got);
	}

	// ---- The Sim scene ----

	// The Sim scene as the host builds it, its manager on the main camera. Start fades in, then stops at
	// the gun it loads (Resources "Sim_Guns/<gun>", a prefab not built here); a gun page stands in and
	// is handed to the manager as the rest of Start does, in the mode saved from the last visit.
	SimManagerScript SimScene(FireRateMode savedMode)
	{
		UnityEngine.Object.DestroyImmediate(Camera.main.gameObject);	// the scene brings its own camera
		Host.BuildScene("Sim");
		SimManagerScript manager = Camera.main.GetComponent<SimManagerScript>();
		manager.m_arrDecreaseShell = new AudioClip[] { new AudioClip { length = 5f } };
		Engine.Step();
		Assert.DoesNotContain("FadeIn", Assert.Single(m_logged));
		m_logged.Clear();

		GameObject fire = Child(Gun<SimGunScript>(null), "Fire", typeof(MeshRenderer), typeof(Animation));
		SetField(manager, "selectGun", m_Gun.gameObject);
		SetField(manager, "objFire", fire);
		SetField(manager, "m_eFireMode", savedMode);
		m_Gun.SendMessage("SetManager", manager.gameObject);
		m_Gun.SendMessage("SetFire", fire);
		m_Gun.SendMessage("SetScript", true);
		m_Gun.SendMessage("Init");
		FireShell();
		return manager;
	}

	// In auto mode, holding the trigger for a second fires on at the gun's rate (7 rounds at 0.148 s),
	// and each ejected case drops with the manager's case-drop sound: no message goes unreceived.
	[Fact]
	public void SimScene_HoldingTheTriggerInAutoFiresOn_AndTheCasesDropWithASound()
	{
		SimManagerScript manager = SimScene(FireRateMode.AUTO_SHOT);

		Press();
		Engine.Step(60);
		Release();
		Engine.Step(120);

		Assert.Equal(10 - 7, Count("Shell"));
		Assert.Equal(0, Count("FireShell"));
		Assert.Same(manager.m_arrDecreaseShell[0], manager.audio.clip);
		Assert.True(manager.audio.isPlaying);
		Assert.Empty(m_logged);
	}

	// ---- The Sim scene's side menu ----

	// The side menu shows the gun's stats at its level (AK-47, 150 kills: level 2). The manager's colour
	// button opens it on the colour page; a press off its buttons closes it and hands input back.
	[Fact]
	public void SimMenu_ShowsTheGunsStats_OpensOnColour_AndAPressClosesIt()
	{
		PlayerPrefs.SetInt("AK-47TotalKill", 150);
		GameObject menu = Child(null, "SimMenu", typeof(Animation));
		GameObject info = Child(menu, "Sim_WeaponInfo");
		foreach (string name in new[] { "GunName", "NumDamage", "NumAmmo", "NumRateofFire", "NumAccuracy" })
			Child(info, "UI_sim_Text_" + name, typeof(TextMesh));
		SimMenuScript script = menu.AddComponent<SimMenuScript>();
		GameObject colour = Child(null, "UiColor", typeof(SimUiScript));
		GameObject colourSwatch = Child(colour, "Swatch", typeof(MeshRenderer));
		GameObject stat = Child(null, "UiStat", typeof(SimUiScript));
		GameObject statBar = Child(stat, "Bar", typeof(MeshRenderer));
		script.m_objUiColor = colour;
		script.m_objUiStat = stat;
		MessageProbe manager = Child(null, "SimManager").AddComponent<MessageProbe>();
		script.objSimManager = manager.gameObject;
		menu.SendMessage("SetScript", false);			// SimManagerScript.Start

		Assert.Equal("AK-47", info.transform.Find("UI_sim_Text_GunName").GetComponent<TextMesh>().text);
		Assert.Equal("34", info.transform.Find("UI_sim_Text_NumDamage").GetComponent<TextMesh>().text);
		Assert.Equal("32", info.transform.Find("UI_sim_Text_NumAmmo").GetComponent<TextMesh>().text);
		Assert.Equal("6.84", info.transform.Find("UI_sim_Text_NumRateofFire").GetComponent<TextMesh>().text);
		Assert.Equal("110", info.transform.Find("UI_sim_Text_NumAccuracy").GetComponent<TextMesh>().text);

		menu.SendMessage("OpenColor");					// the manager's colour button
		Assert.True(script.enabled);
		Assert.True(menu.animation.IsPlaying("UI_sim_menu_open"));
		Assert.True(colourSwatch.renderer.enabled);
		Assert.False(statBar.renderer.enabled);

		Press();
		Engine.Step();
		Assert.False(script.enabled);
		Assert.True(menu.animation.IsPlaying("UI_sim_menu_close"));
		Assert.Equal(new[] { "SetScript True" }, manager.Got);
	}

	// A decal is painted into a copy of the gun's texture at its place, where both the gun and the
	// decal have paint; the clear parts of either keep the gun's own pixels.
	[Fact]
	public void SimDecal_PaintsTheDecalWhereGunAndDecalAreOpaque()
	{
		Texture2D gun = new Texture2D(4, 4);
		Color[] paint = new Color[16];
		for (int i = 0; i < 16; i++) paint[i] = Color.red;
		paint[2 * 4 + 2] = Color.clear;					// a hole in the gun at (2, 2)
		gun.SetPixels(paint);
		Texture2D decal = new Texture2D(2, 2);
		decal.SetPixels(new[] { Color.blue, Color.clear, Color.green, Color.green });
		SimDecal script = Child(null, "GunBody", typeof(MeshRenderer)).AddComponent<SimDecal>();
		script.BaseTexture = gun;
		script.colorPicker = decal;
		script.iXpos = 1;
		script.iYpos = 1;

		Engine.Step();

		Texture2D painted = (Texture2D)script.renderer.material.mainTexture;
		Assert.Equal(Color.blue, painted.GetPixel(1, 1));
		Assert.Equal(Color.red, painted.GetPixel(2, 1));	// clear in the decal
		Assert.Equal(Color.green, painted.GetPixel(1, 2));
		Assert.Equal(Color.clear, painted.GetPixel(2, 2));	// clear in the gun
		Assert.Equal(Color.red, painted.GetPixel(0, 0));
		Assert.Equal(Color.red, gun.GetPixel(1, 1));
	}

	// ---- The end of a run ----

	// The player died: GunScript adds FailedScript and starts it, which shows the failed screen
	// (Game/Failed/Failed, or Game/HellGateOver in the hell gate). When its animation ends the play is
	// counted and a mission goes on to the store, a hell wave to its result; the hell gate's own screen
	// goes on from there.
	[Theory]
	[InlineData(GAMEMODE.GAME_MISSION, "store")]
	[InlineData(GAMEMODE.GAME_HELLWAVE, "ResultBossRush")]
	[InlineData(GAMEMODE.GAME_HELLGATE, "")]
	public void Failed_AfterItsAnimationGoesOnByMode(GAMEMODE mode, string scene)
	{
		ZombieManagerScript.GameMode = mode;
		int plays = GameManager.instance.MissionPlayCount;
		GameObject screen = Child(null, "Failed(Clone)", typeof(Animation));
		screen.animation.GetClip("Failed").length = 1f;
		screen.animation.Play("Failed");
		GameObject gun = Child(null, "Gun");
		gun.AddComponent("FailedScript");
		FailedScript failed = gun.GetComponent<FailedScript>();
		SetField(failed, "m_objResult", screen);			// what OnStart instantiates
		failed.OnStart();

		Engine.Step(30);
		Assert.Equal(plays, GameManager.instance.MissionPlayCount);
		Engine.Step(40);

		Assert.Equal(plays + 1, GameManager.instance.MissionPlayCount);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(mode == GAMEMODE.GAME_MISSION, GameManager.instance.m_bMissionFailed);
		Assert.Equal(mode == GAMEMODE.GAME_HELLWAVE, GameManager.instance.m_bBossRushFailed);
	}

	// The failed run's level-up notice: the run's kills are added to the gun's saved total, and the
	// notice names the gun and the level that total gives (AK-47: 80 + 70 kills reach level 2).
	[Fact]
	public void FailedLevelUp_AddsTheRunsKillsToTheGun()
	{
		PlayerPrefs.SetInt("AK-47TotalKill", 80);
		ZombieManagerScript.ResultGameData = new GameData { iCountZombieKill = 70 };
		GameObject notice = Child(null, "NoticeWeaponLevelUp");
		foreach (string name in new[] { "Text_WeaponName", "Text_NumWeaponLv", "Text_NumDamage", "Text_NumRate", "Text_NumCartridge", "Text_NumDuration" })
			Child(notice, name, typeof(TextMesh));
		FailedLevelUpScript script = Child(null, "FailedLevelUp").AddComponent<FailedLevelUpScript>();
		script.m_objNoticeWeaphoneLevelUp = notice;

		Engine.Step();

		Assert.Equal(150, PlayerPrefs.GetInt("AK-47TotalKill"));
		Assert.Equal("AK-47", notice.transform.Find("Text_WeaponName").GetComponent<TextMesh>().text);
		Assert.Equal("2", notice.transform.Find("Text_NumWeaponLv").GetComponent<TextMesh>().text);
	}

	// The chosen gun grows to one and a half times its size over a second, then the Sim scene loads.
	[Fact]
	public void SelectEnd_GrowsTheChosenGunThenLoadsTheSim()
	{
		GameObject gun = Child(null, "AK-47");
		gun.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		GameObject end = Child(null, "SelectEnd");
		end.AddComponent<SelectEndScript>();
		end.SendMessage("SetGun", gun);
		end.SendMessage("OnStart");

		Engine.Step(30);
		Assert.Equal(1.0f, gun.transform.localScale.x, 1);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Step(32);

		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), gun.transform.localScale);
		Assert.Equal("Sim", Application.loadedLevelName);
	}
}
