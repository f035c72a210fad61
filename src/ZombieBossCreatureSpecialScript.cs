/*
 * Drives a boss enemy that hops around at random, keeps spawning zombies from three prefab lists,
 * and now and then stops to use one of two attacks. Update runs the step method held in the
 * UpdateMove delegate, and each step swaps in the next one, so the delegate acts as the state
 * machine. UpdateWait, JumpUp and UpdateJump loop until m_fMovingTime has passed. SetAttack then
 * enters the attack 1 or attack 2 chain, which ends in UpdateFail or a finished attack and goes
 * back to hopping through SetUpdateMove. m_fTime is the clock these phases share, and it is reset
 * when a phase changes. During each attack's wind-up, SetDamage(true) shows a weak-point target
 * and pauses spawning; headshots on it drain both Energy and the attack's hit budget, and an empty
 * budget makes the attack fail.
 */
using UnityEngine;
using System.Collections;

// 화성, 보스 Workout Monster
public class ZombieBossCreatureSpecialScript : ZombieScript 
{
	/// <summary>
	/// The two attacks that SetAttack chooses between by a weighted roll: attack 1 opens its weak
	/// point in place, while attack 2 first leaps to END_ZOMBIE_LINE.
	/// </summary>
	private enum BossCreatureATTACK
	{
		CREATURE_ATTACK_1,
		CREATURE_ATTACK_2,
	}
	
	// 점프관련 Variables
	private bool m_bJump;
	public float GRAVITY = 4f;
	/// <summary>
	/// Seconds the red hit flash and shake last in ViewDamage before the sprite color is restored.
	/// </summary>
	private float m_fDamageTime = 0.5f;

	// 좀비 소환정보
	public float[] ArrRespawnTime = new float[]{1f, 1f, 1f};
	/// <summary>
	/// True only during an attack wind-up; HeadShot ignores hits while it is false.
	/// </summary>
	private bool m_bBossDamage;


	// 몬스터 정보
	public float fJumpTime = 0.5f;
	public float fDistanceUp = 1.4f;
	private GameObject m_obtTarget;
	/// <summary>
	/// Per-level tables; SetElement always reads index 2, so each needs at least three entries.
	/// </summary>
	public float[] ArrEnergy = new float[]{500f, 750f, 1000f};
	public float[] ArrMovingTime = new float[]{10f, 10f, 10f};
	public float[] ArrAttck1_WaitTime = new float[]{3f, 3f, 3f};
	public float[] ArrAttck2_WaitTime = new float[]{3f, 3f, 3f};
	public int[] ArrAttck1_AttackCount = new int[]{10, 10, 10};
	public int[] ArrAttck2_AttackCount = new int[]{10, 10, 10};
	public float fNormalJump = 4f;

	/// <summary>
	/// Per-level attack weights: x for attack 1, y for attack 2.
	/// </summary>
	public Vector2[] ArrAttack;

	// Random Moving
	public float m_fMoveSpeed_Width = 0.5f;
	/// <summary>
	/// Overwritten by MoveRand on every hop, so the boss covers the distance to its random target
	/// in fJumpTime.
	/// </summary>
	public float m_fMoveSpeed_Deep = 4f;
	
	private float m_fCalulateTime;

	private bool m_bRespawn;

	/// <summary>
	/// Lists that Respawn picks from; each must be non-empty, because Random.Range(0, 0) returns 0
	/// and indexing an empty array throws.
	/// </summary>
	private GameObject[] m_arrRespawnList_1;
	private GameObject[] m_arrRespawnList_2;
	private GameObject[] m_arrRespawnList_3;
	
	public GameObject[] m_arrRespawnType_1;
	public GameObject[] m_arrRespawnType_2;
	public GameObject[] m_arrRespawnType_3;
	
	
	/// <summary>
	/// Per-type time elapsed since the last spawn of that type.
	/// </summary>
	private float[] m_fRespawnTime = new float[3];
	private float[] m_fTargetRespawnTime = new float[3];

	private int m_iAttack1_Count;
	private int m_iAttack2_Count;
	
