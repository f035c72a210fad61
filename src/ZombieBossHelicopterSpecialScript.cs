using UnityEngine;
using System.Collections;

public class ZombieBossHelicopterSpecialScript : ZombieScript
{
	//------------------------------------------------------------------------------------
	//보스 변수
	private	bool	m_bBossDamage = false;
	
	private GameObject	m_obtTarget;
	
	//데미지
	private	float	m_fDamageTime = 0.5F;			//데미지 입히는 시간
	private	float	m_fCalulateTime = 0.0F;		//넉백 진행 시간
	
	//Respawn-----------
	public int		AttackCount = 10;				//때릴 최대 횟수
	public float[]	ArrRespawnTime = new float[]{1.0f, 1.0f, 1.0f};			//리스폰 시간 스테이지별
	
	private GameObject[]	m_arrRespawnList_1;		//리스폰 리스트 첫번
	private GameObject[]	m_arrRespawnList_2;		//리스폰 리스트 두번
	private GameObject[]	m_arrRespawnList_3;		//리스폰 리스트 세번
	
	public GameObject[]	m_arrRespawnType_1;
	public GameObject[]	m_arrRespawnType_2;
	public GameObject[]	m_arrRespawnType_3;
	
	private float[]		m_fRespawnTime = new float[3];				//리스폰 시간 체크
	private float[]		m_fTargetRespawnTime = new float[3];		//리스폰 시간 체크
	
	//Energy	
	public float[]	ArrEnergy = new float[]{1000.0f, 1300.0f, 1600.0f};			//스테이지별 처치 에너지
	private GameObject	m_objHpGage;		//보스 Hp 관련
	private	float	m_fGaugeSize;		//보스 Hp 사이즈
	
	private	float	m_fTotalHp;
	
	//사운드 변수들
	public AudioClip[] m_arrBossIn;
	public AudioClip[] m_arrBossOut;
	
	//보스 이동에 필요한 변수
	public GameObject m_objWeakPoint;
	private Vector3		m_vecFirstPos;
	private Vector3		m_vMoveTarget;
	public float[]		ArrAttckWaitTime = new float[]{3.0f, 2.5f, 2.0f};		//스테이지에 이동이 끝나고 공격준비가 끝날대까지의 시간
	public float[]		ArrMovingTime = new float[]{6.0f, 6.0f, 6.0f};					//스테이지에 몇초동안 이동하고 넘어가는지
	
	//State
	protected Quaternion m_qBaseQut;
	protected Quaternion m_qTargetQut;
	
	//AttackType
	private	bool	m_bRespawn = false;
	
	/*----------미사일-------------*/
	private	bool	m_bMissile = false;
	private	float	m_fMissileTime=0.0F;
	private	float	m_fTargetMissileTime=0.0F;			//미사일 발사 시간
	private	float	m_fAttackMissileTime;
	
	public GameObject	m_objMissile;					//미사일 객체
	public float[]		ArrAttackMissileTime = new float[]{3.0f, 2.5f, 2.0f};
	private	bool		m_bMissileDir = false;		//왔다 갔다하는 방식
	
	/*----------때리는 속도-------------*/
	private	int		m_iAttackCount=0;				//때리는 횟수
	private	float	m_fAttackWaitTime;				//때리기 전에 기다리는 시간
	
	public float[]	ArrAttackFire = new float[]{0.5f, 0.5f, 0.5f};
	
	private	float	m_fMovingTime;					//헬기의 이동딜레이
	private	int		m_iMoveCount=0;					//이동 횟수
	private	float	m_fDefaultTime=0.0f;			//기본 무브 딜레이 돌아들가는 시간, 이동속도
	
	//Stage-------------
	private	int		m_iStageCount = 0;
	
	private float	m_fMoveSpeed_Width=0.0f;		//이동 범위
	
	public	float[]	ArrAttckDamage  = new float[]{ 35.0f, 45.0f, 55.0f };					//Player Damage
	
	public float[]	ArrMoveSpeed_Width = new float[]{0.3f, 0.5f, 0.7f};		//이동 범위
	public float[]	ArrAttackFireTime = new float[]{5.0f, 7.0f, 9.0f};						//발사한 뒤 타겟 전까지의 시간
	
