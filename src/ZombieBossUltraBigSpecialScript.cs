/*
 * Runs a single boss enemy that wanders inside a fixed box, periodically picks one of three
 * attacks, and keeps spawning minions while it is not exposed. Update calls a swappable per-frame
 * delegate, UpdateMove, which starts as Move and is reassigned step by step through each attack's
 * chain until SetUpdateMove returns it to wandering. SetDamage links two states: while the weak
 * point is shown and head shots count, LateUpdate stops spawning, and closing the window resumes
 * it. Damage and HeadShot lower Energy and the on-screen gauge, and ProcessDie damages every
 * visible child of the manager before the death animation plays.
 */
using System;
using UnityEngine;

public class ZombieBossUltraBigSpecialScript : ZombieScript
{
	/// <summary>
	/// Signature of the per-frame step that UpdateMove points to; the target method changes as an
	/// attack advances.
	/// </summary>
	private delegate void ProcessMove();

	/// <summary>
	/// Chosen in SetAttack; TargetShow also uses it to pick which ArrAttackCount entry to load.
	/// </summary>
	private enum BossUltraATTACK
	{
		ATTACK_1,
		ATTACK_2,
		ATTACK_3
	}

	/// <summary>
	/// True while the weak point is open; HeadShot ignores every hit otherwise.
	/// </summary>
	private bool m_bBossDamage;

	/// <summary>
	/// Weak-point hits needed to cancel each attack, indexed by attack (ATTACK_1 to ATTACK_3),
	/// unlike the per-level arrays below, which SetElement always reads at index 2.
	/// </summary>
	public int[] ArrAttackCount = new int[]
	{
		5,
		5,
		3
	};

	/// <summary>
	/// Seconds between spawns for each of the three respawn lists, indexed by list rather than by
	/// level.
	/// </summary>
	public float[] ArrRespawnTime = new float[]
	{
		1f,
		1f,
		1f
	};

	/// <summary>
	/// Base health per level before UpgradeBossEnergy scales it by difficulty.
	/// </summary>
	public float[] ArrEnergy = new float[]
	{
		1500f,
		1800f,
		2100f
	};

	public float[] ArrMoveSpeed_Width = new float[]
	{
		0.5f,
		0.8f,
		1.1f
	};

	public float[] ArrMoveSpeed_Deep = new float[]
	{
		3f,
		4.5f,
		6f
	};

	/// <summary>
	/// Forward speed of the dashes in attacks 1 and 3; the Deep speed is also used for the retreat
	/// in attack 3.
	/// </summary>
	public float[] ArrMoveSpeed_Dash = new float[]
	{
		13f,
		15f,
		17f
	};

	/// <summary>
	/// Seconds of wandering, measured by m_fTime, before Move calls SetAttack.
	/// </summary>
	public float[] ArrMovingTime = new float[]
	{
		10f,
		10f,
		10f
	};

	/// <summary>
	/// How long the weak point stays open before the attack lands; the wait arrays below work the
	/// same way.
	/// </summary>
	public float[] ArrAttck1WaitTime = new float[]
	{
		4f,
		3f,
		2f
	};

	public float[] ArrAttck2WaitTime = new float[]
	{
		4f,
		3f,
		2f
	};

	public float[] ArrAttck3WaitTime = new float[]
	{
		4f,
		3f,
		2f
	};

	public float[] ArrAttack1Damage = new float[]
	{
		80f,
		120f,
		160f
	};

	public float[] ArrAttack2Damage = new float[]
	{
		25f,
		30f,
		45f
	};

	public float[] ArrAttack3Damage = new float[]
	{
		50f,
		60f,
		70f
	};

	/// <summary>
	/// Seconds the red hit flash lasts in ViewDamage.
	/// </summary>
	private float m_fDamageTime = 0.5f;

	public string m_strAniFail;

	/// <summary>
	/// Weak-point object created in Awake and parented to the boss; TargetHide and TargetShow
	/// toggle its layer and renderers.
	/// </summary>
	private GameObject m_obtTarget;

