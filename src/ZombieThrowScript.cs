using UnityEngine;

/// <summary>
/// Ranged zombie: at the line it throws a weapon at the player or spawns another zombie, driven by
/// an animation event.
/// </summary>
public class ZombieThrowScript : ZombieScript {
	
	
	
	public AudioClip 	m_sndThrow;							//등장 사운드	
	public const int	MAX_THROW_ZOMBIE = 10;					//최대 던지는 횟수
	public float		m_fTargetAttackTime;					//던지기 공격 주기
	public GameObject	m_objWeapon;							//던질 오브젝트(무기 또는 좀비) 프리팹
	/// <summary>
	/// When set, each throw spawns a zombie with m_objWeapon as its prefab instead of a projectile.
	/// </summary>
	public bool			m_bThrowZombie;							//좀비(다른)를 던지느냐 공격만 할거냐 (1개씩만 던져줌)
	private int			m_iThrowZombie;							//던진 횟수	
	
	public override void Start()
	{
		// m_fAttackTime is reused here as the elapsed time since the last throw.
		m_fAttackTime			= 0.0f;
	}
	
	public override void SetMoveEnd()
	{
		m_bMoveEnd				= true;
		// 플레이어 몸에 닿으면 바로 공격하자
		Attack();
	}

	public override void Show()
	{
		base.Show();
		audio.PlayOneShot(m_sndThrow);
	}
	
	public override void SetAttackTime(float fTime)
	{
		//사용하지 않음
	}
	
	public override void SetPosZ(float fPosZ)
	{
		END_ZOMBIE_LINE = fPosZ;
	}
	
	public override void Attack()
	{
		if(m_bDie)
			return;
		
		animation.Play(m_strAniAttack);		
	}
	
	//Animation으로 연결된 함수임(지우지 말것)
	protected void Throw()
	{
		if(m_bThrowZombie)
		{
			//좀비 생성
			AttackZombie();
			m_iThrowZombie++;	
		}
		else
		{
			GameObject objAttack = Instantiate(m_objWeapon, transform.position, m_objWeapon.transform.rotation ) as GameObject;
			objAttack.SendMessage("SetTarget", m_objUser);
			objAttack.SendMessage("SetAttack", m_fAttackDamage);
			
			// The projectile renderer follows the inverted view flag, as the sprites do in Show.
			objAttack.renderer.enabled = !m_bView;
		}
	}
	
	//지연 좀비 생성
	protected void AttackZombie()
	{
		// The spawn keeps the prefab's own y and z and takes only this zombie's x.
		Vector3 vPos = m_objWeapon.transform.position;
		vPos.x		= transform.position.x;
		GameObject objAttack		= Instantiate(m_objWeapon, vPos, m_objWeapon.transform.rotation ) as GameObject;
		objAttack.transform.parent	= m_objZombieManager.gameObject.transform;																				//매니저 아래로
		// SetManager also scales the spawned zombie's energy, so it has to come before anything
		// that reads energy.
		objAttack.SendMessage("SetManager", m_objZombieManager);																							//매니저 등록
		objAttack.SendMessage("SetiD", 1);																													//1번 인덱스
		
		objAttack.SendMessage("SetMove", ZOMBIE_MOVE.MOVE_ONEJUMP);														//점프로 이동
		objAttack.SendMessage("SetOrganic", m_iOrganic);																//유기체 번호 등록
		objAttack.SendMessage("SetUser", m_objUser);                                    																//캐릭터 등록
		objAttack.SendMessage("SetSpeed", 8.0f);                                       		 															//이동 속도
		objAttack.SendMessage("SetWaitTime", 0.0f);																									//점프 대기시간
		objAttack.SendMessage("ViewTime", 0.0f);																										//좀비 보여지는 시간
		objAttack.SendMessage("ViewOrganic", m_iOrganic);																								//보여지는 유기체 번호
		objAttack.SendMessage("SetHide", false);                                      																//바로 드러냄
		objAttack.SendMessage("View", m_bView);
		
		// Tells the manager one more zombie is now on the field.
		m_objZombieManager.SendMessage("RespawnZombie", 1);
	}
	
	public override void Update()
	{
		if(!m_bOn)
			return;		

		
		//숨김 상태면
		if(m_bHide)
		{	
			//사용할 타이밍이 되면
			if(m_objZombieManager.GetZombieTiem() > m_fViewTime)
				Show();
			
			return;
		}
		m_fTime += Time.deltaTime;
		
		Appearance();
				
		if(m_bMoveEnd)
		{
			// The count is checked before starting an attack, so throws stop once MAX_THROW_ZOMBIE
			// have been made.
			if(MAX_THROW_ZOMBIE <= m_iThrowZombie)
				return;
			
			//m_fTargetAttackTime 이후부터 Attack(던짐)
			m_fAttackTime += Time.deltaTime;
			
			if(m_fTargetAttackTime < m_fAttackTime)
			{
				m_fAttackTime	= 0.0f;
				Attack();
			}
		}
	}
}