	//사라지는 처리
	private	float	m_fDieSpeed = 0.3f;
	private float	m_fDieSpeedUp = 0.04f;
	//이팩트 처리
	private	ParticleRenderer	m_pHellSmoke;				//헬기의 연기
	private	ParticleRenderer	m_pHellSmokeDie;			//헬리 죽을때의 연기	
	public	float	fSmokeTime = 4.0F;
	
	private	bool	m_bCompleteMove = false;
	private	float	m_fMoveSpeed = 0.0f;
	private	float	m_fDirX;
	
	
	private BossHelicopterATTACK	m_eAttack = BossHelicopterATTACK.HELICOPTER_ATTACK_MISSILE;
	/*----------------------*/
	
	
	/* weakPoint */
	private	Renderer[] m_arrTargetTimer;
	public	Sprite		m_sprRotor;
	
	private ProcessMove	UpdateMove;
	//----------------------------------------------------------------------------------
	
	public override void Awake()
	{
		base.Awake();
		
		m_pHellSmoke 		= transform.FindChild("HeliSmoke").GetComponent<ParticleRenderer>();
		m_pHellSmoke.enabled = false;
		
		m_pHellSmokeDie		= transform.FindChild("HeliSmokeDie").GetComponent<ParticleRenderer>();
		m_pHellSmokeDie.enabled = false;
		
		// The weak point is created once per boss and parented so it follows the helicopter; it
		// stays hidden until SetDamage(true).
		m_obtTarget 		= (GameObject)Instantiate(m_objWeakPoint);
		m_obtTarget.transform.parent = transform;
		m_obtTarget.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
		//weakPoint Render Queue 처리
		m_obtTarget.renderer.material.renderQueue+=1;
	    m_arrTargetTimer 	= m_obtTarget.GetComponentsInChildren<Renderer>();
		for(int i=0; i < m_arrTargetTimer.Length; i++)
		{
			m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
			m_arrTargetTimer[i].material.renderQueue+=1;
		}
		
		TargetHide();
	}
	//스크립트 on off 해주는거
	private void SetScript(bool bOn)
	{
	}
	
	public override void Start()
	{
		m_vecFirstPos 	= transform.position;
		m_cColor 	  	= m_sprite.color;
		
		DefaultAnimation();
		
		m_bRespawn 		= true;
		m_bMissile  	= true;
		SetDamage(false);;
		
		m_qBaseQut 		= transform.rotation;
		m_qTargetQut 		= m_qBaseQut;
		
		SetElement();
		
		SetUpdateMove();
	
		TargetHide();
		
		m_objHpGage		= GameObject.Find("BossGuage").gameObject;
		m_fGaugeSize 	= m_objHpGage.transform.localScale.x;
		
		// The total has to be read after SetElement has applied stage and difficulty energy,
		// because SetGauge divides by it.
		m_fTotalHp		= Energy;
	}
	
	private void SetElement()
	{
		// Each stage array is indexed by m_iStageCount, so each array needs an entry for every
		// stage used.
		m_iAttackCount			= AttackCount;;
		
		//리스폰 리스트 대입
		m_arrRespawnList_1		= m_arrRespawnType_1;
		m_arrRespawnList_2		= m_arrRespawnType_2;
		m_arrRespawnList_3		= m_arrRespawnType_3;
		
		//리스폰 시간
		m_fTargetRespawnTime	= ArrRespawnTime;
		
		//공격대기 시간
		m_fAttackWaitTime		= ArrAttckWaitTime[m_iStageCount];
		m_fMovingTime			= ArrMovingTime[m_iStageCount];
		
		//Energy
		Energy					= ArrEnergy[m_iStageCount];
		UpgradeBossEnergy();
		
		//Attack - Damage
		m_fAttackDamage			= ArrAttckDamage[m_iStageCount];
		
		//이동 속도, 범위
		m_fMoveSpeed_Width		= ArrMoveSpeed_Width[m_iStageCount];
	
		//미사일
		m_fTargetMissileTime	= ArrAttackMissileTime[m_iStageCount];
		m_fAttackMissileTime	= ArrAttackFireTime[m_iStageCount];
		
		//이동속도
		m_fMoveSpeed			= m_fMoveSpeed_Width;
		
	}
	