	private float m_fCalulateTime;

	private GameObject[] m_arrRespawnList_1;

	private GameObject[] m_arrRespawnList_2;

	private GameObject[] m_arrRespawnList_3;

	public GameObject[] m_arrRespawnType_1;

	public GameObject[] m_arrRespawnType_2;

	public GameObject[] m_arrRespawnType_3;

	/// <summary>
	/// Seconds since each list last spawned; it keeps growing even while spawning is off.
	/// </summary>
	private float[] m_fRespawnTime = new float[3];

	/// <summary>
	/// SetElement replaces this with a reference to ArrRespawnTime itself, so later edits to that
	/// array also change these limits.
	/// </summary>
	private float[] m_fTargetRespawnTime = new float[3];

	private GameObject m_objHpGage;

	private float m_fGaugeSize;

	/// <summary>
	/// Energy after difficulty scaling, captured in Start; SetGauge divides by it.
	/// </summary>
	private float m_fTotalHp;

	public AudioClip[] m_arrBossIn;

	public AudioClip[] m_arrBossOut;

	public GameObject m_objWeakPoint;

	/// <summary>
	/// Spawn position; its z is the far bound for random wander targets.
	/// </summary>
	private Vector3 m_vecFirstPos;

	private Vector3 m_vMoveTarget;

	private float m_fMoveSpeed_Width;

	private float m_fMoveSpeed_Deep;

	private float m_fMoveSpeed_Dash;

	private bool m_bRespawn;

	private int m_iAttackCount;

	private float m_fMovingTime;

	private float m_fAttack1WaitTime;

	private float m_fAttack2WaitTime;

	private float m_fAttack3WaitTime;

	private float m_fAttack1Damage;

	private float m_fAttack2Damage;

	private float m_fAttack3Damage;

	/// <summary>
	/// Sign (+1 or -1) of travel toward m_vMoveTarget on each axis, fixed when MoveRand picks the
	/// target.
	/// </summary>
	private float m_fDirX;

	private float m_fDirZ;

	private ZombieBossUltraBigSpecialScript.BossUltraATTACK m_eAttack;

	/// <summary>
	/// Every renderer under the weak point, its own included, used as a countdown that TargetView
	/// switches off piece by piece.
	/// </summary>
	private Renderer[] m_arrTargetTimer;

	/// <summary>
	/// Current per-frame behaviour, called from Update once the boss is visible and alive.
	/// </summary>
	private ZombieBossUltraBigSpecialScript.ProcessMove UpdateMove;

