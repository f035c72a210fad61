using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The Game1 scene's play: zombies hit, killed and bombed, the HUD's pause and the clear screen's end.
// Zombies are built as their prefab would be and sent what ZombieManagerScript.CreateZombie sends them;
// hits come as GunScript.Fire delivers them (SetHeadShot, then Damage or HeadShot with the gun's damage),
// or from the gun itself, shooting at its box colliders on a tap of the fire half of the screen.
// The manager is the game's own ZombieManagerScript. Its Awake runs Init (gun difficulty, game mode),
// then stops at the first HUD object it looks up: the HUD and the stage background are scene layout and
// a prefab, which are not rebuilt, so the wave flow past SetStage cannot run here.
// Review 2's mends: the zombie thrower and the raptor boss are sent what ZombieManagerScript and their
// move component send them; the HUD gets the children its revival path looks up.
public class GamePlayTests : EngineTest
{
	// The game mode and the tutorial flag are static: a played stage leaves them set.
	public override void Dispose()
	{
		ZombieManagerScript.GameMode = GAMEMODE.GAME_MISSION;
		ZombieManagerScript.STAGE_TUTORIAL = false;
		base.Dispose();
	}

	static ZombieManagerScript NewManager()
	{
		GameObject go = new GameObject("ZombieManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		ZombieManagerScript manager = go.AddComponent<ZombieManagerScript>();
		manager.isTest = false;							// the scene's value: play the chosen stage
		manager.m_objEffBomb = new GameObject("EffBomb");	// the grenade effect the inspector links
		go.SetActive(true);
		return manager;
	}

	// A zombie as its prefab is built, under parent at z: inactive while prefab sets the inspector's
	// fields (Awake reads them), with its animation, audio and sprite and the names every zombie has.
	internal static T BuildZombie<T>(Transform parent, float z, Action<T> prefab) where T : ZombieScript
	{
		GameObject go = new GameObject("Zombie");
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = new Vector3(0f, 0f, z);
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		T zombie = go.AddComponent<T>();
		zombie.m_sprite = go.AddComponent<Sprite>();
		zombie.m_strAniDefault = "idle";
		zombie.m_strAniMove = "walk";
		zombie.m_strAniAttack = "attack";
		zombie.m_arrSndJump = new AudioClip[0];
		prefab(zombie);
		go.SetActive(true);
		return zombie;
	}

	static T NewZombie<T>(ZombieManagerScript manager, float energy, ZOMBIEGROUP group = ZOMBIEGROUP.ZOMBIE_BASE, float z = 8f, float viewTime = 0f, Action<T> more = null) where T : ZombieScript
	{
		T zombie = BuildZombie<T>(manager.transform, z, prefab =>
		{
			prefab.Energy = energy;
			prefab.m_fAttackDamage = 10f;
			prefab.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
			prefab.m_fTempSpeed = 100f;
			prefab.m_strAniHeadShotDie = "headshot_die";
			prefab.m_strAniDie = new string[] { "die" };
			prefab.m_strAniJump = new string[0];
			prefab.sndHitBody = new AudioClip();
			prefab.sndHitHeadShot = new AudioClip();
			prefab.sndDie = new AudioClip();
			ZombieSmallScript small = prefab as ZombieSmallScript;
			if (small != null) small.m_arrSndDogDie = new AudioClip[] { new AudioClip() };
			if (more != null) more(prefab);
		});
		GameObject go = zombie.gameObject;

		// CreateZombie's messages, then ViewOrganic for the first organisation
		go.SendMessage("SetManager", manager);
		go.SendMessage("SetiD", 1);
		go.SendMessage("SetGroup", (int)group);
		go.SendMessage("SetOrganic", 0);
		go.SendMessage("ViewTime", viewTime);
		go.SendMessage("SetMove", ZOMBIE_MOVE.MOVE_BASE);
		go.SendMessage("Hide");
		go.SendMessage("ViewOrganic", 0);
		return zombie;
	}

	// A thrower (weapon: the zombie it throws) or a raptor boss (its weak point) left at z 8, sent nothing.
	static T ArmedZombie<T>(GameObject weaponOrWeakPoint) where T : ZombieScript
	{
		return BuildZombie<T>(null, 8f, zombie =>
		{
			zombie.m_strAniJump = new string[] { "jump0" };
			ZombieThrowScript thrower = zombie as ZombieThrowScript;
			if (thrower != null)
			{
				thrower.m_objWeapon = weaponOrWeakPoint;
				thrower.m_bThrowZombie = true;
				thrower.m_fTargetAttackTime = 0.05f;
			}
			ZombieBossRaptorSpecialScript raptor = zombie as ZombieBossRaptorSpecialScript;
			if (raptor != null) raptor.m_objWeakPoint = weaponOrWeakPoint;
		});
	}

	// A shot zombie dies only when its energy goes below zero: a body hit for exactly its energy leaves
	// it standing (hit sound), a head shot counts 1.3 times, a death plays the body or head-shot death,
	// and a dead zombie takes no more hits. A small zombie's every kill is a head-shot kill.
	[Theory]
	[InlineData(false, false, 100f, false, null)]
	[InlineData(false, false, 101f, true, "die")]
	[InlineData(false, true, 77f, true, "headshot_die")]
	[InlineData(true, false, 101f, true, "headshot_die")]
	public void ShotZombieDiesOnlyWhenItsEnergyGoesBelowZero(bool small, bool head, float damage, bool dies, string deathAnimation)
	{
		ZombieManagerScript manager = NewManager();
		ZombieScript zombie = small ? NewZombie<ZombieSmallScript>(manager, 100f) : NewZombie<ZombieScript>(manager, 100f);
		Engine.Step(2);
		Assert.False(zombie.OnHide());

		zombie.SetHeadShot(head);
		if (head) zombie.HeadShot(damage);
		else Assert.True(zombie.Damage(damage));

		Assert.Equal(dies, zombie.GetDead());
		if (dies)
		{
			Assert.True(zombie.animation.IsPlaying(deathAnimation));
			Assert.False(zombie.Damage(50f));
		}
		else
		{
			Assert.Equal(0f, zombie.Energy);
			Assert.Same(zombie.sndHitBody, zombie.audio.clip);
		}
	}

	// Body shots do nothing to a zombie not yet shown, nor to a shield zombie (group DEFENSE2) unless
	// iron bullets were equipped when it came in.
	[Theory]
	[InlineData(true, ZOMBIEGROUP.ZOMBIE_BASE, false, false)]
	[InlineData(false, ZOMBIEGROUP.ZOMBIE_DEFENSE2, false, false)]
	[InlineData(false, ZOMBIEGROUP.ZOMBIE_DEFENSE2, true, true)]
	public void BodyShotsMissHiddenZombiesAndShieldZombiesWithoutIronBullets(bool hidden, ZOMBIEGROUP group, bool ironBullet, bool hurt)
	{
		SItem iron = GameManager.instance.ItemData[(int)ITEM_INFO.ITEM_INFO_BULLET];
		GameSetting.instance.CAN_ITEM = true;			// the store's billing is supported
		iron.Purchased = ironBullet;					// bought and equipped in the store
		iron.Equip = ironBullet;
		ZombieManagerScript manager = NewManager();
		ZombieScript zombie = NewZombie<ZombieScript>(manager, 100f, group);
		if (!hidden) Engine.Step(2);
		Assert.Equal(hidden, zombie.OnHide());

		Assert.Equal(hurt, zombie.Damage(30f));
		Assert.Equal(hurt ? 70f : 100f, zombie.Energy);
	}

	// A zombie's energy and attack grow with the set (set 3: x1.42) and the chosen gun's difficulty
	// (G36C, difficulty 2: x1.3), floored once: 100 -> 184, 10 -> 18.
	[Fact]
	public void ZombieEnergyAndAttackGrowWithTheSetAndTheGunsDifficulty()
	{
		GameManager.instance.Set = 3;
		GameManager.instance.strGun = "G36C";
		ZombieManagerScript manager = NewManager();
		ZombieScript zombie = NewZombie<ZombieScript>(manager, 100f);

		Assert.Equal(184f, zombie.Energy);
		Assert.Equal(184f, zombie.MAX_ENERGY);
		Assert.Equal(18f, zombie.m_fAttackDamage);
	}

	// The grenade (FpsManagerScript.Bomb -> ZombieManagerScript.Bomb) head-shots every shown zombie:
	// a near one for its full energy (dies), one beyond z 10 for half (65 of 100), a boss for 500 or,
	// far, 250 (x1.3); a zombie not yet shown is left alone.
	[Fact]
	public void GrenadeKillsNearZombiesAndWoundsFarOnesAndBosses()
	{
		ZombieManagerScript manager = NewManager();
		ZombieScript near = NewZombie<ZombieScript>(manager, 100f, ZOMBIEGROUP.ZOMBIE_BASE, 5f);
		ZombieScript far = NewZombie<ZombieScript>(manager, 100f, ZOMBIEGROUP.ZOMBIE_BASE, 12f);
		ZombieScript boss = NewZombie<ZombieScript>(manager, 1000f, ZOMBIEGROUP.ZOMBIE_BOSS, 12f);
		ZombieScript waiting = NewZombie<ZombieScript>(manager, 100f, ZOMBIEGROUP.ZOMBIE_BASE, 5f, 60f);
		Engine.Step(2);
		m_errors.Clear();

		manager.Bomb();

		Assert.True(near.GetDead());
		Assert.False(far.GetDead());
		Assert.Equal(35f, far.Energy, 3);
		Assert.Equal(675f, boss.Energy, 3);
		Assert.Equal(100f, waiting.Energy);
		Assert.Empty(m_errors);
	}

	// A cleared mission: FpsManagerScript.EndGame turns the EndScript on and calls OnStart; the clear
	// screen shows for m_fEndTime (3 s), then the play is counted once and "Result" loads.
	[Fact]
	public void ClearedMissionCountsThePlayAndLoadsResultAfterTheClearScreen()
	{
		GameObject fps = new GameObject("FpsManager");
		EndScript end = fps.AddComponent<EndScript>();
		end.enabled = false;						// as FpsManagerScript.Start leaves it
		Engine.Step(200);
		int plays = GameManager.instance.MissionPlayCount;

		end.enabled = true;
		end.OnStart();
		Engine.Step(170);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Step(20);

		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(plays + 1, GameManager.instance.MissionPlayCount);
	}

	// A zombie-throwing zombie at the line throws MAX_THROW_ZOMBIE (10) zombies, not one more. Its attack
	// animation's event calls Throw, which the test sends whenever the attack animation was started.
	[Fact]
	public void ThrowingZombieThrowsAtMostTenZombies()
	{
		GameManager.instance.Set = 1;
		GameManager.instance.Stage = 1;
		GameObject managerObject = new GameObject("ZombieManager");
		managerObject.SetActive(false);					// the manager's scene layout is not rebuilt
		ZombieManagerScript manager = managerObject.AddComponent<ZombieManagerScript>();
		GameObject thrown = new GameObject("ThrownZombie");
		ZombieThrowScript thrower = ArmedZombie<ZombieThrowScript>(thrown);
		thrower.SendMessage("SetManager", manager);
		thrower.SendMessage("SetOrganic", 0);
		thrower.SendMessage("ViewTime", -1f);
		thrower.SendMessage("Hide");
		thrower.SendMessage("ViewOrganic", 0);
		Engine.Step(2);
		thrower.SendMessage("SetMoveEnd");				// as the move component does at the line

		for (int i = 0; i < 600; i++)
		{
			if (thrower.animation.IsPlaying("attack")) thrower.SendMessage("Throw");
			Engine.Step();
		}

		Assert.Equal(ZombieThrowScript.MAX_THROW_ZOMBIE, manager.transform.childCount);
	}

	// While its weak point is open, hiding the zombies (ZombieView(true), which sends View(true)) hides
	// the raptor boss's weak point with it, and showing them again brings it back, hittable.
	[Fact]
	public void RaptorsOpenWeakPointHidesAndReturnsWithTheBoss()
	{
		GameObject weakPoint = new GameObject("WeakPoint");
		weakPoint.AddComponent<MeshRenderer>();
		ZombieBossRaptorSpecialScript raptor = ArmedZombie<ZombieBossRaptorSpecialScript>(weakPoint);
		GameObject target = raptor.transform.GetChild(0).gameObject;
		raptor.SendMessage("SetDamage", true);			// as an attack opens it
		Assert.True(target.renderer.enabled);

		raptor.SendMessage("View", true);
		Assert.False(target.renderer.enabled);
		Assert.Equal(2, target.layer);

		raptor.SendMessage("View", false);
		Assert.True(target.renderer.enabled);
		Assert.Equal(0, target.layer);
	}

	// After a revival the HUD rebuilds its small item icons at VSmallITem relative to itself, wherever
	// the HUD sits.
	[Fact]
	public void RevivalPutsSmallItemIconsAtTheirPlaceOnTheHud()
	{
		GameManager.instance.Stage = 1;
		foreach (SItem item in GameManager.instance.ItemData)
		{
			if (item.iType != (int)ITEM.ITEM_HEALTHUP) continue;
			SItem health = item;
			GameSetting.instance.CAN_ITEM = true;		// the store's billing is supported
			health.Purchased = true;					// bought and equipped in the store
			health.Equip = true;
		}
		GameObject hud = new GameObject("UI");
		hud.transform.position = new Vector3(100f, 50f, 0f);
		GameObject charge = new GameObject("guageCharge");
		charge.AddComponent<MeshRenderer>();
		charge.AddComponent<Animation>();
		charge.transform.parent = hud.transform;
		GameObject reload = new GameObject("reload");
		reload.transform.parent = hud.transform;
		new GameObject("BulletIcon").transform.parent = reload.transform;
		new GameObject("BulletAPBIcon").transform.parent = reload.transform;
		GameObject icon = new GameObject("SmallItem");
		icon.AddComponent<MeshRenderer>();
		GameObject text = new GameObject("Text_ItemText");
		text.AddComponent<TextMesh>();
		text.transform.parent = icon.transform;
		UiScript ui = hud.AddComponent<UiScript>();
		ui.m_objSmallItem = icon;

		hud.SendMessage("SetRevival");				// as FpsManagerScript does on revival

		List<Transform> icons = new List<Transform>();
		for (int i = 0; i < hud.transform.childCount; i++)
			if (hud.transform.GetChild(i).name.StartsWith("SmallItem")) icons.Add(hud.transform.GetChild(i));
		Assert.NotEmpty(icons);
		foreach (Transform t in icons)
		{
			Assert.Equal(ui.VSmallITem.y, t.localPosition.y, 3);
			Assert.Equal(100f, t.localPosition.z, 3);
		}
	}

	// ---- The play screen: taps on the HUD and shots from the screen's centre ----

	static readonly Vector2 FireHalf = new Vector2(800f, 200f);
	static readonly Vector2 PausePoint = new Vector2(900f, 600f);

	// The Game1 scene's play as FpsManagerScript starts it: the main camera with FpsManagerScript, its
	// EndScript, berserk score and blood overlays; the UI camera (above the scene) with the HUD's pause
	// button and item buttons; the pause menu; the gun's gauges and texts; and the prefabs the two load
	// (the AK-47 with its body and muzzle flash, the crosshair, the hit effects). Stage 1-2: no tutorial
	// or option notice. The zombie manager is left disabled: its Start would build the waves from zombie
	// prefabs; its zombie clock stays at 0, so zombies come in with view time -1.
	static ZombieManagerScript Play()
	{
		GameManager.instance.Stage = 2;
		ZombieManagerScript manager = NewManager();
		manager.enabled = false;
		GameManager.instance.strGun = "AK-47";
		GameObject prefabs = PrefabHolder();
		GunScript gun = Child(prefabs, "AK-47", typeof(AudioSource), typeof(GunScript)).GetComponent<GunScript>();
		gun.objGun = Child(gun.gameObject, "Body", typeof(Animation));
		gun.aniFire = Child(gun.gameObject, "Fire", typeof(Animation)).animation;
		gun.strReady = "ready";
		gun.strShot = "shot";
		gun.strReload = "reload";
		Resources.AddPrefab("Game/Guns/AK-47", gun.gameObject);
		foreach (string effect in new[] { "ZombieDamage1", "ZombieDamageHeadShot", "ZombieDamage2" })
		{
			GameObject hit = Child(prefabs, effect, typeof(Animation));
			Child(hit, "Effect", typeof(Animation));
			Resources.AddPrefab("Game/" + effect, hit);
		}
		GameObject crossHair = Child(prefabs, "CrossHair");
		foreach (string arm in new[] { "left", "right", "up", "down" }) Child(crossHair, "CrossHair_" + arm);

		GameObject uiCamera = Child(null, "UiCamera", typeof(Camera), typeof(MessageProbe));
		uiCamera.transform.position = new Vector3(0f, 1000f, 0f);
		Place(Child(null, "pause"), uiCamera.camera, PausePoint);
		Child(Child(null, "Bomb"), "text_Buy", typeof(ExText));
		Child(Child(null, "BlitTime"), "text_Buy", typeof(ExText));
		Child(Child(null, "ItemHP"), "txtCostHP", typeof(TextMesh));
		foreach (string name in new[] { "txtShell", "txtTotalShell", "txtCurrentHp", "txtTotalHp", "txtBlitTime", "txtBomb" })
			Child(null, name, typeof(TextMesh));
		Child(null, "txtNumWeaponLv", typeof(ExText));
		Child(null, "guage");
		Child(null, "Weaponguage");

		GameObject camera = Child(null, "Main Camera", typeof(Camera), typeof(AudioSource), typeof(EndScript));
		camera.tag = "MainCamera";
		Child(camera, "txtBonusScore", typeof(TextMesh));
		foreach (string name in new[] { "Blood", "Blood_left", "Blood_right", "Blood_down", "Blood_up", "Blood_bat", "Blood_dog" })
			Child(camera, name, typeof(MeshRenderer), typeof(BloodScript));
		FpsManagerScript play = camera.AddComponent<FpsManagerScript>();
		play.UiCamera = uiCamera.camera;
		play.CrossHair = crossHair;
		play.sndMissionStart = new AudioClip[] { new AudioClip(), new AudioClip() };
		GameObject menu = Child(null, "Pause");
		Child(menu, "Contents");
		Child(Child(menu, "HellMode"), "TextWorldKilled", typeof(ExText));
		PauseScript pause = menu.AddComponent<PauseScript>();
		pause.m_objManager = camera;
		pause.m_cUiManager = uiCamera.camera;
		play.m_objPause = menu;
		return manager;
	}

	// A tap on the fire half of the screen shoots from its centre: a body hit takes the gun's damage (the
	// AK-47 at level 1: 32), a hit on the head collider in front of the body is a head shot (x1.3);
	// either kills a zombie of energy 1.
	[Theory]
	[InlineData(false, -31f)]
	[InlineData(true, -40.6f)]
	public void TapOnTheFireHalfShootsTheZombieAtTheScreensCentre(bool head, float energy)
	{
		ZombieScript zombie = NewZombie<ZombieScript>(Play(), 1f, viewTime: -1f);
		zombie.gameObject.AddComponent<BoxCollider>();
		zombie.gameObject.tag = "Enemy";
		if (head)
		{
			GameObject target = Child(zombie.gameObject, "Head", typeof(BoxCollider));
			target.tag = "EnemyHead";
			target.transform.localPosition = new Vector3(0f, 0f, -1f);
		}
		Engine.Step(30);								// the gun is ready to fire

		Tap(FireHalf);
		Engine.Step(2);

		Assert.True(zombie.GetDead());
		Assert.Equal(energy, zombie.Energy, 3);
	}

	// A shot on the raptor boss's open weak point is a head shot; once the weak point closes (layer 2,
	// Ignore Raycast) a shot passes through it to the boss's body, which takes a hundredth of it.
	[Fact]
	public void ShotPassesThroughTheRaptorsClosedWeakPointToItsBody()
	{
		ZombieManagerScript manager = Play();
		new GameObject("BossGuage");
		GameObject prefabs = PrefabHolder();
		GameObject weakPoint = Child(prefabs, "WeakPoint", typeof(MeshRenderer), typeof(BoxCollider));
		weakPoint.tag = "EnemyHead";
		weakPoint.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);	// stands out of the body
		ZombieBossRaptorSpecialScript raptor = NewZombie<ZombieBossRaptorSpecialScript>(manager, 100f, ZOMBIEGROUP.ZOMBIE_BOSS, viewTime: -1f, more: p =>
		{
			p.m_objWeakPoint = weakPoint;
			p.m_arrBossIn = p.m_arrBossOut = new AudioClip[] { new AudioClip() };
			p.ArrRespawnTime = new float[] { 1000f, 1000f, 1000f };
		});
		raptor.gameObject.AddComponent<BoxCollider>();
		raptor.gameObject.tag = "Enemy";
		Engine.Step(2);
		raptor.enabled = false;							// it stands where it came in
		Engine.Step(30);
		float energy = raptor.Energy;

		raptor.SendMessage("SetDamage", true);			// as an attack opens it
		Tap(FireHalf);
		Engine.Step(2);
		float headShot = energy - raptor.Energy;
		raptor.SendMessage("SetDamage", false);			// as the attack ends
		Engine.Step(30);
		Tap(FireHalf);
		Engine.Step(2);

		Assert.True(headShot > 1f);
		Assert.Equal(headShot * 0.01f, energy - headShot - raptor.Energy, 3);
	}