	protected	void UpgradeBossEnergy()
	{
		
		//추가 Energy 적용 시키는 거
		Energy *= (1.0F + m_objZombieManager.DifficultyEnergy());
		//정수화 시키는 거 내림 처리
		Energy = Mathf.Floor(Energy);
	}
	
	private void SetUpdateMove()
	{
		m_bCompleteMove	 = false;
		m_iMoveCount 	 = 0;
		
		m_fTime		 	 = 0.0F;		//Zombie Class에서 상속 받은 변수임
	
		m_fTargetMissileTime 	= ArrAttackMissileTime[m_iStageCount];				//미사일 발사 시간
		
		MoveRand();
	
		//무브 처리
		UpdateMove = UpdateBase;
	}
	
	protected	void TargetHide()
	{
		m_obtTarget.renderer.enabled = false;
		// Layer 2 is Unity's Ignore Raycast layer, so the hidden weak point cannot be hit;
		// TargetShow puts it back on layer 0.
		m_obtTarget.layer 	 = 2;
		// Missiles are only fired while the weak point is hidden.
		m_bMissile			 = true;
		
		for(int i=0; i < m_arrTargetTimer.Length; i++)
		{
			m_arrTargetTimer[i].enabled = false;
		}
	}
	
	protected	void TargetShow()
	{
		m_obtTarget.renderer.enabled = true;
		m_obtTarget.layer 	 = 0;
		m_fTime				 = 0.0F;
		m_bMissile			 = false;
		
		m_iAttackCount		 = AttackCount;
		
		for(int i=0; i < m_arrTargetTimer.Length; i++)
		{
			m_arrTargetTimer[i].enabled = true;
		}
	}
	
	private void Respawn(int iType)
	{
		GameObject	objTemp;
		if(iType == 0){
			objTemp = m_arrRespawnList_1[Random.Range(0, m_arrRespawnList_1.Length)];
		}else if(iType == 1){
			objTemp = m_arrRespawnList_2[Random.Range(0, m_arrRespawnList_2.Length)];
		}else{
			objTemp = m_arrRespawnList_3[Random.Range(0, m_arrRespawnList_3.Length)];
		}
		
		Vector3 vecTemp = objTemp.transform.position;
		
		//리스폰 처리부분 만들어준다.
		vecTemp.x = transform.position.x;
		if(vecTemp.x > 0.75F)
			vecTemp.x = 0.75F;
		if(vecTemp.x < -0.75F)
			vecTemp.x = -0.75F;
		
		GameObject	obtResponClone;
		//좀비 반환
		obtResponClone	= (GameObject)Instantiate(objTemp, vecTemp, objTemp.transform.rotation);
		obtResponClone.transform.parent = m_objZombieManager.transform;
		obtResponClone.SendMessage("SetManager", m_objZombieManager);
		obtResponClone.SendMessage("SetiD", 1);
		obtResponClone.SendMessage("SetMove", m_zMove);
		obtResponClone.SendMessage("SetUser", m_objUser);
		obtResponClone.SendMessage("ViewProcess");
		
		m_objZombieManager.SendMessage("RespawnZombie", 1);
	}
	public override void Show()
	{
		base.Show();
		
		int iSound = Random.Range(0, m_arrBossIn.Length);
		audio.clip = (m_arrBossIn[iSound] as AudioClip);
		audio.Play();
		
		TargetHide();
	}
	//체력 -----------------------
	private	void SetGauge()
	{
		// The gauge scales with the share of energy left: 650 of 1300 gives half the starting
		// width.
		float fGaugeSize = (Energy/m_fTotalHp);
		Vector3 scale = m_objHpGage.transform.localScale;
		scale.x = m_fGaugeSize*fGaugeSize;
		m_objHpGage.transform.localScale = scale;
	}
	
	
	//미사일----------------------
	protected	void Throw()
	{
		Vector3 vecTemp = transform.position;
		vecTemp.y 		-= 0.2F;
		if(m_bMissileDir)
			vecTemp.x 		-= 0.2F;
		else
			vecTemp.x 		+= 0.2F;
		
		// Launch points alternate 0.2 left and right of the helicopter.
		m_bMissileDir = !m_bMissileDir;
		
		GameObject obt = (GameObject)Instantiate(m_objMissile, vecTemp, m_objMissile.transform.rotation);
		obt.SendMessage("SetTarget", m_objUser);
		obt.SendMessage("SetAttack", m_fAttackDamage);
		m_fMissileTime = 0.0F;
	}
	