	public override void Awake()
	{
		base.Awake();
		// Created here in Awake so that Start and Show, which both call TargetHide, always find
		// it.
		this.m_obtTarget = (GameObject)UnityEngine.Object.Instantiate(this.m_objWeakPoint);
		this.m_obtTarget.transform.parent = transform;
		this.m_obtTarget.transform.localPosition = default(Vector3);
		// A higher render queue draws the weak point after materials left at the original queue.
		this.m_obtTarget.renderer.material.renderQueue++;
		this.m_arrTargetTimer = this.m_obtTarget.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			this.m_arrTargetTimer[i].sharedMaterial = this.m_obtTarget.renderer.material;
			this.m_arrTargetTimer[i].material.renderQueue++;
		}
		this.TargetHide();
	}

	private void SetScript(bool bOn)
	{
	}

	private void Quake()
	{
		this.m_sUser.QuakeShake();
	}

	private void Shake()
	{
		this.m_sUser.BossUltraBigShake(0);
	}

	public override void Start()
	{
		// Captured before any movement so MoveRand's depth range stays anchored to the spawn
		// point.
		this.m_vecFirstPos = transform.position;
		this.m_cColor = this.m_sprite.color;
		this.DefaultAnimation();
		this.m_bRespawn = true;
		this.SetDamage(false);
		this.SetElement();
		this.SetUpdateMove();
		this.TargetHide();
		this.MoveRand();
		// The gauge is found by name in the scene, and its starting width is treated as full
		// health.
		this.m_objHpGage = GameObject.Find("BossGuage").gameObject;
		this.m_fGaugeSize = this.m_objHpGage.transform.localScale.x;
		// Must come after SetElement so the total includes the difficulty scaling.
		this.m_fTotalHp = this.Energy;
	}

	private void SetElement()
	{
		// The level is fixed, so every stat comes from the last array entry: e.g. 2100 base
		// energy, dash speed 17 and 2 s attack waits.
		int iLevel = 2;
		this.m_arrRespawnList_1 = this.m_arrRespawnType_1;
		this.m_arrRespawnList_2 = this.m_arrRespawnType_2;
		this.m_arrRespawnList_3 = this.m_arrRespawnType_3;
		this.m_fTargetRespawnTime = this.ArrRespawnTime;
		this.m_fMovingTime = this.ArrMovingTime[iLevel];
		this.Energy = this.ArrEnergy[iLevel];
		this.UpgradeBossEnergy();
		this.m_fMoveSpeed_Width = this.ArrMoveSpeed_Width[iLevel];
		this.m_fMoveSpeed_Deep = this.ArrMoveSpeed_Deep[iLevel];
		this.m_fMoveSpeed_Dash = this.ArrMoveSpeed_Dash[iLevel];
		this.m_fAttack1WaitTime = this.ArrAttck1WaitTime[iLevel];
		this.m_fAttack2WaitTime = this.ArrAttck2WaitTime[iLevel];
		this.m_fAttack3WaitTime = this.ArrAttck3WaitTime[iLevel];
		this.m_fAttack1Damage = this.ArrAttack1Damage[iLevel];
		this.m_fAttack2Damage = this.ArrAttack2Damage[iLevel];
		this.m_fAttack3Damage = this.ArrAttack3Damage[iLevel];
	}

	protected void UpgradeBossEnergy()
	{
		float fEnergy = this.Energy;
		// Adds the manager's difficulty factor as a fraction, then floors: with 2100 and a factor
		// of 0.25, Energy becomes 2625.
		this.Energy = fEnergy + fEnergy * this.m_objZombieManager.DifficultyEnergy();
		this.Energy = Mathf.Floor(this.Energy);
	}

	private void SetUpdateMove()
	{
		// Resetting m_fTime restarts the wander countdown that Move compares with m_fMovingTime.
		this.m_fTime = 0f;
		this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.Move);
	}

	protected void TargetHide()
	{
		this.m_obtTarget.renderer.enabled = false;
		// Layer 2 is Unity's Ignore Raycast layer, so shots pass through the hidden weak point;
		// TargetShow moves it back to layer 0.
		this.m_obtTarget.layer = 2;
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			this.m_arrTargetTimer[i].enabled = false;
		}
	}

	protected void TargetShow()
	{
		this.m_obtTarget.renderer.enabled = true;
		this.m_obtTarget.layer = 0;
		// Restarting m_fTime makes the attack wait and TargetView's countdown run from the moment
		// the weak point opens.
		this.m_fTime = 0f;
		// Loads how many head shots cancel the current attack: 5, 5 or 3 with the defaults.
		if (this.m_eAttack == ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_1)
		{
			this.m_iAttackCount = this.ArrAttackCount[0];
		}
		else if (this.m_eAttack == ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_2)
		{
			this.m_iAttackCount = this.ArrAttackCount[1];
		}
		else
		{
			this.m_iAttackCount = this.ArrAttackCount[2];
		}
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			this.m_arrTargetTimer[i].enabled = true;
		}
	}

	private void Respawn(int iType)
	{
		// Picks a random prefab from list iType (0, 1, or any other value for list 3). The
		// prefab's y and z are kept, but x comes from the boss, clamped to ±0.75: a boss at x =
		// 1.1 spawns at 0.75.
		GameObject original;
		if (iType == 0)
		{
			original = this.m_arrRespawnList_1[UnityEngine.Random.Range(0, this.m_arrRespawnList_1.Length)];
		}
		else if (iType == 1)
		{
			original = this.m_arrRespawnList_2[UnityEngine.Random.Range(0, this.m_arrRespawnList_2.Length)];
		}
		else
		{
			original = this.m_arrRespawnList_3[UnityEngine.Random.Range(0, this.m_arrRespawnList_3.Length)];
		}
		Vector3 position = original.transform.position;
		position.x = transform.position.x;
		if (0.75f < position.x)
		{
			position.x = 0.75f;
		}
		if (-0.75f > position.x)
		{
			position.x = -0.75f;
		}
		// Parenting to the manager is what lets ProcessDie find the minions later.
		GameObject objZombie = (GameObject)UnityEngine.Object.Instantiate(original, position, original.transform.rotation);
		objZombie.transform.parent = this.m_objZombieManager.transform;
		objZombie.SendMessage("SetManager", this.m_objZombieManager);
		objZombie.SendMessage("SetiD", 1);
		objZombie.SendMessage("SetMove", this.m_zMove);
		objZombie.SendMessage("SetUser", this.m_objUser);
		objZombie.SendMessage("ViewProcess");
		// Tells the manager that one more zombie is live.
		this.m_objZombieManager.SendMessage("RespawnZombie", 1);
	}

	public override void Show()
	{
		base.Show();
		int iRand = UnityEngine.Random.Range(0, this.m_arrBossIn.Length);
		audio.clip = this.m_arrBossIn[iRand];
		audio.Play();
		// Keeps the weak point closed when the boss first appears.
		this.TargetHide();
	}

	private void SetGauge()
	{
		// The bar scales linearly: at 1575 of 3150 energy it is half its starting width.
		float fRate = this.Energy / this.m_fTotalHp;
		Vector3 localScale = this.m_objHpGage.transform.localScale;
		localScale.x = this.m_fGaugeSize * fRate;
		this.m_objHpGage.transform.localScale = localScale;
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		float deltaTime = Time.deltaTime;
		// Three independent timers, one per respawn list. Time keeps building while m_bRespawn is
		// false, so when a weak-point window closes, any list past its limit spawns on the very
		// next frame.
		for (int i = 0; i < 3; i++)
		{
			this.m_fRespawnTime[i] += deltaTime;
			if (this.m_bRespawn && this.m_fRespawnTime[i] > this.m_fTargetRespawnTime[i])
			{
				this.Respawn(i);
				this.m_fRespawnTime[i] = 0f;
			}
		}
	}

	protected void SetDamage(bool bDamage)
	{
		// Exposure and spawning exclude each other: opening the window stops spawns and closing it
		// resumes them.
		this.m_bBossDamage = bDamage;
		this.m_bRespawn = !bDamage;
		if (this.m_bBossDamage)
		{
			this.TargetShow();
		}
		else
		{
			this.TargetHide();
		}
	}

	private void SetSpeed(float fSpeed)
	{
	}

	public override void ProcessDie(bool bHead)
	{
		// The guard makes death run once, even though both Damage and HeadShot can reach here.
		if (0f >= this.Energy && !this.m_bDie)
		{
			this.Energy = 0f;
			this.SetGauge();
			this.m_bDie = true;
			int iRand = UnityEngine.Random.Range(0, this.m_arrBossOut.Length);
			audio.clip = this.m_arrBossOut[iRand];
			audio.Play();
			this.EndDamageView();
			this.TargetHide();
			animation.Play("Zombie_big_die");
			this.m_bRespawn = false;
			// Every child of the manager whose OnHide is false receives Damage(10000).
			for (int i = 0; i < this.m_objZombieManager.transform.GetChildCount(); i++)
			{
				GameObject objChild = this.m_objZombieManager.transform.GetChild(i).gameObject;
				ZombieScript sZombie = objChild.GetComponent("ZombieScript") as ZombieScript;
				if (!sZombie.OnHide())
				{
					sZombie.Damage(10000f);
				}
			}
			// DeadBoss empties the gauge and makes the boss ignore raycasts; Update then waits in
			// UpdateDie for the death animation.
			this.DeadBoss();
		}
	}

	public override void ViewDamage()
	{
		if (this.m_bDamage)
		{
			// Accumulates time since the hit; after m_fDamageTime (0.5 s) the flash ends and the
			// stored colour returns.
			this.m_fCalulateTime += Time.deltaTime;
			Vector3 offset = this.m_sprite.offset;
			// Each frame the offset shrinks by m_fDamageMoveDecrease × deltaTime and flips sign:
			// with a decrease of 0.6 and a 1/60 s frame, 0.1 becomes -0.09, giving a decaying
			// shake.
			float fMove = Mathf.Abs(offset.x);
			fMove -= Time.deltaTime * this.m_fDamageMoveDecrease;
			if (0f < offset.x)
			{
				fMove *= -1f;
			}
			offset.x = fMove;
			this.m_sprite.SetOffset(offset);
			this.m_sprite.SetColor(Color.red);
			if (this.m_fDamageTime < this.m_fCalulateTime)
			{
				this.m_fCalulateTime = 0f;
				this.EndDamageView();
				this.m_sprite.SetColor(this.m_cColor);
			}
		}
	}

	public void DeadBoss()
	{
		this.m_objHpGage.transform.localScale = Vector3.zero;
		// Uses the same Ignore Raycast layer as the hidden weak point, so the dead boss takes no
		// more shots.
		gameObject.layer = 2;
		if (0 < transform.GetChildCount())
		{
			transform.GetChild(0).gameObject.layer = 2;
		}
		this.m_bDie = true;
	}

	public override void Update()
	{
		// Order matters: the dying boss only waits for its animation, and a hidden boss only
		// checks whether it is time to show itself.
		if (!this.m_bOn)
		{
			return;
		}
		if (this.m_bDie)
		{
			this.UpdateDie();
			return;
		}
		if (this.m_bHide)
		{
			// Stays hidden until the manager's clock passes this boss's view time, then Show
			// reveals it.
			if (this.m_objZombieManager.GetZombieTiem() > this.m_fViewTime)
			{
				this.Show();
			}
			return;
		}
		this.Appearance();
		this.m_fTime += Time.deltaTime;
		this.UpdateMove();
	}

	private void UpdateDie()
	{
		// Once the death animation stops, the boss reports its death to the manager and destroys
		// itself.
		if (!animation.IsPlaying("Zombie_big_die"))
		{
			this.m_objZombieManager.ZombieDead(true, false);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public override bool Damage(float fDamage)
	{
		if (this.m_bDie)
		{
			return false;
		}
		if (this.m_bHide)
		{
			return false;
		}
		// Body hits deal one hundredth of their damage and count even while the weak point is
		// closed: 500 damage removes 5 energy.
		this.Energy -= fDamage * 0.01f;
		this.SetGauge();
		// Only a negative result dies here; exactly 0 plays the hit instead.
		if (0f > this.Energy)
		{
			this.ProcessDie(false);
		}
		else
		{
			this.StartDamage();
			audio.clip = this.sndHitBody;
			audio.Play();
		}
		return true;
	}

	public override void HeadShot(float fDamage)
	{
		// Head shots count only while the weak point is open, and each one uses up one of the hits
		// needed to cancel the attack, whether or not it kills.
		if (!this.m_bBossDamage)
		{
			return;
		}
		this.m_iAttackCount--;
		// Full damage, unlike the 1% taken from body hits.
		this.Energy -= fDamage;
		this.SetGauge();
		this.StartDamage();
		if (0f >= this.Energy)
		{
			this.ProcessDie(true);
		}
		else
		{
			audio.clip = this.sndHitHeadShot;
			audio.Play();
		}
	}

	private void TargetView(float fWaitTime)
	{
		// Number of timer pieces that should be gone by now; e.g. with 4 pieces, 2 s wait and 1 s
		// elapsed, pieces 0 and 1 are turned off.
		int iHideCount = (int)(this.m_fTime / fWaitTime * (float)this.m_arrTargetTimer.Length);
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			if (iHideCount > i)
			{
				if (this.m_arrTargetTimer[i].enabled)
				{
					this.m_arrTargetTimer[i].enabled = false;
				}
			}
		}
	}

	private void Move()
	{
		// Steps toward m_vMoveTarget with separate sideways and depth speeds, clamping to the
		// target on any axis it overshoots. Because the directions were fixed in MoveRand, an axis
		// already past its target snaps there on the next frame.
		Vector3 position = transform.position;
		position.x += this.m_fMoveSpeed_Width * Time.deltaTime * this.m_fDirX;
		position.z += this.m_fMoveSpeed_Deep * Time.deltaTime * this.m_fDirZ;
		bool bEndX = false;
		bool bEndZ = false;
		if (this.m_fDirX == 1f)
		{
			if (position.x > this.m_vMoveTarget.x)
			{
				position.x = this.m_vMoveTarget.x;
				bEndX = true;
			}
		}
		else if (position.x < this.m_vMoveTarget.x)
		{
			position.x = this.m_vMoveTarget.x;
			bEndX = true;
		}
		if (this.m_fDirZ == 1f)
		{
			if (position.z > this.m_vMoveTarget.z)
			{
				position.z = this.m_vMoveTarget.z;
				bEndZ = true;
			}
		}
		else if (position.z < this.m_vMoveTarget.z)
		{
			position.z = this.m_vMoveTarget.z;
			bEndZ = true;
		}
		transform.position = position;
		if (bEndX && bEndZ)
		{
			this.MoveRand();
		}
		// Wandering lasts m_fMovingTime (10 s) from SetUpdateMove, and then an attack starts even
		// in the middle of a path.
		if (this.m_fMovingTime < this.m_fTime)
		{
			this.SetAttack();
		}
	}

	private void MoveRand()
	{
		// Targets lie within x ±0.75 and between the spawn depth and END_ZOMBIE_LINE.
		this.m_vMoveTarget.x = UnityEngine.Random.Range(-0.75f, 0.75f);
		this.m_vMoveTarget.z = UnityEngine.Random.Range(this.m_vecFirstPos.z, END_ZOMBIE_LINE);
		Vector3 position = transform.position;
		// A target at the current coordinate counts as +1, and Move then reaches it at once.
		this.m_fDirX = ((position.x <= this.m_vMoveTarget.x) ? 1f : -1f);
		this.m_fDirZ = ((position.z <= this.m_vMoveTarget.z) ? 1f : -1f);
	}

	private void SetAttack()
	{
		this.m_fTime = 0f;
		// Range(0, 100) yields 0 to 99: 0–2 picks attack 1 (3%), 7–99 attack 2 (93%), and 3–6
		// attack 3 (4%).
		int iRand = UnityEngine.Random.Range(0, 100);
		if (3 > iRand)
		{
			this.m_eAttack = ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_1;
			this.m_fAttackDamage = this.m_fAttack1Damage;
		}
		else if (6 < iRand)
		{
			this.m_eAttack = ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_2;
			this.m_fAttackDamage = this.m_fAttack2Damage;
		}
		else
		{
			this.m_eAttack = ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_3;
			this.m_fAttackDamage = this.m_fAttack3Damage;
		}
		// Attacks 1 and 2 open the weak point at once; attack 3 opens it only after its retreat
		// and dash.
		if (this.m_eAttack == ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_1)
		{
			this.SetDamage(true);
			animation.Play("Zombie_big_attack1ready");
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack1_One);
		}
		else if (this.m_eAttack == ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_2)
		{
			this.SetDamage(true);
			animation.Play("Zombie_big_attack2ready");
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack2_One);
		}
		else if (this.m_eAttack == ZombieBossUltraBigSpecialScript.BossUltraATTACK.ATTACK_3)
		{
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack3_Zero);
			this.DefaultAnimation();
		}
	}

	private void UpdateAttack1_One()
	{
		this.TargetView(this.m_fAttack1WaitTime);
		// Enough head shots during the window cancel the attack: the fail animation plays, and
		// UpdateFail resumes wandering afterwards.
		if (0 >= this.m_iAttackCount)
		{
			animation.Play(this.m_strAniFail);
			this.SetDamage(false);
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateFail);
			return;
		}
		// If the wait runs out first, the window closes and the boss dashes forward.
		if (this.m_fTime > this.m_fAttack1WaitTime)
		{
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack1_Two);
			this.SetDamage(false);
			this.DefaultAnimation();
		}
	}

	private void UpdateAttack1_Two()
	{
		Vector3 position = transform.position;
		if (position.z == END_ZOMBIE_LINE)
		{
			return;
		}
		// Depth falls toward END_ZOMBIE_LINE at dash speed; on arrival it clamps to the line and
		// starts the strike.
		position.z -= this.m_fMoveSpeed_Dash * Time.deltaTime;
		if (END_ZOMBIE_LINE >= position.z)
		{
			position.z = END_ZOMBIE_LINE;
			animation.Play("Zombie_big_attack1");
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack1_Three);
		}
		transform.position = position;
	}

	private void UpdateAttack1_Three()
	{
		if (!animation.IsPlaying("Zombie_big_attack1"))
		{
			// SetUpdateMove resets m_fTime and restarts wandering; the previous target and
			// directions are kept.
			this.SetUpdateMove();
		}
	}

	private void UpdateAttack2_One()
	{
		this.TargetView(this.m_fAttack2WaitTime);
		if (0 >= this.m_iAttackCount)
		{
			animation.Play(this.m_strAniFail);
			this.SetDamage(false);
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateFail);
			return;
		}
		// Besides the wait, the ready animation must have finished before the strike starts.
		if (this.m_fTime > this.m_fAttack2WaitTime && !animation.isPlaying)
		{
			this.SetDamage(false);
			animation.Play("Zombie_big_attack2");
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack2_Two);
		}
	}

	private void UpdateAttack2_Two()
	{
		if (!animation.IsPlaying("Zombie_big_attack2"))
		{
			this.SetUpdateMove();
		}
	}

	private void UpdateAttack3_Zero()
	{
		Vector3 position = transform.position;
		// Retreats at depth speed until z reaches 13, then switches to the dash.
		if (position.z == 13f)
		{
			return;
		}
		position.z += this.m_fMoveSpeed_Deep * Time.deltaTime;
		if (13f <= position.z)
		{
			position.z = 13f;
			animation.Play("Zombie_big_dash");
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack3_One);
		}
		transform.position = position;
	}

	private void UpdateAttack3_One()
	{
		Vector3 position = transform.position;
		if (position.z == END_ZOMBIE_LINE)
		{
			return;
		}
		position.z -= this.m_fMoveSpeed_Dash * Time.deltaTime;
		if (END_ZOMBIE_LINE >= position.z)
		{
			position.z = END_ZOMBIE_LINE;
			animation.Play("Zombie_big_attack3ready");
			this.SetDamage(true);
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack3_Two);
			this.m_fTime = 0f;
		}
		transform.position = position;
	}

	private void UpdateAttack3_Two()
	{
		this.TargetView(this.m_fAttack3WaitTime);
		if (0 >= this.m_iAttackCount)
		{
			animation.Play(this.m_strAniFail);
			this.SetDamage(false);
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateFail);
		}
		// Strikes once the wait has passed and no animation is playing.
		if (this.m_fTime > this.m_fAttack3WaitTime && !animation.isPlaying)
		{
			this.SetDamage(false);
			animation.Play("Zombie_big_attack3");
			this.UpdateMove = new ZombieBossUltraBigSpecialScript.ProcessMove(this.UpdateAttack3_Three);
		}
	}

	private void UpdateFail()
	{
		// Waits for m_strAniFail to finish before going back to Move.
		if (!animation.IsPlaying(this.m_strAniFail))
		{
			this.SetUpdateMove();
		}
	}

	private void UpdateAttack3_Three()
	{
		// Ends the same way as the other attacks: back to wandering with m_fTime reset.
		if (!animation.IsPlaying("Zombie_big_attack3"))
		{
			this.SetUpdateMove();
		}
	}
}