	// With free reloads bought and equipped the whole reserve sits in the magazine, and a hell gate
	// wave's refill fills it with the whole reserve again, not with one magazine.
	[Fact]
	public void HellGateRefillWithFreeReloadsFillsTheMagazineWithTheWholeReserve()
	{
		SItem reloadFree = GameManager.instance.ItemData[2];
		GameSetting.instance.CAN_ITEM = true;			// the store's billing is supported
		reloadFree.Purchased = true;
		reloadFree.Equip = true;
		Play();
		Engine.Step(30);
		TextMesh shells = GameObject.Find("txtShell").GetComponent<TextMesh>();
		string full = shells.text;
		Tap(FireHalf);
		Engine.Step(2);
		Assert.NotEqual(full, shells.text);

		Camera.main.SendMessage("HellRefresh");			// as the zombie manager does between waves

		Assert.Equal(full, shells.text);
	}

	// The stage the player chose plays when Game1 loads as the host builds it (the scene's manager has
	// its editor test switch, which plays stage 0, off): not the tutorial.
	[Fact]
	public void Game1PlaysTheChosenStage()
	{
		Engine.SceneLoader = Host.BuildScene;
		GameManager.instance.Set = 3;
		GameManager.instance.Stage = 5;
		Application.LoadLevel("Game1");
		Engine.Step(2);

		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.Equal(5, GameManager.instance.Stage);
		Assert.False(ZombieManagerScript.STAGE_TUTORIAL);
	}