	public override void LateUpdate()
	{
		base.LateUpdate();
		float fTime = Time.deltaTime;
		
		//리스폰 시간이 되면 리스폰시킨다.
		for(int i=0; i < 3; i++)
		{	
			m_fRespawnTime[i] += fTime;
			// All three timers keep counting while spawning is paused, so a list whose time is
			// already up spawns on the first frame spawning is allowed again.
			if(m_bRespawn==true && m_fRespawnTime[i] > m_fTargetRespawnTime[i])
			{
				Respawn(i);
				m_fRespawnTime[i] = 0;
			}
		}
		
		if(m_sprRotor)
			m_sprRotor.SetLeftPixel();
		
	}
	
	protected void SetDamage(bool bDamage)
	{
		m_bBossDamage		 = bDamage;
		// Zombies stop spawning while the weak point is exposed.
		m_bRespawn		 	 = !m_bBossDamage;
		
		if(m_bBossDamage)
		{
			TargetShow();
		}
		else
		{
			TargetHide();
		}
	}
	
	
	private void SetSpeed(float fSpeed)
	{
	}
	
	//몬스터가 죽을때
	public override void ProcessDie(bool bHead)
	{	
		// Death only runs once, and only after energy has reached zero.
		if(0.0F >= Energy && false == m_bDie)
		{
			Energy = 0.0F;
			
			SetGauge();
			
			//보스가 죽었다고 판정
			m_bDie = true;
			
			int iSound 			 = Random.Range(0, m_arrBossOut.Length);
			
			//죽는 사운드 출력
			audio.clip = m_arrBossOut[iSound];
			audio.Play();
			
			//피 가려는 것 삭제
   			EndDamageView();
			
			TargetHide();
			
			animation.Stop();
			animation.Play("Zombie_heli_die");
			
			//연기 켜준다.
			m_pHellSmoke.enabled = true;
			m_pHellSmokeDie.enabled = true;
			
			transform.FindChild("HeliSmokeDie").GetComponent<ParticleAnimator>().autodestruct = true;
		
			m_bRespawn   = false;
			m_bMissile	 = false;
			
			// When the boss dies, every zombie still shown under the manager is given 10000
			// damage.
			for(int i=0; i < m_objZombieManager.transform.GetChildCount(); i++)
			{
				GameObject objTemp = m_objZombieManager.transform.GetChild(i).gameObject;
				ZombieScript	scTemp= objTemp.GetComponent("ZombieScript") as ZombieScript;
				
				if(scTemp.OnHide()==false)
				{
					scTemp.Damage(10000);
				}
			}
		}
	}
	