	private GameObject m_objHpGage;
	/// <summary>
	/// Full-health width of the gauge, scaled by Energy / m_fTotalHp in SetGauge.
	/// </summary>
	private float m_fGaugeSize;
	
	private float[] m_arrAttackRate = new float[]{50f, 50f};	// 공격 확율
	private float m_fTotalHp;
	
	private float m_fMovingTime;
	
	private int m_iAttackCount;
	private float m_fAttack1_Time = 3f;
	private float m_fAttack2_Time = 3f;
	private float m_fVerticalSpeed;
	
	/// <summary>
	/// Renderers of the weak point and its children; TargetView switches them off one by one as a
	/// countdown.
	/// </summary>
	private Renderer[] m_arrTargetTimer;

	public AudioClip[] m_arrBossIn;
	public AudioClip[] m_arrBossOut;
	/// <summary>
	/// Creates one weak-point object under the boss, makes every renderer in it share its material,
	/// and raises the render queue by one so it draws later; it starts hidden.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		m_obtTarget = (GameObject)GameObject.Instantiate(m_objWeakPoint);
		m_obtTarget.transform.parent = transform;
		m_obtTarget.transform.localPosition = Vector3.zero;
		m_obtTarget.renderer.material.renderQueue++;
		
		m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < m_arrTargetTimer.Length; ++i)
		{
			m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
			m_arrTargetTimer[i].material.renderQueue++;
		}
		
		TargetHide();
		
	}

	public GameObject m_objWeakPoint;
	Vector3 m_vecFirstPos;

	void SetScript(bool bOn)
	{

	}

	/// <summary>
	/// m_vecFirstPos is the ground height and the near edge of the z range for every jump, so it
	/// must be read before any movement. m_fTotalHp is read after SetElement has applied the
	/// upgraded Energy, so the gauge starts full.
	/// </summary>
	public override void Start()
	{
		m_vecFirstPos = transform.position;
		
		// First Setting
		m_cColor = m_sprite.color;
		DefaultAnimation();
		
		m_bJump = true;
		m_bRespawn = true;
		m_bUp = false;
		SetDamage(false);
		
		SetElement();
		
		m_fTime = 0f;
		// The first state is UpdateWait, which starts the hop cycle.
		UpdateMove = new ProcessMove(UpdateWait);
		TargetHide();
		
		// Hp Gauge 설정
		MoveRand();
		m_objHpGage = GameObject.Find("BossGuage").gameObject;
		m_fGaugeSize = m_objHpGage.transform.localScale.x;
		m_fTotalHp = Energy;
		
	}
	void SetElement()
	{
		int level = 2;
		m_arrRespawnList_1 = m_arrRespawnType_1;
		m_arrRespawnList_2 = m_arrRespawnType_2;
		m_arrRespawnList_3 = m_arrRespawnType_3;
		m_fTargetRespawnTime = ArrRespawnTime;
		m_fMovingTime = ArrMovingTime[level];
		Energy = ArrEnergy[level];
		UpgradeBossEnergy();
		m_arrAttackRate[0] = ArrAttack[level].x;
		m_arrAttackRate[1] = ArrAttack[level].y;
		m_fAttack1_Time = ArrAttck1_WaitTime[level];
		m_fAttack2_Time = ArrAttck2_WaitTime[level];
		m_iAttack1_Count = ArrAttck1_AttackCount[level];
		m_iAttack2_Count = ArrAttck2_AttackCount[level];
	}
	protected void UpgradeBossEnergy()
	{
		// Example: a base of 1000 with a difficulty value of 0.5 gives 1500.
		float fSubEnergy = m_objZombieManager.DifficultyEnergy();
		Energy *= 1f + fSubEnergy;
		Energy = Mathf.Floor(Energy);
	}

	delegate void ProcessMove();
	ProcessMove UpdateMove;
	private void SetUpdateMove()
	{
		m_fTime = 0f;
		UpdateMove = new ProcessMove(UpdateJump);
	}

	bool m_bUp;
	protected void TargetHide()
	{
		// Layer 2 is Unity's Ignore Raycast layer, so a hidden target cannot be hit by raycasts;
		// TargetShow puts it back on the Default layer 0.
		m_obtTarget.renderer.enabled = false;
		m_obtTarget.layer = 2;
		for (int i = 0; i < m_arrTargetTimer.Length; ++i)
		{
			m_arrTargetTimer[i].enabled = false;
		}
	}

	protected void TargetShow()
	{
		m_obtTarget.renderer.enabled = true;
		m_obtTarget.layer = 0;
		m_fTime = 0f;
		// The hit budget depends on which attack is winding up, so m_eAttack must be set before
		// SetDamage(true) is called.
		if (BossCreatureATTACK.CREATURE_ATTACK_1 == m_eAttack)
		{
			m_iAttackCount = m_iAttack1_Count;
		}
		else
		{
			m_iAttackCount = m_iAttack2_Count;
		}
		for (int i = 0; i < m_arrTargetTimer.Length; ++i)
		{
			m_arrTargetTimer[i].enabled = true;
		}
	}

	float m_fUpY;
	float m_fUpSpeed;
	/// <summary>
	/// Runs once per hop after a 0.2 s pause. UpdateWait cleared m_bJump, so Update does not run
	/// the state again until this coroutine sets it back.
	/// </summary>
	private IEnumerator JumpUp()
	{
		yield return new WaitForSeconds(0.2f);
		// m_fTime is not reset between hops, so after m_fMovingTime seconds of hopping the next
		// pause turns into an attack.
		if (m_fMovingTime < m_fTime)
		{
			m_bJump = true;
			SetAttack();
		}
		else
		{
			m_fVerticalSpeed = fNormalJump;
			if (!GetDead())
			{
				m_bJump = true;
				
				m_bUp = false;
				fJumpTime = Random.Range(0.6f, 0.9f);
				// A speed of 2·height/time makes the rise and the fall each last half the jump.
				// Example: fJumpTime 0.8 and a factor of 1.5 give a height of 1.2 and a speed of
				// 3, so 0.4 s up and 0.4 s down.
				fDistanceUp = fJumpTime * Random.Range(1f, 2f);
				m_fUpY = m_vecFirstPos.y + fDistanceUp;
				m_fUpSpeed = (fDistanceUp * 2f) / fJumpTime;
				
				// Called after fJumpTime is chosen, because MoveRand divides by it to set the
				// horizontal speeds.
				MoveRand();
	
				UpdateMove = new ProcessMove(this.UpdateJump);
				animation.Play(m_strAniMove);
			}
		}
	}

	/// <summary>
	/// Spawns a random prefab from the list for iType, where any value other than 0 or 1 uses the
	/// third list. The spawn uses the prefab's own position but the boss's x, clamped to
	/// -0.75..0.75; a boss at x 1.1 spawns at 0.75. The clone is parented to the zombie manager and
	/// set up by messages before the manager is told about it.
	/// </summary>
	private void Respawn(int iType)
	{
		GameObject obt;
		if (0 == iType)
		{
			obt = m_arrRespawnList_1[Random.Range(0, m_arrRespawnList_1.Length)];
		}
		else if (1 == iType)
		{
			obt = m_arrRespawnList_2[Random.Range(0, m_arrRespawnList_2.Length)];
		}
		else
		{
			obt = m_arrRespawnList_3[Random.Range(0, m_arrRespawnList_3.Length)];
		}
		Vector3 vec = obt.transform.position;
		vec.x = transform.position.x;
		if (0.75f < vec.x)
		{
			vec.x = 0.75f;
		}
		if (-0.75f > vec.x)
		{
			vec.x = -0.75f;
		}

		GameObject objZombie = (GameObject)GameObject.Instantiate(obt, vec, obt.transform.rotation);
		objZombie.transform.parent = m_objZombieManager.transform;
		objZombie.SendMessage("SetManager", m_objZombieManager);
		objZombie.SendMessage("SetiD", 1);
		objZombie.SendMessage("SetMove", m_zMove);
		objZombie.SendMessage("SetUser", m_objUser);
		objZombie.SendMessage("ViewProcess");

		
		m_objZombieManager.SendMessage("RespawnZombie", 1);
	}

	public override void Show()
	{
		base.Show();
		// Show Sound
		int iRand = Random.Range(0, m_arrBossIn.Length);
		audio.clip = m_arrBossIn[iRand];
		audio.Play();
		TargetHide();
	}

	void SetGauge()
	{
		// Example: Energy 750 of 1500 halves the gauge width.
		float fGauge = Energy / m_fTotalHp;
		Vector3 vec = m_objHpGage.transform.localScale;
		vec.x = m_fGaugeSize * fGauge;
		m_objHpGage.transform.localScale = vec;
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		float fTime = Time.deltaTime;

		// Each type has its own timer. The timers keep running while spawning is paused, so any
		// type that came due during a wind-up spawns on the first frame after it ends.
		for (int i = 0; i < 3; i++)
		{
			m_fRespawnTime[i] += fTime;
			if (m_bRespawn && m_fRespawnTime[i] > m_fTargetRespawnTime[i])
			{
					Respawn(i);
					m_fRespawnTime[i] = 0f;					
			}
		}

	}

	protected void SetDamage(bool bDamage)
	{
		m_bBossDamage = bDamage;
		// Vulnerability and spawning exclude each other: no zombies arrive while the weak point is
		// up.
		m_bRespawn = !bDamage;
		if (m_bBossDamage)
		{
			TargetShow();	
		}
		else
		{
			TargetHide();	
		}
	}

	void SetSpeed(float fSpeed)
	{
	}

	/// <summary>
	/// The body runs only once, because m_bDie blocks repeats. It empties the gauge, plays a random
	/// exit sound, and deals 10000 damage to every visible child of the zombie manager, so each
	/// child must carry a ZombieScript. The boss itself is removed later in UpdateDie, after the
	/// death animation.
	/// </summary>
	public override void ProcessDie(bool bHead)
	{
        if (0f >= Energy && !m_bDie)
		{
			Energy = 0f;
			SetGauge();
			m_bDie = true;
			int iRand = Random.Range(0, m_arrBossOut.Length);
			audio.clip = m_arrBossOut[iRand];
			audio.Play();
			EndDamageView();
			TargetHide();
			
			animation.Play("Zombie_creature_die1");
			
			m_bRespawn = false;
			for (int i=0;i<m_objZombieManager.transform.GetChildCount(); ++i)
			{
				GameObject obt = m_objZombieManager.transform.GetChild(i).gameObject;
				ZombieScript zombie = obt.GetComponent("ZombieScript") as ZombieScript;
				if (!zombie.OnHide())
				{
					zombie.Damage(10000f);
				}
			}
			DeadBoss();
		}
	}
	
	/// <summary>
	/// Moving the boss and its first child to layer 2 stops further raycast hits.
	/// </summary>
	public void DeadBoss()
	{
		// Hp Gauge 해제
		m_objHpGage.transform.localScale = Vector3.zero;
		// 보스 콜라이더 해제
		gameObject.layer = 2;
		// 몬스터 헬스바 콜라이더 해제
		if (0 < transform.GetChildCount())
		{
			transform.GetChild(0).gameObject.layer = 2;
		}
		m_bDie = true;
	}

	/// <summary>
	/// While the hit effect is active, the sprite offset shrinks by m_fDamageMoveDecrease per
	/// second and flips sign every frame, which gives a fading shake. The sprite stays red until
	/// m_fDamageTime has passed.
	/// </summary>
	public override void ViewDamage()
	{
		if (m_bDamage)
		{
			m_fCalulateTime += Time.deltaTime;
			Vector3 vec = m_sprite.offset;
			float fOffsetX = Mathf.Abs(vec.x);
			fOffsetX -= Time.deltaTime * m_fDamageMoveDecrease;
			if (0f < vec.x)
			{
				fOffsetX *= -1f;
			}
			vec.x = fOffsetX;
			
			m_sprite.SetOffset(vec);
			m_sprite.SetColor(Color.red);
			if (m_fDamageTime < m_fCalulateTime)
			{
				m_fCalulateTime = 0f;
				EndDamageView();
				m_sprite.SetColor(m_cColor);
			}
		}
	}
	/// <summary>
	/// Rises at m_fUpSpeed to m_fUpY, then falls. Landing is detected from the previous frame's
	/// position; y then snaps to the start height and control goes back to UpdateWait for the next
	/// hop. Move shifts x and z on every frame of the jump.
	/// </summary>
	void UpdateJump()
	{
		Vector3 vec = transform.position;
		if (!m_bUp)
		{
			vec.y += m_fUpSpeed * Time.deltaTime;
			if (m_fUpY < vec.y)
			{
				m_bUp = true;
				
			}
		}
		else 
		{
			vec.y -= m_fUpSpeed * Time.deltaTime;
			if (m_vecFirstPos.y > transform.position.y)
			{
				vec.y = m_vecFirstPos.y;
				
				animation.Play("Zombie_creature_landing");
				Vector3 vecTemp = transform.position;
				transform.position = vecTemp;
				UpdateMove = new ProcessMove(this.UpdateWait);
				
			}
		}
		transform.position = vec;
		Move();
	}

	void UpdateWait()
	{
		m_bJump = false;
		StartCoroutine(JumpUp());
	}

	
	/// <summary>
	/// Waits for the death animation to finish before reporting to the manager and destroying the
	/// boss.
	/// </summary>
	void UpdateDie()
	{
		if (!animation.IsPlaying("Zombie_creature_die1"))
		{
			m_objZombieManager.ZombieDead(true, false);
			GameObject.Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// The order matters: an inactive boss does nothing, a dying one only runs UpdateDie, and a
		// hidden one only waits for the manager's clock to pass m_fViewTime. The delegate runs
		// only while m_bJump is set.
		if (!m_bOn)
		{
			return;
		}
		
		if (m_bDie)
		{
			UpdateDie();
			return;
		}
		
		if (m_bHide)
		{
			if (m_objZombieManager.GetZombieTiem() > m_fViewTime)
			{
				Show();
			}
			return;
		}
		Appearance();
		// m_fTime advances even during JumpUp's pause, since this line sits outside the m_bJump
		// check.
		m_fTime += Time.deltaTime;
		
		if (m_bJump)
		{
			UpdateMove();
		}

	}
	
	
	public override bool Damage(float fDamage)
	{
		if (m_bDie)
		{
			return false;
		}
		if (m_bHide)
		{
			return false;
		}
		
		// Body hits deal one percent of their damage; for example, 200 removes 2 Energy. The main
		// damage comes from headshots on the weak point.
		Energy -= fDamage * 0.01f;
		SetGauge();
		
		if (0f > Energy)
		{
			ProcessDie(false);
		}
		else
		{
			StartDamage();
			audio.clip = sndHitBody;
			audio.Play();	
		}
		
		return true;
	}

	public override void HeadShot(float fDamage)
	{
		// Headshots count only during a wind-up, when the weak point is visible.
		if (!m_bBossDamage)
		{
			return;
		}
		// Each counted hit uses up one of the hits the current attack allows; at zero, the attack
		// state switches to UpdateFail.
		m_iAttackCount--;
		Energy -= fDamage;
		
		SetGauge();
		StartDamage();

		if (0f >= Energy)
		{
			ProcessDie(true);
		}
		else
		{
			audio.clip = sndHitHeadShot;
			audio.Play();
		}
	}
	
	void TargetView(float fWaitTime)
	{
		// Countdown icons disappear in order as the wait elapses. For example, with a 3 s wait and
		// 4 renderers, at 1.5 s iCount is 2, so indices 0 and 1 are hidden.
		int iCount = (int)((m_fTime / fWaitTime) * m_arrTargetTimer.Length);
		for (int i = 0; i < m_arrTargetTimer.Length; ++i)
		{
			if (iCount > i && m_arrTargetTimer[i].enabled)
			{
				m_arrTargetTimer[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Moves at the speeds and directions that MoveRand set. It does not stop at the target, so the
	/// length of the hop limits the travel.
	/// </summary>
	private void Move()
	{
		Vector3 vec = transform.position;
		vec.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
		vec.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;
		transform.position = vec;
	}
	Vector3 m_vMoveTarget;
	float m_fDirX;
	float m_fDirZ;
	/// <summary>
	/// Picks a target x in -0.75..0.75 and a target z between the start z and END_ZOMBIE_LINE, then
	/// sets speeds that cover each axis in fJumpTime. Example: moving from x 0.5 to -0.25 with
	/// fJumpTime 0.75 gives direction -1 and speed 1.
	/// </summary>
	private void MoveRand()
	{
		m_vMoveTarget.x = Random.Range(-0.75f, 0.75f);
		m_vMoveTarget.z = Random.Range(m_vecFirstPos.z, END_ZOMBIE_LINE);

		Vector3 vec = transform.position;
		m_fDirX = (vec.x > m_vMoveTarget.x) ? -1f : 1f;
		m_fDirZ = (vec.z > m_vMoveTarget.z) ? -1f : 1f;
		
		m_fMoveSpeed_Width = Mathf.Abs(m_vMoveTarget.x - vec.x) / fJumpTime;
		m_fMoveSpeed_Deep = Mathf.Abs(m_vMoveTarget.z - vec.z) / fJumpTime;
	}

	BossCreatureATTACK m_eAttack;
	void SetAttack()
	{
		m_fTime = 0f;
		// A weighted roll: weights of 30 and 70 give a 30% chance of attack 1.
		float fTotal = m_arrAttackRate[0] + m_arrAttackRate[1];
		float fAttackType = Random.Range(0f, fTotal);
		
		if (m_arrAttackRate[0] > fAttackType)
		{
			// 칼 공격
			m_eAttack = BossCreatureATTACK.CREATURE_ATTACK_1;
		}
		else
		{
			// 광선
			m_eAttack = BossCreatureATTACK.CREATURE_ATTACK_2;
		}
		
		if (BossCreatureATTACK.CREATURE_ATTACK_1 == m_eAttack)
		{
			// Attack 1 opens its weak point at once, while attack 2 leaps forward first.
			SetDamage(true);
			animation.Play("Zombie_creature_attack1ready");
			UpdateMove = new ProcessMove(this.UpdateAttack1_One);
			m_fTime = 0f;
		}
		else if (BossCreatureATTACK.CREATURE_ATTACK_2 == m_eAttack)
		{
			UpdateMove = new ProcessMove(UpdateAttackMove_One);
		}
	}

	/// <summary>
	/// Counts down the wind-up. If headshots use up the hit budget first, the boss fails.
	/// Otherwise, once m_fAttack1_Time passes, it sets up a half-second leap whose forward speed
	/// covers the gap to END_ZOMBIE_LINE in 0.5 s.
	/// </summary>
	private void UpdateAttack1_One()
	{
		TargetView(m_fAttack1_Time);
		
		if (0 >= m_iAttackCount)
		{
			animation.Play("Zombie_creature_fail");
			SetDamage(false);
			UpdateMove = new ProcessMove(this.UpdateFail);			
			return;
		}
		
		if (m_fTime > m_fAttack1_Time)
		{
			UpdateMove = new ProcessMove(UpdateAttack1_Two);
			SetDamage(false);
			m_fUpY = m_vecFirstPos.y + 1.5f;
			// fDistanceUp still holds the height of the last hop.
			m_fUpSpeed = (fDistanceUp * 2f) / 0.5f;
			m_fFrontSpeed = (transform.position.z - END_ZOMBIE_LINE) / 0.5f;
			animation.Play(m_strAniMove);
			m_bUp = false;
		}
	}
	
	/// <summary>
	/// SetUpdateMove resets m_fTime and hands control to UpdateJump. m_bUp is still set from the
	/// last landing, so UpdateJump soon lands and returns to UpdateWait.
	/// </summary>
	void UpdateFail()
	{
		if (!animation.IsPlaying("Zombie_creature_fail"))
		{
			SetUpdateMove();
		}
	}

	float m_fFrontSpeed;
	/// <summary>
	/// Follows the same arc as UpdateJump but moves toward END_ZOMBIE_LINE. z is clamped there and
	/// set to it on landing, where the strike animation starts.
	/// </summary>
	private void UpdateAttack1_Two()
	{
		Vector3 vec = transform.position;
		if (!m_bUp)
		{
			vec.y += m_fUpSpeed * Time.deltaTime;
			if (m_fUpY < vec.y)
			{
				m_bUp = true;
				
			}
		}
		else 
		{
			vec.y -= m_fUpSpeed * Time.deltaTime;
			if (m_vecFirstPos.y > transform.position.y)
			{
				vec.y = m_vecFirstPos.y;
				
				animation.Play("Zombie_creature_attack1");
				UpdateMove = new ProcessMove(this.UpdateAttack1_Three);
				vec.z = END_ZOMBIE_LINE;
				
			}
		}
		vec.z -= m_fFrontSpeed * Time.deltaTime;
		if (END_ZOMBIE_LINE > vec.z)
		{
			vec.z = END_ZOMBIE_LINE;
		}
		transform.position = vec;
	}

	/// <summary>
	/// Goes back to hopping once the strike animation ends.
	/// </summary>
	private void UpdateAttack1_Three()
	{
		if (!animation.IsPlaying("Zombie_creature_attack1"))
		{
			animation.Play(m_strAniMove);
			SetUpdateMove();
		}
	}

	/// <summary>
	/// A one-frame setup for attack 2's leap: a rise of 3 at speed 6 takes 0.5 s and the fall
	/// another 0.5 s, which matches the forward speed that reaches END_ZOMBIE_LINE in 1 s.
	/// </summary>
	private void UpdateAttackMove_One()
	{
		
		m_fUpY = m_vecFirstPos.y + 3f;
		m_fUpSpeed = 6f;
		m_fFrontSpeed = (transform.position.z - END_ZOMBIE_LINE) / 1f;
		animation.Play(m_strAniMove);
		m_bUp = false;
		
		UpdateMove = new ProcessMove(UpdateAttackMove_Two);
	}

	/// <summary>
	/// On landing, the ready animation starts, m_fTime resets for the countdown, and the weak point
	/// opens.
	/// </summary>
	private void UpdateAttackMove_Two()
	{
		Vector3 vec = transform.position;
		if (!m_bUp)
		{
			vec.y += m_fUpSpeed * Time.deltaTime;
			if (m_fUpY < vec.y)
			{
				m_bUp = true;
				
			}
		}
		else 
		{
			vec.y -= m_fUpSpeed * Time.deltaTime;
			if (m_vecFirstPos.y > transform.position.y)
			{
				vec.y = m_vecFirstPos.y;
				
				animation.Play("Zombie_creature_attack2ready");
				m_fTime = 0f;
				SetDamage(true);
				UpdateMove = new ProcessMove(UpdateAttackMove_Three);
				vec.z = END_ZOMBIE_LINE;
				
			}
		}
		vec.z -= m_fFrontSpeed * Time.deltaTime;
		if (END_ZOMBIE_LINE > vec.z)
		{
			vec.z = END_ZOMBIE_LINE;
		}
		transform.position = vec;
	}
	/// <summary>
	/// Works like UpdateAttack1_One, but the attack fires only after the wait has passed and the
	/// ready animation has stopped.
	/// </summary>
	private void UpdateAttackMove_Three()
	{
		TargetView(m_fAttack2_Time);
		
		if (0 >= m_iAttackCount)
		{
			animation.Play("Zombie_creature_fail");
			SetDamage(false);
			UpdateMove = new ProcessMove(this.UpdateFail);			
			return;
		}
		
		if (m_fTime > m_fAttack2_Time && !animation.isPlaying)
		{
			SetDamage(false);
			animation.Play("Zombie_creature_attack2");
			UpdateMove = new ProcessMove(UpdateAttackMove_Four);
		}
	}
	/// <summary>
	/// Goes back to hopping once the attack animation ends.
	/// </summary>
	private void UpdateAttackMove_Four()
	{
		if (!animation.isPlaying)
		{
			animation.Play(m_strAniMove);
			SetUpdateMove();
		}
	}
		
}
