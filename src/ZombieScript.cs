/*
 * Base enemy component: it starts hidden and transparent, becomes active when ViewOrganic gets its
 * map number, appears once the manager's zombie timer passes its view time, fades in, moves
 * through an attached movement component, and attacks on a timer after arriving. Setup goes
 * through the protected setters, which a spawner reaches by SendMessage; SetManager must come
 * after Energy is set because it scales Energy and damage once. Damage and HeadShot subtract from
 * Energy, and dropping below zero runs ProcessDie, whose coroutine reports the kill to the manager
 * and destroys the object. LateUpdate draws the hit knockback and applies queued colors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum FIRST_VIEW_DIR
{
	FIRST_VIEW_LEFT		= 0,
	FIRST_VIEW_RIGHT,
	FIRST_VIEW_TOP,
	FIRST_VIEW_BOTTOM,
}

public enum ZOMBIE_MOVE
{
	MOVE_BASE = 0
	, MOVE_LEFTSIDE
	, MOVE_RIGHTSIDE
	, MOVE_JUMP
	, MOVE_BAT
	, MOVE_FLY
	, MOVE_WARP
	, MOVE_CHANGESPEED
	, MOVE_CHANGESPEEDSIDE
	, MOVE_ZOOZOOBUBBLESIDE
	, MOVE_ZOOZOOBUBBLEWAIT
	, MOVE_ONEJUMP
	, MOVE_DOWN
};

/// <summary>
/// Uses the legacy animation and audio accessors, so the object needs an Animation and an
/// AudioSource; Awake reads m_sprite.color, so m_sprite must be assigned.
/// </summary>
public class ZombieScript : MonoBehaviour
{
	/// <summary>
	/// Fade-in length in seconds: Appearance sets alpha to m_fTime / ALPHA_TIME, so 0.075 s after
	/// showing the alpha is 0.5.
	/// </summary>
	public const float ALPHA_TIME	= 0.15f;			// 첫 등장시 알파값 변경 타이머

	public float			Energy;								// 남은 체력	
	public float			MAX_ENERGY;							// 최대 체력

	public float			END_ZOMBIE_LINE = 4.0f;				// zombie 도착하는 라인 end z-값 인디케이터 표시 거리 좀비가 이 위치보다 멀리 있으면 인디케이터 표시

	/// <summary>
	/// HeadShot multiplies incoming damage by this, so at 1.3 a 10-point hit removes 13 energy.
	/// </summary>
	public float			PERCENT_HEADSHOT = 1.3f;			// 머리 스샷 퍼센트

	public static float		UP_ENERGY = 0.3f;

	protected GameObject		m_objUser;							// 유저 GameObject			
	protected FpsManagerScript	m_sUser;							// FpsManager

	protected ZombieManagerScript m_objZombieManager;		// zombie 매니저 오브젝트 script

	public AudioClip		sndHitHeadShot;							// 머리 때림 사운드
	public AudioClip		sndHitBody;								// 몬스터 몸 때림 사운드
	public AudioClip		sndDie;									// 사망 사운드
	
	public AudioClip[]		m_arrSndJump;							// 점프 사운드

	public Color m_cBaseColor		= new Color(0.5f, 0.5f, 0.5f, 0.5f);		// 맵 색상에 곱할 좀비계 기본색


	public ZOMBIEGROUP		m_iGroup;								// 공격타입
	protected int			m_iId;									// Lane number 	

	protected int			m_iOrganic;								// 맵 번호(유기체 번호)
	protected ZOMBIE_MOVE	m_zMove;

	public float			m_fAttackDamage;							// 공격력 
	public string			m_strAniDefault;							// Default anim
	public string			m_strAniAttack;							// 공격 anim
	public string			m_strAniMove;							// 이동	anim
	public string			m_strAniHeadShotDie;						// 머리 데미지 죽는 anim
	public string[]			m_strAniJump;							// 현관문 통해서 올라오는 수행
	public string[]			m_strAniDie;								// 데미지 죽는 anim

	/// <summary>
	/// True once SetMoveEnd runs: Update then calls Attack, DefaultAnimation picks the default
	/// clip, and DeadZombie leaves the movement script enabled.
	/// </summary>
	protected bool			m_bMoveEnd;
	public float			m_fAttackTime;								// 공격 주기
	protected float			m_fWaitTimeAttack;						// 이동 완료 후 다음 공격까지 대기시간
	protected string		m_strScript;								// 이동 후 넣어줌
	
	public bool				m_bDie;								// 데미지 입을때 넣어줌
	public float			m_fTempSpeed;							//임시 속도 저장
	public int				m_iTempMove;								// 임시 이동 방식 저장

	protected bool			m_bIronBullet;							// 철갑탄
	
	protected float			m_fTime;									// 웨이브 나온 후 시간
	protected bool			m_bAppearance;							// 나타나는 역활

	protected bool			m_bDamage;								// 데미지 입을 시 움직이게 설정
	protected Vector3		m_vOffSetBase;							// 오프셋 기본값
	public float			m_fDamageMove;							// 데미지 입을 시 얼마만큼 움직일 것인가
	public float			m_fDamageMoveDecrease;					// 감소하는 속도
	public float			m_fDamageMoveEnd;							// 데미지 끝나는 지점

	protected bool			m_bHide;									// 숨김 여부
	protected bool			m_bOn;									// 살았나?

	/// <summary>
	/// Update calls Show once the manager's zombie timer exceeds this, and ViewProcess enables
	/// animation after half of it.
	/// </summary>
	protected float			m_fViewTime;								// 등장 하는 시간

	protected bool			m_bChangeColor;							// 색상 변경
	protected Color			m_cColor;									// 알파값 체크
	
	/// <summary>
	/// Passed by Damage to ProcessDie, so a body-shot kill uses the headshot death clip while this
	/// is set.
	/// </summary>
	protected bool			m_bHeadShot;								//머리 스샷 막기 위한 플래그

	public Sprite			m_sprite;
	/// <summary>
	/// Stored by View even while inactive; Show unhides child sprites only when it is false.
	/// </summary>
	protected bool			m_bView;

#region 초기화 및 기본 셋팅
	public virtual void Awake()
	{
		m_bMoveEnd			= false;
		m_fTime				= 0.0f;
		m_fViewTime			= 0.0f;
		m_bAppearance		= true;
		m_bOn				= false;
		m_bHeadShot			= false;
		m_iOrganic 			= 0;
		SItem item = GameManager.instance.ItemData[(int)ITEM_INFO.ITEM_INFO_BULLET];
		m_bIronBullet 		= item.Equip;
					
		m_fWaitTimeAttack	= 0.0f;
			
		DefaultAnimation();
		
		m_bDamage			= false;
		m_bChangeColor		= false;
		if(m_sprite)
			m_vOffSetBase	= m_sprite.offset;
		
		m_bHide				= true;
		
		Color color 		= m_sprite.color;
		color.a				= 0.0f;
		// The transparent color is only queued; LateUpdate applies it once m_bOn is set, and
		// Appearance then raises the alpha.
		SetColor(color);
		SetAniTime();

	}

	/// <summary>
	/// Example: base red 0.5 plus a stage red of 0.2 gives 0.7, while alpha stays at the base
	/// value; the result is written as _TintColor on every child renderer that has a material.
	/// </summary>
	protected void ChangeStageColor(Color cCol)
	{
		Color cColor 	= m_cBaseColor;
		cColor.r 		+= cCol.r;
		cColor.g 		+= cCol.g;
		cColor.b 		+= cCol.b;
			
		Renderer[] arrRenderer = GetComponentsInChildren<Renderer>();
		foreach (Renderer childRenderer in arrRenderer)
		{
			if (childRenderer.material)
			{
	        	childRenderer.material.SetColor("_TintColor", cColor);
			}
		}
	}
	
	/// <summary>
	/// The flag is always stored, but child sprites change only once active and shown; Show applies
	/// it later through m_bView.
	/// </summary>
	protected virtual void View(bool bView)
	{
		m_bView = bView;
		if(!m_bOn)
			return;
			
		if(m_bHide)
			return;	
	
		Sprite[] arrRedner = GetComponentsInChildren<Sprite>();
		foreach (Sprite childRenderer in arrRedner)
		{
			childRenderer.Hide(bView);
		}
	}

	/* 난이도별 좀비 체력가감 */
	protected void UpgradeEnergy()
	{
		// Stages above 30 take the set from the manager's HellWaveSet, others from
		// GameManager.Set; either must be 1 to 5 to index the table.
		int iSet = 0;
		if(30 < GameManager.instance.Stage)
			iSet = m_objZombieManager.HellWaveSet - 1;
		else
			iSet = GameManager.instance.Set - 1;													//current set

		// Example: set 3 with difficulty 0.1 gives 100 energy × 1.42 × 1.1 = 156.2, floored to
		// 156, which also becomes MAX_ENERGY.
		float[] fIncreaseEachSet = { 0f, 0.3f, 0.42f, 0.59f, 0.95f };
		Energy			*= (1 + fIncreaseEachSet[iSet]);
		m_fAttackDamage	*= (1 + fIncreaseEachSet[iSet]);

		// Stage 31 reads HellWaveSet yet takes the difficulty branch, since the checks use 30 and
		// 31; in the hell branch attack damage gets no second factor.
		if(31 < GameManager.instance.Stage)
			Energy *= ZombieManagerScript.HELL_ENERGY;
		else
		{
			Energy			*= (1.0f + m_objZombieManager.DifficultyEnergy());
			m_fAttackDamage	*= (1.0f + m_objZombieManager.DifficultyEnergy());
		}

		Energy			= Mathf.Floor(Energy);
		m_fAttackDamage	= Mathf.Floor(m_fAttackDamage);

		//현재 체력 셋팅
		MAX_ENERGY = Energy;	
	}
	
	
	/* 좀비 숨김, 노출 */
	public bool OnHide()
	{
		return m_bHide;
	}
	
	protected void SetHide(bool bHide)
	{
		m_bHide = bHide;
	}
	
	public virtual void Start()
	{
	}

	public void SetAniTime()
	{
		// Show later sets every state speed back to 1, which replaces this speed.
		if(ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
		{
			foreach (AnimationState obj in animation) 
			{
				obj.speed = GameSetting.instance.HELLGATE_ADDSPEED;
				
			}
		}
	}

	protected void ViewTime(float fViewTime)
	{
		m_fViewTime	= fViewTime;
	}

	protected void SetOrganic(int iOrganic)
	{
		m_iOrganic	= iOrganic;
	}

	/* 인간형 좀비 출격 처리 */
	protected IEnumerator ViewProcess()
	{
		// Enables this component so Update and LateUpdate run; the animation starts after half the
		// view time, e.g. 2 s for a view time of 4.
		m_bOn = true;
		SetManagerScript(true);
		
		yield return new WaitForSeconds(m_fViewTime / 2.0f);
		animation.enabled=true;
		yield return null;
	}
	
	protected void ViewOrganic(int iViewOrganic)
	{
		if(iViewOrganic == m_iOrganic)
		{
			StartCoroutine(ViewProcess());
			return;
		}
	}
	
	protected void SetManagerScript(bool bOn)
	{
		ZombieScript sto = GetComponent("ZombieScript") as ZombieScript;
		sto.enabled = bOn;
	} 
	
	
	/* 좀비 숨김, 노출 */
	public virtual void Hide()
	{
		// Freezes animation, tells other scripts on the object to stop through SetScript, disables
		// colliders and moves the object and collider children to layer 2, Unity's Ignore Raycast
		// layer.
		animation.enabled=false;
		
		foreach (AnimationState obj in animation) {
			obj.speed = 0.0f;
		}
		
		SendMessage("SetScript", false);
		gameObject.layer = 2;
		
		SetManagerScript(false);
		
		Sprite[] arrRedner = GetComponentsInChildren<Sprite>();
		foreach (Sprite childRenderer in arrRedner)
		{
			childRenderer.Hide(true);
			childRenderer.enabled = false;
			
			if(childRenderer.collider)
			{
				childRenderer.collider.enabled = false;
				childRenderer.gameObject.layer = 2;
			}
		}
		
		Transform[] arrTrans = GetComponentsInChildren<Transform>();
		foreach (Transform childTransform in arrTrans) 
		{
			if(childTransform.collider)
			{
				childTransform.collider.enabled = false;
				childTransform.gameObject.layer = 2;
			}
		}
		
		m_bHide = true;
	}
	
	/* 좀비가 죽었는가?*/
	public bool GetDead()
	{
		return m_bDie;
	}
	
	/// <summary>
	/// Reverses Hide: animation speed 1, SetScript true, layer 0 and colliders on; clearing m_bHide
	/// lets Update fade in and attack.
	/// </summary>
	public virtual void Show()
	{
		foreach (AnimationState obj in animation) {
			obj.speed = 1.0f;
		}
		
		SendMessage("SetScript", true);
		gameObject.layer = 0;
		
		if(m_zMove == ZOMBIE_MOVE.MOVE_JUMP || m_zMove == ZOMBIE_MOVE.MOVE_ONEJUMP)
		{
			JumpSound();
		}			
	
		Sprite[] arrRedner = GetComponentsInChildren<Sprite>();
		foreach (Sprite childRenderer in arrRedner)
		{
			if(!m_bView)	
				childRenderer.Hide(false);
			childRenderer.enabled = true;
			
			if(childRenderer.collider)
			{
				childRenderer.collider.enabled = true;
				childRenderer.gameObject.layer = 0;
			}				
		}
		
		Transform[] arrTrans = GetComponentsInChildren<Transform>();
		foreach (Transform childTransform in arrTrans) 
		{
			if(childTransform.collider)
			{
				childTransform.collider.enabled = true;
				childTransform.gameObject.layer = 0;
			}
		}
		
		m_bHide = false;
	}
#endregion
#region 좀비 이동 처리	
	/// <summary>
	/// Marks arrival; from then on Update calls Attack every frame.
	/// </summary>
	public virtual void SetMoveEnd()
	{
		m_bMoveEnd = true;
		if(!m_bDie)
			animation.Play(m_strAniAttack);
	}
	
	/// <summary>
	/// The move type comes from m_iTempMove, not the zMove argument, so m_iTempMove and
	/// m_fTempSpeed must be set first; the movement component is added by type name, started with
	/// OnStart, then sent the speed.
	/// </summary>
	protected virtual void SetMove(ZOMBIE_MOVE zMove)
	{
		//임시 이동값으로 이동 스크립트 셋팅(좀비 직속 오브젝트에 add)  
		m_zMove = (ZOMBIE_MOVE)m_iTempMove;
		DefaultAnimation();
		
		// MOVE_BAT has no case, so no movement component is added for it.
		switch(m_zMove)
		{
		case ZOMBIE_MOVE.MOVE_BASE:
		case ZOMBIE_MOVE.MOVE_WARP:
			{
				m_strScript = "MoveDirectScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		case ZOMBIE_MOVE.MOVE_LEFTSIDE:
			{
				m_strScript = "MoveSideScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				gameObject.SendMessage("SetDir", false);
				break;
			}
		
		case ZOMBIE_MOVE.MOVE_RIGHTSIDE:
			{
				m_strScript = "MoveSideScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				gameObject.SendMessage("SetDir", true);
				break;
			}
		case ZOMBIE_MOVE.MOVE_JUMP:
			{
				m_strScript = "MoveJumpScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		
		case ZOMBIE_MOVE.MOVE_ONEJUMP:
			{
				m_strScript = "MoveOneShotScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		
		case ZOMBIE_MOVE.MOVE_FLY:
			{
				m_strScript = "MoveFlyScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}

		case ZOMBIE_MOVE.MOVE_DOWN:
			{
				m_strScript = "MoveDownScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		case ZOMBIE_MOVE.MOVE_CHANGESPEED:
			{
				m_strScript = "MoveSpeedChangeScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		
		case ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE:
			{
				m_strScript = "MoveSideSpeedChangeScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				gameObject.SendMessage("SetDir", false);				
				break;
			}
		
		case ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLESIDE:
			{
				m_strScript = "MoveBubbleSideScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		
		case ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLEWAIT:
			{
				m_strScript = "MoveBubbleWaitScript";
				gameObject.AddComponent(m_strScript); 
				gameObject.SendMessage("OnStart");
				break;
			}
		}
		SendMessage("SetSpeed", m_fTempSpeed);
	}	
#endregion
#region 좀비 생성 명령 처리
		
	public virtual void SetAttackTime(float fTime)
	{
	}

	public virtual void SetPosZ(float fPosZ)
	{
	}
#endregion
#region 컬러 및 알파 처리
	protected void SetColor(Color cColor)
	{
		m_bChangeColor	= true;
		m_cColor		= cColor;
	}
	
	protected void SetAlpha(float fAlpha)
	{
		m_bChangeColor	= true;
		m_cColor		= m_sprite.color;
		m_cColor.a		= fAlpha;
	}
#endregion
#region 좀비 식별자 처리
	protected void SetEndLine(float fEnd)
	{
		END_ZOMBIE_LINE = fEnd;
	}

	protected void SetiD(int iId)
	{
		m_iId = iId;
	}

	protected void SetGroup(ZOMBIEGROUP eGroup)
	{
		m_iGroup = eGroup;
	}
	
	protected void SetManager(ZombieManagerScript objManager)
	{
		m_objZombieManager = objManager;
		// Scales Energy and attack damage in place, so it must run once, after the base values are
		// set; a second call scales them again.
		UpgradeEnergy();
	}
#endregion
	/* 좀비 사망 처리 */
	public virtual IEnumerator DeadZombie(bool bHeadShot, bool bComboShot = false)
	{
		// Layer 2 on the root and first child keeps further raycasts off the dying zombie.
		gameObject.layer		= 2;
		if( 0 < transform.GetChildCount() )
			transform.GetChild(0).gameObject.layer	= 2;
		
		animation.Stop();
		if(bHeadShot)
			animation.Play(m_strAniHeadShotDie);
		else
		{
			// Random.Range with ints excludes the upper bound, so m_strAniDie must be non-empty
			// and any of its entries can play.
			int iRandDie = Random.Range(0, m_strAniDie.Length);
			string strAniDie = m_strAniDie[iRandDie];
			animation.Play(strAniDie);	
		}
		
		if(!m_bMoveEnd)
			SendMessage("SetScript", false);

		// The manager is told 0.1 s after death and the object is destroyed 1 s after that,
		// leaving the death clip time to play.
		yield return new WaitForSeconds(0.1f);
		m_objZombieManager.ZombieDead(bHeadShot, bComboShot);	
		
		yield return new WaitForSeconds(1.0f);
		
		Destroy(gameObject);				//좀비 삭제
	}
	
#region 유저(메인캐릭터) 처리
	protected void SetUser(GameObject objUser)
	{
		m_objUser	= objUser;					//유저(메인 캐릭터)
		m_sUser		= m_objUser.GetComponent<FpsManagerScript>();
	}
	
	protected void AttackUser()
	{
        m_sUser.Damage(m_fAttackDamage, transform.position, m_iGroup);							
	}
#endregion
#region 소리처리	
	public void JumpSound()
	{
		if(0 < m_arrSndJump.Length)
		{
			int iRand		= Random.Range(0, m_arrSndJump.Length);
			audio.clip 		= m_arrSndJump[iRand];
			audio.Play();
		}
	}
	
	
	/* HEAD SHOT 처리 */
	public virtual void HeadShot(float fDamage)
	{	
		// Unlike Damage, this does not check m_bHide or the ZOMBIE_DEFENSE2 rule.
		if(m_bDie)
			return; 	//이미 죽어있으면		
		
		if(m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE)
			SendMessage("ChangeSpeed");

		Energy		-= fDamage * PERCENT_HEADSHOT;
		// Death needs Energy strictly below zero: 13 energy and a 10-point hit at 1.3 leave
		// exactly 0, and the zombie survives.
		if(0 > Energy)
		{
			ProcessDie(true);
		}
		else
		{
			StartDamage();
			audio.clip		= sndHitHeadShot;
			audio.Play();
		}		
	}
	
	public void SetHeadShot(bool bHeadShot)
	{
		m_bHeadShot = bHeadShot;
	}
	/* BODY Shot 처리 */
	public virtual bool Damage(float fDamage)
	{
		// Returns false when the hit is ignored; a hit that lands, fatal or not, returns true.
		if(m_bDie)
			return false;
		
		if(m_bHide)
			return false;
		
		// ZOMBIE_DEFENSE2 takes damage only with the bullet item that was equipped at Awake.
		if(m_iGroup == ZOMBIEGROUP.ZOMBIE_DEFENSE2 && !m_bIronBullet)
			return false;
		
		if(m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE)
			SendMessage("ChangeSpeed");
		
		//hp 계산
		Energy		-= fDamage;
		if(0 > Energy)
		{
			ProcessDie(m_bHeadShot);
		}
		else
		{
			StartDamage();	
			audio.clip		= sndHitBody;
			audio.Play();
		}

		return true;
	}
#endregion
#region 좀비 사망 처리
	//좀비 사망 처리
	public virtual void			ProcessDie(bool bHead)
	{
		//이미 죽은 상태라면 패스~~
		if(0 > Energy && !m_bDie)
		{
			// Setting m_bDie first makes later Damage, HeadShot, Attack and ProcessDie calls
			// return early.
			m_bDie = true;
			audio.clip		= sndDie;
			audio.Play();
	
			EndDamageView();
			
			StartCoroutine(DeadZombie(bHead));
		}	
	}
#endregion
#region 데미지 및 칼라 변경
	
	//컬러 변경
	protected void ChangeColor()
	{
		if(m_bChangeColor)
			m_sprite.SetColor(m_cColor);
	}
	
	//데미지 표현 시작
	protected void StartDamage()
	{
		// Any running knockback is ended first, so each hit restarts it from the rest offset.
		if(!m_sprite)
			return;
		EndDamageView();
		m_bDamage			= true;
			
		//m_fDamageMove 만큼 밀림 처리			
		Vector3 vOffSet 	= m_vOffSetBase;
		// Only x is replaced, with m_fDamageMove itself rather than an amount added to the rest x.
		vOffSet.x			= m_fDamageMove;
		m_sprite.SetOffset(vOffSet);
	}

	//데미지 표현		
	public virtual void	ViewDamage()
	{
		if(m_bDamage)
		{
			Vector3 vOffset  	= m_sprite.offset;
				
			//데미지 마지막 처리 
			float fMove	= Mathf.Abs(vOffset.x);
			// Each frame the size shrinks and the sign flips: 0.2 with a rate of 1 and a 0.05 s
			// frame becomes -0.15, then 0.10, and so on.
			fMove		= Mathf.Max(0.0f, fMove - Time.deltaTime * m_fDamageMoveDecrease);
			
			if(0 < vOffset.x)
				fMove		*= -1;
			vOffset.x	= fMove;
			
			m_sprite.SetOffset(vOffset);
			// ChangeColor runs after this in LateUpdate, so while m_bChangeColor is set the red is
			// replaced in the same frame.
			m_sprite.SetColor(Color.red);
			// Ends once the offset is inside plus or minus m_fDamageMoveEnd; if the decrease
			// would overshoot past zero, the offset stops at zero and it ends this frame.
			if(0 == vOffset.x || (m_fDamageMoveEnd > vOffset.x && -m_fDamageMoveEnd < vOffset.x))
			{
				EndDamageView();
			}
		}
	}

	//데미지 종료 처리		
	protected void EndDamageView()
	{
		m_bDamage = false;
		if(m_sprite)
		{
			m_sprite.SetOffset(m_vOffSetBase);
			
			m_sprite.SetColor(m_cColor);
		}
	}
#endregion
#region 출격 애니메이션 처리
	//등장 애니메이션
	protected void Appearance()
	{
		if(m_bAppearance)
		{
			Color cColr = m_sprite.color;
			// Example: m_fTime 0.05 gives alpha 0.33; past 0.15 alpha is set to 1, and once the
			// sprite reports 1 the fade flags are cleared.
			if(ALPHA_TIME > m_fTime)
			{
				cColr.a = m_fTime / ALPHA_TIME;	
				SetColor(cColr);	
			}
			else if(1 > cColr.a)
			{
				cColr.a = 1.0f;
				SetColor(cColr);
			}
			else
			{
				m_bChangeColor = false;
				m_bAppearance = false;
			}
		}
	}
#endregion
	public virtual void LateUpdate()
	{
		if(!m_bOn)
			return;

		if(m_sprite)
		{
			m_sprite.SetLeftPixel();
		}
		ViewDamage();
		ChangeColor();
	}
	
	public virtual void Update()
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
			Attack();
		}
		
		
		
		
		
	}
	
	
	public virtual void Attack()
	{
		if(m_bDie)
			return;
		
		m_fWaitTimeAttack += Time.deltaTime;
		// With m_fAttackTime 2 the attack clip restarts each time more than 2 s have built up.
		if(m_fAttackTime < m_fWaitTimeAttack)
		{
			animation.Stop();						
			animation.Play(m_strAniAttack);
			m_fWaitTimeAttack = 0.0f;
		}				
	}
	
	public void SetJumpAni(int iId)
	{
		if(m_strAniJump.Length > iId)
			animation.Play(m_strAniJump[iId]);
	}
	
	public void DefaultAnimation()
	{
		if(m_zMove == ZOMBIE_MOVE.MOVE_FLY)
			animation.Play(m_strAniDefault);
		else
		{
			if(m_bMoveEnd)
				animation.Play(m_strAniDefault);
			else
				animation.Play(m_strAniMove);
		}
	}
}