	public override void ViewDamage()
	{	
		if(m_bDamage)
		{	
			m_fCalulateTime += Time.deltaTime;
			
			Vector3 vecTemp = m_sprite.offset;
			
			float fX = Mathf.Abs(vecTemp.x);
			
			fX -= Time.deltaTime * m_fDamageMoveDecrease;
			// The sprite offset flips sign every frame while its size shrinks, which makes the
			// sprite shake on hit.
			if(0.0F < vecTemp.x)
				fX *= -1;
			
			vecTemp.x = fX;
			m_sprite.SetOffset(vecTemp);
			
			
			m_sprite.SetColor(Color.red);
			//일정시간이 지나면 샐상을 원상복귀 시킨다.
			if(m_fCalulateTime > m_fDamageTime)
			{
				m_fCalulateTime = 0.0F;
				
				EndDamageView();
				
				m_sprite.SetColor(m_cColor);
			}
		}
	}
	
	
	public override void Update()
	{			
		if(false == m_bOn)
			return;
		
		if(m_bDie)
		{
			UpdateDie();
			return;
		}
		
		if(m_bHide)
		{
			if(m_objZombieManager.GetZombieTiem() > m_fViewTime)
			{
				Show();
			}
			return;
		}
		
		m_fTime += Time.deltaTime;
		
		Appearance();
		
		//적용되어 있는 무브 UpdateMove가 있으면 실행 시킨다.
		UpdateMove();	
		
		//미사일 발사 업데이트 부분
		UpdateMissile();
	}
	
	
	private	void UpdateDie()
	{
		Vector3 vecTemp 	 = transform.position;
		
		// The fall speeds up by a fixed step each frame, not each second.
		m_fDieSpeed += m_fDieSpeedUp;
		
		vecTemp.y		 	-= Time.deltaTime * m_fDieSpeed;

		// Once it hits the ground line the boss counts as dead, is removed 3 seconds later and
		// stops updating.
		if(vecTemp.y < -0.35F)
		{
			vecTemp.y = -0.35F;
			
			//죽은 걸로 판단 카운트
			m_objZombieManager.ZombieDead(true, false);
			
			//사라질때까지 게임개체 삭제
			Destroy(this.gameObject, 3.0F);
			m_bOn = false;
		}
		
		transform.position = vecTemp;	
		
	}
	//데이지 입을 때 처리
	public override bool Damage(float fDamage)
	{
		if(m_bDie)
			return false;
		if(m_bHide)
			return false;
		
		
		// Regular hits are scaled by 0.01, so 1000 damage removes 10 energy; full damage only
		// lands through HeadShot while the weak point is shown.
		Energy -= (fDamage * 0.01f);
		
		SetGauge();
		
		if(0.0F > Energy)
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
	//헤드샷 etc 아이탬을 썻을 경우 보스의 시간을 줄이는 거
	public override void HeadShot(float fDamage)
	{
		// Headshots count only while the weak point is exposed; each one also uses up one of the
		// AttackCount hits that end the exposed phase.
		if(!m_bBossDamage)
			return;
		
		m_iAttackCount--;
		
		Energy -= fDamage;
		
		SetGauge();
		
		StartDamage();
		
		if(0 >= Energy)
		{
			ProcessDie(true);
		}
		else
		{
			audio.clip = sndHitHeadShot;
			audio.Play();
		}
	}
	
	
	
	
	
	/*************************이동**********************/
	//무브 돌려 받는 부분-------------
	private void MoveRand()
	{
		m_bCompleteMove		= false;
		
		m_vMoveTarget		= transform.position;
		
		//타겟 생성
		m_vMoveTarget.x 	= Random.Range(-1.2F, 1.2F);
		m_vMoveTarget.y     = Random.Range(m_vecFirstPos.y-0.1F, m_vecFirstPos.y+0.1F);
		
		Vector3 vSelfPos	= transform.position;
		
		//곱하기 해서 정방향 부정방향을 돌려 받을 수 있다.
		m_fDirX = vSelfPos.x > m_vMoveTarget.x ? -1: 1;
		
		//이동속도 계산--------------
		m_fMoveSpeed		= Mathf.Abs(m_vMoveTarget.x - vSelfPos.x)/m_fMoveSpeed_Width*10.0F;
		m_fMoveSpeed		= Mathf.Floor(m_fMoveSpeed);
		m_fMoveSpeed       *= 0.1F;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", m_vMoveTarget, "time", m_fMoveSpeed, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "complete", "onupdatetarget", gameObject, "onupdate", "HellUpdate")); 
		
		// The helicopter tilts 20 degrees toward the direction it is moving.
		m_qTargetQut.eulerAngles = new Vector3(0.0F, 0.0F, -m_fDirX*20.0F);
	}
	
	private	void HellUpdate()
	{
		transform.rotation = Quaternion.Lerp(transform.rotation, m_qTargetQut, Time.deltaTime*2);
	}
	
	
	private	void complete()
	{
		//이동 무브 끝났음 알림
		m_bCompleteMove = true;
	}
	private	void UpdateBase()
	{
		//연기처리
		if(m_pHellSmoke.enabled == true && fSmokeTime < m_fTime)
			m_pHellSmoke.enabled = false;
			
		
		if(m_bCompleteMove)
		{
			Quaternion 	qOriginal = transform.rotation;
			
			Vector3 vecTemp = transform.position;
			// After the tween ends the helicopter keeps drifting slowly the same way while it
			// levels out.
			vecTemp.x		+= Time.deltaTime*m_fDirX*0.5F;
			transform.position = vecTemp;
			
			//중앙으로 돌아온다.
			transform.rotation = Quaternion.Lerp(transform.rotation, m_qBaseQut, Time.deltaTime*4);
			
			//헬기가 지금 같지 않다면 같게 처리
			if(qOriginal == transform.rotation)
			{
				transform.rotation = m_qBaseQut;	
				
				// 활동한지 몇초가 넘어가면 활동을 멈춤다.
				if(m_fMovingTime < m_fTime)
				{
					//헬기 날리는 가 넘어가도록 처리
					SetAttack();
				}
				else
				{
					//다시 무브 돌린다.
					MoveRand();	
				}
			}
		}
	}
	
	
	
	/**************************************************/
	
	
	private void SetAttack()
	{
		m_fTime = 0.0F;
		
		//미사일 쏘기 or 총쏘기 (AI)
		m_eAttack= BossHelicopterATTACK.HELICOPTER_ATTACK_MISSILE;
		
		// The attack is always set to missile here, so the gun case does nothing.
		switch(m_eAttack)
		{
		case BossHelicopterATTACK.HELICOPTER_ATTACK_MISSILE:
			SetDamage(true);
			
			//움직임 처리를 만들어준다.
			UpdateMove = UpdateAttackMissile_One;
			break;
		case BossHelicopterATTACK.HELICOPTER_ATTACK_GUN:
			break;
		}
	}
	
	
	private void UpdateMissile()
	{
		//미사일이 딜레이가 됬으면 미사일 발사
		m_fMissileTime += Time.deltaTime;
		if(m_bMissile && m_fMissileTime > m_fTargetMissileTime)
		{
			//총알 생성
			Throw();
		}
	}
	
	private void TargetView()
	{
		//폭탄 생성을 알려주는 처리함
		int iMax = (int)((m_fTime/m_fAttackWaitTime) * m_arrTargetTimer.Length);
		for(int i=0; i < m_arrTargetTimer.Length; i++)
		{
			if(iMax > i && true == m_arrTargetTimer[i].enabled)
			{
				m_arrTargetTimer[i].enabled = false;
			}
		}
	}
	
	private void UpdateAttackMissile_One()
	{	
		TargetView();
	
		
		//때리는 횟수가 끝나면 Default 상태로 만들어준다.
		if(0 >= m_iAttackCount)
		{
			//이펙트 처리
			m_pHellSmoke.enabled = true;
			
			SetDamage(false);
			SetUpdateMove();
			return;
		}	
		
		//기다리는 시간이 넘어가면 다음 동작으로  넘어 간다.
		if(m_fAttackWaitTime < m_fTime)
		{	
			//다음 행동
			m_fTargetMissileTime	= ArrAttackFire[m_iStageCount];			//미사일 돌려주는거
			
			m_fTime = 0.0F;
			UpdateMove = UpdateAttackMissile_Two;
			// SetDamage(false) hides the target, which re-enables missiles, so the helicopter
			// fires during UpdateAttackMissile_Two.
			SetDamage(false);
			
		}
	}
	
	private void UpdateAttackMissile_Two()
	{
		if(m_fAttackMissileTime < m_fTime)
		{
			m_fTime = 0;
			
			SetUpdateMove();
		}
		
	}
	
	
	//딜리게이트 함수
	private delegate void ProcessMove();
	
	
	private enum BossHelicopterATTACK
	{
	 	HELICOPTER_ATTACK_MISSILE,
		HELICOPTER_ATTACK_GUN
	};
}
