using System;
using UnityEngine;
using Xunit;

// The boss and special zombies and the melee weapons. Zombies are built as their prefab would be
// (GamePlayTests.BuildZombie) and sent what ZombieManagerScript.CreateZombie sends them. The manager is
// the game's own in the tutorial stage (stage 0): its Awake stops at the stage background (a prefab, not
// written) and it is left disabled, since its Start would build the waves from zombie prefabs; its zombie
// clock stays at 0, so the zombies here come in with view time -1. Its kill report (ZombieDead) runs up
// to the HUD's kill count, txtNumCurrentKill, which the tests read. Hits come as the gun delivers them
// (SetHeadShot, then HeadShot or Damage with the gun's damage; GamePlayTests shoots through the gun
// itself); a boss's weak point is a child of the boss, so a shot on it is the boss's HeadShot.
// Animation events don't fire in the stand-in: where the game relies on one, the test sends it.
public class BossTests : EngineTest
{
	const float END_LINE = 4f;				// ZombieScript.END_ZOMBIE_LINE's prefab value

	GameObject m_player;					// FpsManagerScript's object (its Start needs the scene: left disabled)
	ZombieManagerScript m_manager;
	GameObject m_gauge;						// the HUD's boss gauge
	TextMesh m_kills;						// the HUD's kill count

