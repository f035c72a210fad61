using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The Game1 scene's play: zombies hit, killed and bombed, and the clear screen's end. Zombies are built
// as their prefab would be and sent what ZombieManagerScript.CreateZombie sends them; hits come as
// GunScript.Fire delivers them (SetHeadShot, then Damage or HeadShot with the gun's damage), since the
// stand-in's raycast hits nothing.
// The manager is the game's own ZombieManagerScript. Its Awake runs Init (gun difficulty, game mode),
// then stops at the first HUD object it looks up: the HUD and the stage background are scene layout and
// a prefab, which are not rebuilt, so the wave flow past SetStage cannot run here.
public class GamePlayTests : EngineTest
{
	readonly List<string> m_errors = new List<string>();

	public GamePlayTests()
	{
		Engine.LogMessage += OnLog;
	}

	public override void Dispose()
	{
		Engine.LogMessage -= OnLog;
		base.Dispose();
	}

	void OnLog(string message, string kind)
	{
		if (kind == "Error" || kind == "Exception") m_errors.Add(message);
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

	static T NewZombie<T>(ZombieManagerScript manager, float energy, ZOMBIEGROUP group = ZOMBIEGROUP.ZOMBIE_BASE, float z = 8f, float viewTime = 0f) where T : ZombieScript
	{
		GameObject go = new GameObject("Zombie");
		go.SetActive(false);
		go.transform.parent = manager.transform;
		go.transform.position = new Vector3(0f, 0f, z);
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		T zombie = go.AddComponent<T>();
		zombie.m_sprite = go.AddComponent<Sprite>();
		zombie.Energy = energy;
		zombie.m_fAttackDamage = 10f;
		zombie.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
		zombie.m_fTempSpeed = 100f;
		zombie.m_strAniDefault = "idle";
		zombie.m_strAniMove = "walk";
		zombie.m_strAniAttack = "attack";
		zombie.m_strAniHeadShotDie = "headshot_die";
		zombie.m_strAniDie = new string[] { "die" };
		zombie.m_strAniJump = new string[0];
		zombie.m_arrSndJump = new AudioClip[0];
		zombie.sndHitBody = new AudioClip();
		zombie.sndHitHeadShot = new AudioClip();
		zombie.sndDie = new AudioClip();
		ZombieSmallScript small = zombie as ZombieSmallScript;
		if (small != null) small.m_arrSndDogDie = new AudioClip[] { new AudioClip() };
		go.SetActive(true);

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
}