	// The HUD's pause button, the back key and leaving the app mid-stage (on coming back) all pause the
	// play: the menu takes over and the game stays stopped in the frames after (the menu doesn't take
	// the same key as its own resume).
	[Theory]
	[InlineData("button")]
	[InlineData("back key")]
	[InlineData("background")]
	public void PauseButtonBackKeyOrLeavingTheAppPausesThePlayAndItStaysPaused(string how)
	{
		Play();
		PauseScript pause = GameObject.Find("Pause").GetComponent<PauseScript>();
		FpsManagerScript play = Camera.main.GetComponent<FpsManagerScript>();
		Engine.Step(2);

		if (how == "button") Tap(PausePoint);
		else if (how == "back key") Input.QueueKey(KeyCode.Escape);
		else
		{
			Engine.ApplicationPause(true);
			Engine.Step();
			Assert.True(play.enabled);
			Engine.ApplicationPause(false);
		}
		Engine.Step(3);

		Assert.True(pause.enabled);
		Assert.False(play.enabled);
		Assert.Equal(0f, Time.timeScale);
	}

	// A stage of each mode played through the scene's manager (set and stage as the select screens leave
	// them: 31 the hell wave, 32 the hell gate) up to its zombies spawning. Awake reads the stage's file
	// and stops at the stage background (a prefab, not written); the zombie prefabs ReadXml looked up by
	// group and id are stood in by built zombies before Start, whose CreateZombie builds every zombie
	// of the file under the manager, hidden until its organisation comes. A boss stage holds its set's
	// boss, the hell wave's first wave boss 1. (The bubble event's stage, Set1/Stage31, is named only
	// while GameManager.ZooZooBubbleEventState is true, which this version never is.)
	[Theory]
	[InlineData(3, 5, null)]
	[InlineData(2, 10, "g5i2")]
	[InlineData(1, 31, "g5i1")]
	[InlineData(1, 32, null)]
	public void EachModesStageSpawnsItsZombies(int set, int stage, string boss)
	{
		GameManager.instance.Set = set;
		GameManager.instance.Stage = stage;
		Child(null, "txtNumCurrentKill", typeof(TextMesh));
		Child(null, "txtNumTotalKill", typeof(TextMesh));
		foreach (string name in new[] { "txtTotalKill", "txtCurrentKill", "txtHeadShot", "txtMission", "txtMissionReady" })
			Child(null, name, typeof(MeshRenderer), typeof(ExText));
		Child(null, "txtFinal", typeof(MeshRenderer), typeof(Animation));
		GameObject player = new GameObject("FpsManager");
		player.AddComponent<FpsManagerScript>().enabled = false;
		GameObject go = new GameObject("ZombieManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		ZombieManagerScript manager = go.AddComponent<ZombieManagerScript>();
		manager.isTest = false;
		manager.m_objGameManager = player;
		go.SetActive(true);
		GameObject prefabs = PrefabHolder();
		foreach (string key in new List<string>(manager.m_arrRefZombie.Keys))
			manager.m_arrRefZombie[key] = BuildZombie<ZombieScript>(prefabs.transform, 8f, z =>
			{
				z.Energy = 100f;
				z.m_fAttackDamage = 10f;
				if (key.StartsWith("g4")) z.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_FLY;	// the bat's prefab flies
			}).gameObject;

		Engine.Step(10);

		ZombieScript[] zombies = go.GetComponentsInChildren<ZombieScript>();
		Assert.Equal(3, zombies.Length);
		Assert.All(zombies, z => Assert.True(z.OnHide()));
		Assert.Equal(boss != null, Array.Exists(zombies, z => z.m_iGroup == ZOMBIEGROUP.ZOMBIE_BOSS));
		if (boss != null) Assert.True(manager.m_arrRefZombie.ContainsKey(boss));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("at ZombieManagerScript.SetStage", Assert.Single(m_logged));	// the background prefab
	}

	// Every stage file the game can name reads through the manager's own reader into zombies: each set's
	// stages 1-30 (missions, the result's boss score), set 1's stage 0 (the tutorial) and 31 (the bubble
	// event), and the stages of the hell wave's and the hell gate's tables, read from the manager itself.
	[Fact]
	public void EveryStageTheGameNamesReadsIntoZombies()
	{
		GameObject go = new GameObject("ZombieManager");
		go.SetActive(false);							// its reader only
		ZombieManagerScript manager = go.AddComponent<ZombieManagerScript>();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		Func<string, object> field = name => typeof(ZombieManagerScript).GetField(name, flags).GetValue(manager);
		int[,] wave = (int[,])field("HellWaveSetInfo"), gate = (int[,])field("HellGateSetInfo");
		List<string> names = new List<string> { "Scripts/Game/Set1/Stage0", "Scripts/Game/Set1/Stage31" };
		for (int set = 1; set <= 5; set++)
			for (int stage = 1; stage <= 30; stage++) names.Add("Scripts/Game/Set" + set + "/Stage" + stage);
		for (int row = 0; row < wave.GetLength(0); row++)
			for (int column = 1; column < wave.GetLength(1); column++) names.Add("Scripts/Game/BossRush/Stage" + wave[row, column]);
		for (int row = 0; row < gate.GetLength(0); row++)
			for (int column = 1; column < gate.GetLength(1); column++) names.Add("Scripts/Game/Set" + gate[row, 0] + "/Stage" + gate[row, column]);

		foreach (string name in names)
		{
			Assert.True(Resources.Load(name) is TextAsset, name);
			int before = (int)field("m_iInGameZombieCount");
			typeof(ZombieManagerScript).GetMethod("InitZombieList", flags).Invoke(manager, null);
			typeof(ZombieManagerScript).GetMethod("ReadXml", flags).Invoke(manager, new object[] { name, 0 });
			Assert.True((int)field("m_iInGameZombieCount") > before, name);
		}
	}
}