	void Scene(string gun = null)
	{
		GameManager.instance.Set = 1;
		GameManager.instance.Stage = 0;
		if (gun != null) GameManager.instance.strGun = gun;
		m_kills = Child(null, "txtNumCurrentKill", typeof(TextMesh)).GetComponent<TextMesh>();
		Child(null, "txtNumTotalKill", typeof(TextMesh));
		foreach (string name in new[] { "txtTotalKill", "txtCurrentKill", "txtHeadShot", "txtMission", "txtMissionReady" })
			Child(null, name, typeof(MeshRenderer), typeof(ExText));
		Child(null, "txtFinal", typeof(MeshRenderer), typeof(Animation));
		m_gauge = new GameObject("BossGuage");
		m_gauge.transform.localScale = new Vector3(2f, 1f, 1f);

		m_player = new GameObject("FpsManager");
		m_player.AddComponent<BlurEffect>().enabled = false;
		m_player.AddComponent<FpsManagerScript>().enabled = false;

		GameObject go = new GameObject("ZombieManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		m_manager = go.AddComponent<ZombieManagerScript>();
		m_manager.isTest = false;
		m_manager.m_objGameManager = m_player;
		m_manager.m_objEffBomb = new GameObject("EffBomb");
		m_manager.m_sndHeadShot = new AudioClip();
		go.SetActive(true);
		m_manager.enabled = false;
		m_errors.Clear();					// the stage background's missing prefab
	}

	// The tutorial flag is static: the next manager's Init clears it, code without a manager reads it.
	public override void Dispose()
	{
		ZombieManagerScript.STAGE_TUTORIAL = false;
		base.Dispose();
	}

	// CreateZombie's messages to a zombie built under the manager.
	T Zombie<T>(float z, float viewTime, Action<T> prefab) where T : ZombieScript
	{
		T zombie = GamePlayTests.BuildZombie<T>(m_manager.transform, z, p =>
		{
			p.Energy = 100f;
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BAT;		// no move component: a boss moves itself
			p.m_strAniHeadShotDie = "headshot_die";
			p.m_strAniDie = new string[] { "die" };
			p.m_strAniJump = new string[] { "ready" };
			p.sndHitBody = new AudioClip();
			p.sndHitHeadShot = new AudioClip();
			p.sndDie = new AudioClip();
			prefab(p);
		});
		GameObject go = zombie.gameObject;
		go.SendMessage("SetManager", m_manager);
		go.SendMessage("SetiD", 1);
		go.SendMessage("SetGroup", (int)zombie.m_iGroup);
		go.SendMessage("SetOrganic", 0);
		go.SendMessage("ViewTime", viewTime);
		go.SendMessage("SetMove", ZOMBIE_MOVE.MOVE_BASE);
		go.SendMessage("SetUser", m_player);
		go.SendMessage("Hide");
		go.SendMessage("ViewOrganic", 0);
		return zombie;
	}

	ZombieScript Minion(float z, float viewTime = -1f)
	{
		return Zombie<ZombieScript>(z, viewTime, p =>
		{
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
			p.m_fTempSpeed = 100f;
		});
	}

	// A boss at z 12 with its weak point, sounds and minion timers (far off unless prefab sets them).
	T Boss<T>(Action<T> prefab = null) where T : ZombieScript
	{
		GameObject weakPoint = new GameObject("WeakPoint", typeof(MeshRenderer));
		return Zombie<T>(12f, -1f, p =>
		{
			dynamic boss = p;
			p.m_iGroup = ZOMBIEGROUP.ZOMBIE_BOSS;
			boss.m_objWeakPoint = weakPoint;
			boss.m_arrBossIn = new AudioClip[] { new AudioClip() };
			boss.m_arrBossOut = new AudioClip[] { new AudioClip() };
			boss.ArrRespawnTime = new float[] { 1000f, 1000f, 1000f };
			ZombieBossCreatureSpecialScript creature = p as ZombieBossCreatureSpecialScript;
			if (creature != null)
				creature.ArrAttack = new Vector2[] { new Vector2(100f, 0f), new Vector2(100f, 0f), new Vector2(100f, 0f) };
			ZombieBossHelicopterSpecialScript heli = p as ZombieBossHelicopterSpecialScript;
			if (heli != null)
			{
				Child(heli.gameObject, "HeliSmoke", typeof(ParticleRenderer));
				Child(heli.gameObject, "HeliSmokeDie", typeof(ParticleRenderer), typeof(ParticleAnimator));
				heli.m_objMissile = new GameObject("Missile", typeof(MeshRenderer), typeof(MissileScript));
				heli.m_objMissile.tag = "Weapon";
				heli.m_objMissile.GetComponent<MissileScript>().enabled = false;	// a prefab: inert
			}
			if (prefab != null) prefab(p);
		});
	}

	ZombieScript Boss(string kind, Action<ZombieScript> prefab = null)
	{
		switch (kind)
		{
			case "Big": return Boss<ZombieBossBigSpecialScript>(prefab);
			case "Creature": return Boss<ZombieBossCreatureSpecialScript>(prefab);
			case "Helicopter": return Boss<ZombieBossHelicopterSpecialScript>(prefab);
			case "Raptor": return Boss<ZombieBossRaptorSpecialScript>(prefab);
			default: return Boss<ZombieBossUltraBigSpecialScript>(prefab);
		}
	}

	// The weak point is open (hittable) on layer 0 and closed on layer 2, Ignore Raycast; its renderers
	// are the countdown, which the wait turns off one by one.
	static bool Open(ZombieScript boss) { return boss.transform.Find("WeakPoint(Clone)").gameObject.layer == 0; }

	static bool StepUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60f; i++)
		{
			Engine.Step();
			if (done()) return true;
		}
		return false;
	}

	static void GunHeadShot(ZombieScript zombie, float damage)
	{
		zombie.SetHeadShot(true);
		zombie.HeadShot(damage);
		zombie.SetHeadShot(false);
	}

	// A boss's energy is its level's ArrEnergy (the helicopter's stage 0) times the gun's difficulty
	// (G36C: x1.3), floored, and its gauge starts full. A body shot takes 1% of its damage off and
	// shrinks the gauge; a head shot does nothing while the weak point is closed.
	[Theory]
	[InlineData("Big")]
	[InlineData("Creature")]
	[InlineData("Helicopter")]
	[InlineData("Raptor")]
	[InlineData("UltraBig")]
	public void BossEnergyGrowsWithTheGunAndOnlyBodyShotsHurtItWhileItsWeakPointIsClosed(string kind)
	{
		Scene("G36C");
		ZombieScript boss = Boss(kind, p => ((dynamic)p).ArrEnergy = new float[] { 1001f, 1001f, 1001f });
		Engine.Step(2);
		Assert.False(boss.OnHide());
		Assert.Equal(1301f, boss.Energy);

		Assert.True(boss.Damage(100f));
		GunHeadShot(boss, 100f);

		Assert.Equal(1300f, boss.Energy, 3);
		Assert.Equal(2f * 1300f / 1301f, m_gauge.transform.localScale.x, 4);
		Assert.False(Open(boss));
		Assert.Empty(m_errors);
	}

	// The fat boss wanders for its moving time, then opens its weak point for its wait (2 s) and
	// charges to the line, where it attacks. AttackCount (10) head shots on the open weak point break
	// the charge: the fail animation plays, the weak point closes and the boss is pushed back.
	[Theory]
	[InlineData(0)]
	[InlineData(10)]
	public void BigBossChargesAfterItsWeakPointOpensUnlessHeadShotsBreakTheCharge(int hits)
	{
		Scene();
		ZombieBossBigSpecialScript boss = Boss<ZombieBossBigSpecialScript>(p => p.animation["Zombie_fat_fail"].clip.length = 1f);
		Assert.True(StepUntil(() => Open(boss), 20f));
		Assert.True(boss.transform.Find("WeakPoint(Clone)").renderer.enabled);
		float z = boss.transform.position.z;

		for (int i = 0; i < hits; i++) GunHeadShot(boss, 30f);

		if (hits == 0)
		{
			Assert.True(StepUntil(() => boss.transform.position.z == END_LINE, 3f));
			Assert.True(boss.animation.IsPlaying("attack"));
		}
		else
		{
			Engine.Step();
			Assert.True(boss.animation.IsPlaying("Zombie_fat_fail"));
			Assert.Equal(1600f - 300f, boss.Energy);
			Engine.Step(50);
			Assert.True(boss.transform.position.z > z, "pushed back from " + z);
		}
		Assert.False(Open(boss));
		Assert.False(boss.transform.Find("WeakPoint(Clone)").renderer.enabled);
		Assert.Empty(m_errors);
	}

	// A head shot through the open weak point that takes the boss's last energy, or exactly all of it,
	// kills it: the gauge empties, the boss leaves the hit layer, every shown zombie dies with it, and
	// once its death animation has played both kills are reported and the boss is removed.
	[Theory]
	[InlineData("Big", "Zombie_fat_die", false)]
	[InlineData("Creature", "Zombie_creature_die1", false)]
	[InlineData("Raptor", "Zombie_raptor_die", false)]
	[InlineData("UltraBig", "Zombie_big_die", false)]
	[InlineData("Creature", "Zombie_creature_die1", true)]
	[InlineData("Raptor", "Zombie_raptor_die", true)]
	[InlineData("UltraBig", "Zombie_big_die", true)]
	public void BossKilledThroughItsWeakPointTakesTheShownZombiesWithItAndIsReported(string kind, string deathAnimation, bool exactly)
	{
		Scene();
		ZombieScript minion = Minion(6f);
		ZombieScript boss = Boss(kind, p => ((dynamic)p).ArrEnergy = new float[] { 20f, 20f, 20f });
		Assert.True(StepUntil(() => Open(boss), 30f));

		GunHeadShot(boss, exactly ? boss.Energy : 30f);

		Assert.True(boss.GetDead());
		Assert.True(boss.animation.IsPlaying(deathAnimation));
		Assert.Equal(0f, m_gauge.transform.localScale.x);
		Assert.Equal(2, boss.gameObject.layer);
		Assert.True(minion.GetDead());
		Engine.Step(60);
		Assert.True(boss == null);
		Assert.Equal("2", m_kills.text);
		Assert.Empty(m_errors);
	}

	// While its weak point is closed the boss brings in a minion from each list whose timer has run
	// out (here list 1, every 0.5 s), under the manager; while the weak point is open none come.
	[Fact]
	public void BossBringsInMinionsOnlyWhileItsWeakPointIsClosed()
	{
		Scene();
		ZombieScript prefab = GamePlayTests.BuildZombie<ZombieScript>(null, 9f, p =>
		{
			p.Energy = 100f;
			p.m_fTempSpeed = 100f;
			p.m_strAniDie = new string[] { "die" };
			p.m_strAniJump = new string[0];
		});
		ZombieBossBigSpecialScript boss = Boss<ZombieBossBigSpecialScript>(p =>
		{
			p.ArrRespawnTime = new float[] { 0.5f, 1000f, 1000f };
			p.m_arrRespawnType_1 = new GameObject[] { prefab.gameObject };
		});
		Engine.Step(110);
		Assert.Equal(3, m_manager.transform.childCount - 1);

		Assert.True(StepUntil(() => Open(boss), 20f));
		int minions = m_manager.transform.childCount - 1;
		Engine.Step(110);
		Assert.True(Open(boss));
		Assert.Equal(minions, m_manager.transform.childCount - 1);

		Assert.True(StepUntil(() => m_manager.transform.childCount - 1 > minions, 1f));
		Assert.False(Open(boss));
		Assert.Empty(m_errors);
	}

	// After its moving time of hops the creature boss attacks by its attack rates: attack 1 opens the
	// weak point where it stands, then leaps onto the line and strikes; attack 2 leaps onto the line
	// first, opens the weak point there, then strikes without another leap.
	[Theory]
	[InlineData(100f, 0f, "Zombie_creature_attack1")]
	[InlineData(0f, 100f, "Zombie_creature_attack2")]
	public void CreatureBossHopsThenAttacksByItsAttackRates(float rate1, float rate2, string strike)
	{
		Scene();
		Vector2 rates = new Vector2(rate1, rate2);
		ZombieBossCreatureSpecialScript boss = Boss<ZombieBossCreatureSpecialScript>(p => p.ArrAttack = new Vector2[] { rates, rates, rates });
		float maxY = 0f;
		Assert.True(StepUntil(() => { maxY = Mathf.Max(maxY, boss.transform.position.y); return Open(boss); }, 30f));
		Assert.True(maxY > 0.3f, "hopped: " + maxY);
		Engine.Step(10);
		Assert.True(boss.transform.Find("WeakPoint(Clone)").renderer.enabled);		// drawn until its wait runs out

		float leap = 0f;
		Assert.True(StepUntil(() => { leap = Mathf.Max(leap, boss.transform.position.y); return boss.animation.IsPlaying(strike); }, 6f));
		Assert.Equal(rate1 > 0f, leap > 1f);
		Assert.Equal(END_LINE, boss.transform.position.z, 1);		// its hops may end a hair past the line
		Assert.False(Open(boss));
		Assert.Empty(m_errors);
	}

	// The helicopter boss flies from spot to spot (iTween, to x within -1.2..1.2), firing a missile at
	// the player every 3 s; when its moving time is up its weak point opens for 3 s with no missiles, then
	// it fires its volley, one every 0.5 s.
	[Fact]
	public void HelicopterBossFiresMissilesOnlyWhileItsWeakPointIsClosed()
	{
		Scene();
		ZombieBossHelicopterSpecialScript boss = Boss<ZombieBossHelicopterSpecialScript>();
		float maxX = 0f;
		Assert.True(StepUntil(() => { maxX = Mathf.Max(maxX, Mathf.Abs(boss.transform.position.x)); return Open(boss); }, 20f));
		Assert.True(maxX > 0.1f, "flew: " + maxX);
		int missiles = GameObject.FindGameObjectsWithTag("Weapon").Length - 1;
		Assert.True(missiles >= 1);

		Engine.Step(170);
		Assert.True(Open(boss));
		Assert.Equal(missiles, GameObject.FindGameObjectsWithTag("Weapon").Length - 1);

		Engine.Step(70);
		Assert.False(Open(boss));
		Assert.Equal(missiles + 2, GameObject.FindGameObjectsWithTag("Weapon").Length - 1);
		Assert.Empty(m_errors);
	}

	// Killed through its weak point, the helicopter plays its boss-out sound, smokes and falls; the kill
	// is reported when it reaches the ground (y -0.35), and it is removed 3 s later.
	[Fact]
	public void HelicopterBossFallsWhenKilledAndIsReportedOnTheGround()
	{
		Scene();
		ZombieBossHelicopterSpecialScript boss = Boss<ZombieBossHelicopterSpecialScript>(p => p.ArrEnergy = new float[] { 20f, 20f, 20f });
		Assert.True(StepUntil(() => Open(boss), 20f));

		GunHeadShot(boss, 30f);

		Assert.True(boss.GetDead());
		Assert.Same(boss.m_arrBossOut[0], boss.audio.clip);
		Assert.True(boss.transform.Find("HeliSmokeDie").renderer.enabled);
		Assert.Equal("", m_kills.text ?? "");
		Assert.True(StepUntil(() => boss.transform.position.y == -0.35f, 2f));
		Assert.Equal("1", m_kills.text);
		Engine.Step(170);
		Assert.False(boss == null);
		Engine.Step(15);
		Assert.True(boss == null);
		Assert.Equal("1", m_kills.text);
		Assert.Empty(m_errors);
	}

	// Either of the raptor boss's attacks (the dash from where it stands, or the leap back and power
	// dash) opens its weak point and ends on the line with the weak point closed and the attack playing.
	[Fact]
	public void RaptorBossAttackOpensItsWeakPointAndEndsOnTheLine()
	{
		Scene();
		ZombieBossRaptorSpecialScript boss = Boss<ZombieBossRaptorSpecialScript>();
		Assert.True(StepUntil(() => Open(boss), 20f));

		Assert.True(StepUntil(() => boss.transform.position.z == END_LINE, 5f));
		Assert.True(boss.animation.IsPlaying("attack") || boss.animation.IsPlaying("Zombie_raptor_attack2"));
		Assert.False(Open(boss));
		Assert.Empty(m_errors);
	}

	// Whichever attack the ultra big boss picks, its attack count of head shots on the open weak point
	// (5, or 3 for the dash attack) breaks it: the fail animation plays and the weak point closes.
	[Fact]
	public void UltraBigBossAttackBreaksOnItsCountOfHeadShots()
	{
		Scene();
		ZombieBossUltraBigSpecialScript boss = Boss<ZombieBossUltraBigSpecialScript>(p =>
		{
			p.m_strAniFail = "fail";
			p.animation["fail"].clip.length = 1f;
		});
		Assert.True(StepUntil(() => Open(boss), 20f));

		int hits = 0;
		while (Open(boss) && hits < 6)
		{
			GunHeadShot(boss, 1f);
			hits++;
			Engine.Step();
		}

		Assert.InRange(hits, 3, 5);
		Assert.False(Open(boss));
		Assert.True(boss.animation.IsPlaying("fail"));
		Assert.Empty(m_errors);
	}

	// A killed bubble zombie is reported 0.1 s after the shot, pops, drops below its ground height
	// (y -0.5), bounces and runs off one side of the screen (past x 2), and is then removed.
	[Fact]
	public void KilledBubbleIsReportedThenDropsAndRunsOffScreen()
	{
		Scene();
		ZombieBubbleScript bubble = Zombie<ZombieBubbleScript>(6f, -1f, p =>
		{
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLEWAIT;
			p.m_fTempSpeed = 100f;
			p.m_strAniPop = "pop";
			p.m_strAniDrop = "drop";
			p.m_strAniBounce = "bounce";
			p.m_strAniRun = "run";
		});
		Engine.Step(2);
		GunHeadShot(bubble, 100f);
		Assert.True(bubble.GetDead());
		Assert.Equal(2, bubble.gameObject.layer);
		Engine.Step(7);
		Assert.Equal("1", m_kills.text);

		float minY = 0f, maxX = 0f;
		Assert.True(StepUntil(() =>
		{
			if (bubble == null) return true;
			minY = Mathf.Min(minY, bubble.transform.position.y);
			maxX = Mathf.Max(maxX, Mathf.Abs(bubble.transform.position.x));
			return false;
		}, 5f));
		Assert.True(minY < -0.5f, "dropped to " + minY);
		Assert.True(maxX > 2f, "ran to " + maxX);
		Assert.Equal("1", m_kills.text);
		Assert.Empty(m_errors);
	}

	// A flare zombie reaching the line (its move component sends SetMoveEnd) sets off its blast at
	// (0, 0, 3.5), blurs the player's view (FpsManagerScript.Flare turns the BlurEffect on), is
	// reported as a body kill and removed.
	[Fact]
	public void FlareZombieAtTheLineBlindsThePlayerAndIsGone()
	{
		Scene();
		GameObject blast = new GameObject("Blast");
		ZombieFlareScript flare = Zombie<ZombieFlareScript>(6f, -1f, p =>
		{
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
			p.m_fTempSpeed = 0.5f;
			p.m_effBomb = blast;
		});
		Assert.False(m_player.GetComponent<BlurEffect>().enabled);

		Assert.True(StepUntil(() => flare == null, 1f));

		Assert.Equal(new Vector3(0f, 0f, 3.5f), GameObject.Find("Blast(Clone)").transform.position);
		Assert.True(m_player.GetComponent<BlurEffect>().enabled);
		Assert.Equal("1", m_kills.text);
		Assert.Equal(0, m_manager.transform.childCount);
		Assert.Empty(m_errors);
	}

	// A supply carrier bounces sideways between x -0.75 and 0.75. Hit by a shot ("Damage", as a gun
	// sends to a Weapon) or a grenade ("Destroy", as ZombieManagerScript.Bomb sends to every Weapon),
	// it lets its item go where it is, once; the item drops to the ground and the carrier is removed 1 s
	// later.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SupplyCarrierReleasesItsItemOnceWhenHit(bool grenade)
	{
		Scene();
		GameObject carrier = new GameObject("Supply");
		carrier.SetActive(false);
		carrier.tag = "Weapon";
		carrier.transform.position = new Vector3(0f, 1f, 7f);
		carrier.AddComponent<Animation>();
		ZombieSupplyScript supply = carrier.AddComponent<ZombieSupplyScript>();
		supply.m_strAniDie = new string[] { "die" };
		supply.m_gItem = Child(carrier, "Item", typeof(BoxCollider), typeof(ItemScript));
		supply.m_gItem.transform.localPosition = Vector3.zero;
		carrier.SetActive(true);
		float minX = 0f, maxX = 0f;
		for (int i = 0; i < 150; i++)
		{
			Engine.Step();
			minX = Mathf.Min(minX, carrier.transform.position.x);
			maxX = Mathf.Max(maxX, carrier.transform.position.x);
		}
		Assert.Equal(-0.75f, minX);
		Assert.True(maxX > 0.5f && maxX <= 0.75f, "bounced to " + maxX);
		Assert.False(supply.m_gItem.GetComponent<ItemScript>().enabled);
		Vector3 where = carrier.transform.position;

		if (grenade) m_manager.Bomb();
		else carrier.SendMessage("Damage");
		carrier.SendMessage("Damage");

		GameObject item = supply.m_gItem;
		Assert.Null(item.transform.parent);
		Assert.Equal(where, item.transform.position);
		Assert.True(item.GetComponent<ItemScript>().enabled);
		Assert.True(item.collider.enabled);
		Engine.Step(50);
		Assert.Equal(where.x, carrier.transform.position.x);
		Engine.Step(15);
		Assert.True(carrier == null);
		Engine.Step(30);
		Assert.Equal(-0.5f, item.transform.position.y);
		Assert.Empty(m_errors);
	}

	// A splitting zombie that walks past its split depth stops while it brings in its copies (one a
	// frame) near itself, each with half its prefab's energy, tells the manager of them, and walks on to
	// the line; it splits only once.
	[Fact]
	public void SplittingZombieSplitsOnceAtItsDepth()
	{
		Scene();
		ZombieScript prefab = GamePlayTests.BuildZombie<ZombieScript>(null, 20f, p =>
		{
			p.Energy = 80f;
			p.m_fTempSpeed = 100f;
			p.m_strAniDie = new string[] { "die" };
			p.m_strAniJump = new string[0];
		});
		ZombieRespawnScript splitter = Zombie<ZombieRespawnScript>(8f, -1f, p =>
		{
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
			p.m_fTempSpeed = 2f;
			p.m_objRespawnZombie = prefab.gameObject;
			p.m_iCount = 3;
			p.m_fRespawnZ = 6f;
			p.m_strRespawn = "split";
			p.m_strTargetRespawn = "born";
			p.m_sndRespawn = new AudioClip();
		});

		Assert.True(StepUntil(() => m_manager.transform.childCount > 1, 2f));
		float z = splitter.transform.position.z;
		Assert.InRange(z, 5.9f, 6f);
		Engine.Step(3);
		Assert.Equal(z, splitter.transform.position.z);
		Assert.Same(splitter.m_sndRespawn, splitter.audio.clip);
		Assert.Equal(4, m_manager.transform.childCount);
		for (int i = 0; i < m_manager.transform.childCount; i++)
		{
			ZombieScript copy = m_manager.transform.GetChild(i).GetComponent<ZombieScript>();
			if (copy == splitter) continue;
			Assert.Equal(40f, copy.Energy);
			Assert.InRange(copy.transform.position.x, -0.3f, 0.3f);
			Assert.InRange(copy.transform.position.z, z - 0.3f, z + 0.3f);
		}

		Engine.Step(120);
		Assert.Equal(END_LINE, splitter.transform.position.z);
		Assert.Equal(4, m_manager.transform.childCount);
		Assert.Empty(m_errors);
	}

	// A melee weapon's swing (StartFire, as FpsManagerScript's fire key sends it) head-shots for 500
	// every shown zombie nearer than its reach in z (knife and bat 6, sword 8), leaving farther and
	// hidden ones alone, and plays its swing; the swing's animation event (GunAnimationScript's
	// DefaultAnimation, sent here) brings the weapon back to its ready animation.
	[Theory]
	[InlineData(typeof(ArmyKnifeScript), 6f, "FPS_Army Knife_shot1", "FPS_Army Knife_ready")]
	[InlineData(typeof(BaseballBatScript), 6f, "FPS_Baseballbat_shot1", "FPS_Baseballbat_ready")]
	[InlineData(typeof(JapanSwordScript), 8f, "FPS_japanesesword_shot", "FPS_japanesesword_ready")]
	public void MeleeSwingKillsTheShownZombiesWithinItsReach(Type weaponType, float reach, string swing, string ready)
	{
		Scene();
		ZombieScript near = Minion(reach - 0.5f);
		ZombieScript far = Minion(reach + 0.5f);
		ZombieScript hidden = Minion(reach - 1f, 60f);
		GameObject gun = Child(m_player, "Gun");
		gun.SetActive(false);
		gun.AddComponent<AudioSource>();
		GameObject model = Child(gun, "Model", typeof(Animation), typeof(GunAnimationScript));
		model.animation[ready].wrapMode = WrapMode.Loop;
		dynamic weapon = gun.AddComponent(weaponType);
		weapon.m_objAnimation = model;
		weapon.m_aniSwordEffect = Child(gun, "Effect", typeof(Animation)).animation;
		gun.SetActive(true);
		Engine.Step(2);
		Assert.True(model.animation.IsPlaying(ready));

		gun.SendMessage("StartFire", FireRateMode.AUTO_SHOT);

		Assert.True(model.animation.IsPlaying(swing));
		Assert.True(near.GetDead());
		Assert.True(near.animation.IsPlaying("headshot_die"));
		Assert.Equal(100f, far.Energy);
		Assert.Equal(100f, hidden.Energy);
		Engine.Step();
		model.SendMessage("DefaultAnimation");
		Assert.True(model.animation.IsPlaying(ready));
		Assert.Empty(m_errors);
	}

	// A small zombie's kill is reported as a combo head shot, which the manager counts without its
	// head-shot sound; a plain zombie's head-shot kill plays it.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SmallZombieKillIsReportedAsAComboHeadShot(bool small)
	{
		Scene();
		Action<ZombieScript> prefab = p =>
		{
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
			p.m_fTempSpeed = 100f;
			ZombieSmallScript dog = p as ZombieSmallScript;
			if (dog != null) dog.m_arrSndDogDie = new AudioClip[] { new AudioClip() };
		};
		ZombieScript zombie = small ? Zombie<ZombieSmallScript>(6f, -1f, prefab) : Zombie<ZombieScript>(6f, -1f, prefab);
		Engine.Step(2);

		GunHeadShot(zombie, 100f);
		Engine.Step(7);

		Assert.Equal("1", m_kills.text);
		Assert.Equal(!small, m_manager.audio.clip == m_manager.m_sndHeadShot);
		Assert.Empty(m_errors);
	}

	// A weapon thrower at the line attacks; its attack animation's event (Throw, sent here whenever the
	// attack was started) throws its weapon from where it stands, shown unless the zombies are hidden
	// (ZombieView sends View(true)).
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ThrowerThrowsItsWeaponFromWhereItStands(bool zombiesHidden)
	{
		Scene();
		GameObject axe = new GameObject("Axe", typeof(MeshRenderer), typeof(MissileScript));
		axe.tag = "Weapon";
		axe.GetComponent<MissileScript>().enabled = false;		// a prefab: inert
		ZombieThrowScript thrower = Zombie<ZombieThrowScript>(6f, -1f, p =>
		{
			p.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
			p.m_fTempSpeed = 0.5f;
			p.m_objWeapon = axe;
			p.m_fTargetAttackTime = 1f;
		});
		thrower.SendMessage("View", zombiesHidden);

		Assert.True(StepUntil(() => thrower.animation.IsPlaying("attack"), 1f));
		thrower.SendMessage("Throw");

		GameObject[] weapons = GameObject.FindGameObjectsWithTag("Weapon");
		Assert.Equal(2, weapons.Length);
		GameObject thrown = weapons[0] == axe ? weapons[1] : weapons[0];
		Assert.Equal(thrower.transform.position, thrown.transform.position);
		Assert.Equal(!zombiesHidden, thrown.renderer.enabled);
		Assert.Empty(m_errors);
	}
}
