/*
 * A boss zombie that alternates random moves with an attack wind-up and a dash to the end line,
 * and spawns other zombies from three prefab lists on timers whenever it is not exposed. Update
 * calls the UpdateMove delegate each frame, and each phase handler reassigns it to the next one as
 * its phase ends. During the wind-up SetDamage(true) shows the weak-point marker and pauses
 * spawning, and headshots then lower both energy and the attack counter. If that counter reaches
 * zero, the boss retreats in a fail state instead of dashing. When energy runs out, the boss plays
 * its death animation, halves the time scale, tells the manager to kill all, and destroys itself
 * once the animation ends.
 */
using UnityEngine;

public class ZombieBossBigSpecialScript : ZombieScript {

    delegate void ProcessMove();
    /// <summary>
    /// Holds the current phase handler; UpdateBase, UpdateDefault, UpdateWait, UpdateFail,
    /// UpdateDash and UpdateAttack hand control on by reassigning it.
    /// </summary>
    private ProcessMove UpdateMove = null;

    public struct Stemp
    {
        public float First;
        public float Second;
    }

    /// <summary>
    /// True only between SetAttack and the end of the wind-up; HeadShot ignores every hit while it
    /// is false.
    /// </summary>
    private bool m_bBossDamage = false;
    /// <summary>
    /// Clone of m_objWeakPoint, parented at the boss origin, shown only during the wind-up.
    /// </summary>
    private GameObject m_obtTarget;

    /// <summary>
    /// Length in seconds of the red flash in ViewDamage, measured by m_fCalulateTime.
    /// </summary>
    private float m_fDamageTime = 0.5f;
    private float m_fCalulateTime = 0.0f;

    // 몬스터 소환용
    private GameObject[] m_arrRespawnList_1;
    private GameObject[] m_arrRespawnList_2;
    private GameObject[] m_arrRespawnList_3;

    /// <summary>
    /// Respawn picks a random prefab from these lists, so each list must be non-empty or indexing
    /// throws.
    /// </summary>
    public GameObject[] m_arrRespawnType_1;
    public GameObject[] m_arrRespawnType_2;
    public GameObject[] m_arrRespawnType_3;

    // 몬스터 HP
    private GameObject m_objHpGage;
    /// <summary>
    /// Full-health x scale of the gauge, read once in Start; SetGauge scales it by the fraction of
    /// m_fTotalHp left.
    /// </summary>
    private float m_fGaugeSize;
    private float m_fTotalHp;

    // 보스 사운드
    public AudioClip[] m_arrBossIn;
    public AudioClip[] m_arrBossOut;


    // 약점표시 오브젝트
    public GameObject m_objWeakPoint;
    
    // 이동관련
    private Vector3 m_vecFirstPos;
    /// <summary>
    /// Destination of the current leg; UpdateFail reuses its z as the retreat limit.
    /// </summary>
    private Vector3 m_vMoveTarget;

    private float m_fMoveSpeed_Width;
    private float m_fMoveSpeed_Deep;

    /// <summary>
    /// Current retreat speed in the fail state; it starts at distance over time and decays each
    /// frame.
    /// </summary>
    private float m_fFailSpeed_Fail;

    // 상태 관련
    private bool m_bRespawn;
    
    /// <summary>
    /// Headshots still needed before the boss gives up its attack; TargetShow resets it to
    /// AttackCount.
    /// </summary>
    private int m_iAttackCount;
    private float m_fAttackWaitTime;
    private float m_fMovingTime;

    private int m_iMoveCount;

    private float m_fDefaultTime;

    /// <summary>
    /// Set when a leg reaches its target, which tells UpdateBase to choose a new leg or start an
    /// attack.
    /// </summary>
    private bool m_bBossMoveEnd;

    // 기타
    private float m_fDirX, m_fDirZ;

    /// <summary>
    /// Renderers under the marker, including its own, which TargetView switches off one by one as
    /// the wind-up runs.
    /// </summary>
    private Renderer[] m_arrTargetTimer;

    // 난이도 적용값
    public int AttackCount = 10;
    /// <summary>
    /// Per-level tuning arrays; SetElement reads only index 2 of the single-value arrays.
    /// </summary>
    public float[] ArrRespawnTime = { 1.0f, 1.0f, 1.0f };
    public float[] ArrEnergy = { 1000.0f, 1300.0f, 1600.0f};
    public float[] ArrAttckWaitTime = { 3.0f, 2.5f, 2.0f };
    public float[] ArrMovingTime = {6.0f, 6.0f, 6.0f};
    public float[] ArrAttckDamage = {35.0f, 45.0f, 55.0f};
    public float[] ArrMoveSpeed_Width = {0.3f, 0.5f, 0.7f};
    public float[] ArrMoveSpeed_Deep = { 3.0f, 4.0f, 5.0f };

    // 상태 수치값
    public float m_fMoveSpeed_Dash = 15.0f;
    /// <summary>
    /// Retreat distance, duration and per-second speed loss used by the fail state.
    /// </summary>
    public float m_fFailDistance = 2.0f;
    public float m_fFailMoveTime = 0.5f;
    public float m_fFailMoveDecreaseRate = 0.8f;

    // 리스폰 타임
    private float[] m_fRespawnTime = new float[3];
    /// <summary>
    /// Elapsed time and threshold per spawn type; index 0, 1 and 2 map to the three lists.
    /// </summary>
    private float[] m_fTargetRespawnTime = new float[3];

    public override void Awake()
    {
        base.Awake();

        m_obtTarget = (GameObject)Instantiate(m_objWeakPoint);
        m_obtTarget.transform.parent = transform;
        m_obtTarget.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Accessing renderer.material gives this marker its own material instance, so the render
        // queue bump leaves the prefab's shared material alone.
        m_obtTarget.renderer.material.renderQueue++;
        m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();

        // 투명 머터리얼 적용 확인
        for (int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            // Gives each child renderer the marker's material, then bumps that renderer's render
            // queue.
            m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
            m_arrTargetTimer[i].material.renderQueue++;
        }
        // The marker starts hidden and not hittable until a wind-up shows it.
        TargetHide();
    }

    private void SetScript(bool bOn)
    {

    }

  
    public override void Start()
    {
      
        
        // Records the spawn position; its z bounds the random move targets and the retreat limit.
        m_vecFirstPos = transform.position;
        m_cColor = m_sprite.color;

        // 초기 애니메이션 설정
        DefaultAnimation();

        // 보스 상태 설정
        m_bRespawn = true;
        // Hides the marker and enables spawning, so the boss starts in the non-vulnerable state.
        SetDamage(false);

        SetElement();
        TargetHide();

        MoveRand();
        SetUpdateBase();

        // The gauge is found by the scene object name "BossGuage", so that object must exist when
        // Start runs.
        m_objHpGage = GameObject.Find("BossGuage").gameObject;
        m_fGaugeSize = m_objHpGage.transform.localScale.x;
        // Taken after SetElement, so the full gauge matches the energy scaled by difficulty.
        m_fTotalHp = Energy;
    }

    // 스크립트 값 설정
    private void SetElement()
    {
        m_iAttackCount = AttackCount;

        // Level is fixed, so the third entry of each tuning array is used.
        int iLv = 2;

        m_arrRespawnList_1 = m_arrRespawnType_1;
        m_arrRespawnList_2 = m_arrRespawnType_2;
        m_arrRespawnList_3 = m_arrRespawnType_3;
        // Assigns the array reference, so later edits to ArrRespawnTime change the spawn
        // thresholds directly.
        m_fTargetRespawnTime = ArrRespawnTime;

        m_fAttackWaitTime = ArrAttckWaitTime[iLv];
        m_fMovingTime = ArrMovingTime[iLv];

        Energy = ArrEnergy[iLv];
        UpgradeBossEnergy();

        m_fAttackDamage = ArrAttckDamage[iLv];

        m_fMoveSpeed_Width = ArrMoveSpeed_Width[iLv];
        m_fMoveSpeed_Deep = ArrMoveSpeed_Deep[iLv];
    }

    // 보스 적용 재정의
    protected void UpgradeBossEnergy()
    {
        // Scales energy by the manager's difficulty bonus, e.g. 1600 with a bonus of 0.25 becomes
        // 2000, then floors away any fraction.
        Energy *= (1.0f + m_objZombieManager.DifficultyEnergy());
        Energy = Mathf.Floor(Energy);
    }

    // 기본이동으로 설정(공격 반복)
    private void SetUpdateBase()
    {
        // Restarts the leg count and the phase clock, so UpdateBase measures m_fMovingTime from
        // here.
        m_iMoveCount = 0;
        m_fTime = 0.0f;

        MoveRand();
        UpdateMove = this.UpdateBase;
    }

    // 서 있을땐 타겟이 안보이게
    public void TargetHide() 
    {
        m_obtTarget.renderer.enabled = false;
        // Layer 2 is Unity's built-in Ignore Raycast layer, so raycast shots pass through the
        // hidden marker; TargetShow restores Default (0).
        m_obtTarget.layer = 2;

        for (int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            m_arrTargetTimer[i].enabled = false;
        }
    }

    // 타겟이 보이게 설정
    public void TargetShow()
    {
        m_obtTarget.renderer.enabled = true;
        m_obtTarget.layer = 0;

        // Restarts the clock that TargetView and UpdateWait measure the wind-up with, and refills
        // the headshot counter.
        m_fTime = 0.0f;
        m_iAttackCount = AttackCount;

        for (int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            m_arrTargetTimer[i].enabled = true;
        }


    }

    // 몬스터 리스폰
    private void Respawn(int iType)
    {
        GameObject respawnZombie;

        // Type 0 and 1 pick their own lists; any other value falls through to the third list.
        if (iType == 0)
            respawnZombie = m_arrRespawnList_1[Random.Range(0, m_arrRespawnList_1.Length)];
        else if (iType == 1)
            respawnZombie = m_arrRespawnList_2[Random.Range(0, m_arrRespawnList_2.Length)];
        else
            respawnZombie = m_arrRespawnList_3[Random.Range(0, m_arrRespawnList_3.Length)];


        // 몬스터 생성시 경계선 처리
        Vector3 vecRespawnPos = respawnZombie.transform.position;
        // Keeps the prefab's y and z but takes the boss's x, clamped to the same ±0.75 band
        // MoveRand uses, e.g. a boss at x 0.9 spawns at 0.75.
        vecRespawnPos.x = transform.position.x;

        if (0.75f < vecRespawnPos.x)
            vecRespawnPos.x = 0.75f;

        if (-0.75f > vecRespawnPos.x)
            vecRespawnPos.x = -0.75f;

        // The new zombie is set up by SendMessage, so each prefab needs receivers for these
        // messages or Unity reports an error.
        GameObject go = (GameObject)Instantiate(respawnZombie, vecRespawnPos, respawnZombie.transform.rotation);

        // 부모 자식관계 설정
        go.transform.parent = m_objZombieManager.transform;

        // 새로 생성된 몬스터에 기존 설정값 그대로 적용
        go.SendMessage("SetManager", m_objZombieManager);
        go.SendMessage("SetiD", 1);
        go.SendMessage("SetMove", m_zMove);
        go.SendMessage("SetUser", m_objUser);

        go.SendMessage("ViewProcess");
        

        // Tells the manager one zombie was added.
        m_objZombieManager.SendMessage("RespawnZombie", 1);

     
      
    }

    // 보스 등장
    public override void Show()
    {
        base.Show();

        // Plays a random entrance clip; m_arrBossIn must not be empty.
        int iRand = Random.Range(0, m_arrBossIn.Length);
        audio.clip = m_arrBossIn[iRand];
        audio.Play();
        TargetHide();
    }

    // 보스 HP 세팅
    private void SetGauge()
    {
        // Fraction of health left, e.g. 1000 of 2000 with a gauge size of 4 gives an x scale of 2.
        float fRetio = Energy / m_fTotalHp;

        Vector3 vecScale = m_objHpGage.transform.localScale;

        // Negative energy would flip the gauge, so the fraction is clamped at zero.
        if (0.0f > fRetio)
        {
            fRetio = 0.0f;
        }
        
        vecScale.x = m_fGaugeSize * fRetio;
        m_objHpGage.transform.localScale = vecScale;
    }
  
    public override void LateUpdate()
    {
        base.LateUpdate();

        float fDt = Time.deltaTime;

        // Timers keep running while spawning is paused, so any type that passed its threshold
        // spawns on the first frame after spawning resumes.
        for (int i = 0; i < 3; ++i) 
        {
            m_fRespawnTime[i] += fDt;
            if (m_bRespawn && m_fRespawnTime[i] > m_fTargetRespawnTime[i])
            {
                Respawn(i);
                m_fRespawnTime[i] = 0.0F;
            }
        }
    }

    // 보스 공격 여부를 설정
    protected void SetDamage(bool bDamage)
    {
        m_bBossDamage = bDamage;
        // Spawning and vulnerability are mutually exclusive: spawning stops whenever the weak
        // point is exposed.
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

    private void SetSpeed(float fSpeed)
    {
    }

    #region Public Method

    /// <summary>
    /// 몬스터의 다이 프로세스를 진행한다.
    /// 머리에 맞았을 경우 Head 애니메이션을 출력한다.
    /// </summary>
    /// <param name="bHead">머리에 맞았는지 여부</param>
    public override void ProcessDie(bool bHead)
    {
        // Runs the death sequence once: DeadBoss sets m_bDie, which stops later calls.
        if ((0.0f >= Energy) && (m_bDie == false))
        {
            Energy = 0.0f;
            SetGauge();

            int iRand = Random.Range(0, m_arrBossOut.Length);
            audio.clip = m_arrBossOut[iRand];
            audio.Play();

            EndDamageView();
            TargetHide();

            animation.Play("Zombie_fat_die");
            m_bRespawn = false;
            DeadBoss();
        }
    }

    // 보스 사망 처리
    public void DeadBoss()
    {
        m_objHpGage.transform.localScale = Vector3.zero;

        // Slows the whole game to half speed; this is a global setting, not limited to the boss.
        Time.timeScale = 0.5f;

        // Moves the boss and its first child to Ignore Raycast so further shots no longer hit it.
        gameObject.layer = 2;
        if (0 < transform.GetChildCount())
        {
            transform.GetChild(0).gameObject.layer = 2;
        }


        m_bDie = true;
        m_objZombieManager.SendMessage("AllKill");
    }

    /// <summary>
    /// Damage관련 이펙트 처리
    /// </summary>
    public override void ViewDamage()
    {
        if (m_bDamage == true)
        {
            // Shakes the sprite: the offset's size shrinks by m_fDamageMoveDecrease per second and
            // its sign flips each frame, e.g. 0.1 becomes slightly less than -0.1, then a positive
            // value again.
            m_fCalulateTime += Time.deltaTime;
            Vector3 vecPos = m_sprite.offset;

            float fAbsPos = Mathf.Abs(vecPos.x);
            fAbsPos -= Time.deltaTime * m_fDamageMoveDecrease;

            if (0.0f < vecPos.x)
            {
                fAbsPos *= -1.0f;
            }

            vecPos.x = fAbsPos;
            m_sprite.SetOffset(vecPos);

            m_sprite.SetColor(Color.red);

            // After m_fDamageTime seconds the flash ends and the colour captured in Start is
            // restored.
            if (m_fDamageTime < m_fCalulateTime)
            {
                m_fCalulateTime = 0.0f;
                EndDamageView();
                m_sprite.SetColor(m_cColor);
            }
        }
    }

    /// <summary>
    /// Zombie Script의 Update
    /// </summary>
    public override void Update()
    {
        // Checks run in order: inactive, dying, hidden, then the appearance step, and the phase
        // handler only runs once appearance is over.
        if (m_bOn == false)
            return;

        if (m_bDie == true)
        {
            UpdateDie();
            return;
        }

        if (m_bHide == true)
        {
            // A hidden boss waits until the manager's clock passes m_fViewTime, then shows itself
            // on that frame.
            if (m_objZombieManager.GetZombieTiem() > m_fViewTime)
                Show();

            return;
        }

        Appearance();

        m_fTime += Time.deltaTime;

        if (m_bAppearance == false)
            UpdateMove();
    }

    #endregion

    // 이동처리 (패턴 이동 / 패턴 공격)
    private void UpdateBase()
    {
        // Between legs, the boss attacks if the phase clock is past m_fMovingTime; otherwise it
        // picks a new leg.
        if (m_bBossMoveEnd)
        {
            if (m_fMovingTime < m_fTime)
            {
                SetAttack();
            }
            else
            {
                MoveRand();
            }
        }
        else
        {
            Move();
        }
    }

    // 원래 상태로 돌아가기 위한 처리
    private void UpdateDefault()
    {
        // Holds the pose until m_fDefaultTime, which Move set to one second past the pause start.
        if (m_fDefaultTime < m_fTime)
        {
            UpdateMove = this.UpdateBase;
            // Marks the leg as ended so UpdateBase chooses at once between a new leg and an
            // attack.
            m_bBossMoveEnd = true;
            DefaultAnimation();
        }
    }

    // 공격 대기 처리
    private void SetAttack()
    {
        // Resets the clock so the wait, TargetView and the dash trigger all count from the start
        // of the wind-up.
        m_fTime = 0.0f;
        UpdateMove = this.UpdateWait;

        SetDamage(true);

        // 보스 공격준비 준비
        SetJumpAni(0);
        
    }

    // 공격 대기 처리(3초간)
    private void UpdateWait()
    {
        // 타겟 보이기
        TargetView();


        // The counter reaches zero only through headshots in HeadShot, which means the player
        // broke the attack.
        if(0 >= m_iAttackCount)
        {
            // Fail 상태 처리
            animation.Play("Zombie_fat_fail");

            SetDamage(false);
            UpdateMove = this.UpdateFail;

            // Initial retreat speed, e.g. 2 units over 0.5 s gives 4 units per second.
            m_fFailSpeed_Fail = m_fFailDistance / m_fFailMoveTime;
            // The retreat target lies m_fFailDistance behind the boss but never past its starting
            // z.
            m_vMoveTarget.z = transform.position.z + m_fFailDistance;
            if (m_vecFirstPos.z < m_vMoveTarget.z)
            {
                m_vMoveTarget.z = m_vecFirstPos.z;
            }

        }

        // The wait ran out without enough headshots, so the boss hides the marker and dashes.
        if (m_fAttackWaitTime < m_fTime)
        {
            SetDamage(false);
            DefaultAnimation();
            UpdateMove = this.UpdateDash;
        }
    }

    // 보스 뒤로 갔다가 제위치로 오게 하는 기능
    private void UpdateFail()
    {
        Vector3 vel = transform.position;

        // Retreats toward +z while the speed drops by m_fFailMoveDecreaseRate per second, e.g. 4
        // falls to 3.6 after 0.5 s, and never goes below zero.
        vel.z += m_fFailSpeed_Fail * Time.deltaTime;
        m_fFailSpeed_Fail -= m_fFailMoveDecreaseRate * Time.deltaTime;
        if (0 > m_fFailSpeed_Fail)
        {
            m_fFailSpeed_Fail = 0;
        }


        if (m_vMoveTarget.z < vel.z)
        {
            vel.z = m_vMoveTarget.z;
        }

        transform.position = vel;

        // The fail state ends when its animation stops, whether or not the target z was reached.
        if (false == animation.IsPlaying("Zombie_fat_fail"))
        {
            SetUpdateBase();
        }
    }

    // 보스 사망처리
    private void UpdateDie()
    {
        if (animation.IsPlaying("Zombie_fat_die") == false)
        {
            m_objZombieManager.ZombieDead(true, false);
            Destroy(gameObject);
        }
    }

    // 공격 진행처리(위치 도착까지)
    private void UpdateDash()
    {
        Vector3 vecPos = transform.position;
        // Dashes toward -z at m_fMoveSpeed_Dash, e.g. 15 units/s moves 0.25 per frame at 60 fps,
        // and clamps at END_ZOMBIE_LINE.
        if (vecPos.z == END_ZOMBIE_LINE)
            return;

        vecPos.z -= m_fMoveSpeed_Dash * Time.deltaTime;

        // On reaching the line it plays the attack, and UpdateAttack returns to the base pattern
        // when that animation ends.
        if (END_ZOMBIE_LINE >= vecPos.z)
        {
            vecPos.z = END_ZOMBIE_LINE;
            animation.Play(m_strAniAttack);
            UpdateMove = this.UpdateAttack;
        }

        transform.position = vecPos;
    }

    // 공격 진행처리(애니메이션  완료까지)
    private void UpdateAttack()
    {
        if (false == animation.IsPlaying(m_strAniAttack))
        {
            SetUpdateBase();
        }
    }

    #region ProtectedMethod

    /// <summary>
    /// 일반 총으로 맞앗을 경우 처리
    /// </summary>
    /// <param name="fDamage">맞은 데미지</param>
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

        // Body hits deal one percent of their damage, e.g. 50 removes 0.5 energy, and they count
        // at any time while the boss is visible and alive.
        Energy -= fDamage * 0.01f;

        SetGauge();

        if (0.0f > Energy)
        {
            ProcessDie(false);
        }
        else
        {
            StartDamage();

            //SND	
            audio.clip = sndHitBody;
            audio.Play();
        }
        // Returns true whenever the hit was applied, false when the boss is dead or hidden.
        return true;
    }

    /// <summary>
    /// 헤드샷으로 맞앗을 경우 처리
    /// </summary>
    /// <param name="fDamage">맞은 데미지</param>
    public override void HeadShot(float fDamage)
    {
        // 보스가 데미지를 받을수 있는 시점일때만 해드샷 처리
        if (m_bBossDamage == false)
        {
            return;
        }

        // Each headshot during the wind-up uses up one of the attack count; with the default of
        // 10, ten headshots force the fail retreat.
        m_iAttackCount--;

        Energy -= fDamage;

        SetGauge();

        // The hit flash starts before the death check, so a killing headshot still begins it.
        StartDamage();

        if (0.0f >= Energy)
        {
            ProcessDie(true);
        }
        else
        {
            // 사운드
            audio.clip = sndHitHeadShot;
            audio.Play();
        }
    }

    #endregion

    // 타겟이 빨간색으로 타들어가는 연출임
    private void TargetView()
    {
        // Maps elapsed wait time onto the timer renderers: with 10 renderers and a 2 s wait, at
        // 0.5 s iTarget is 2, so renderers 0 and 1 are hidden. Once m_fTime passes the wait, every
        // renderer is off.
        int iTarget = (int)(m_fTime / m_fAttackWaitTime * m_arrTargetTimer.Length);

        for (int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            if (iTarget > i &&
                true == m_arrTargetTimer[i].enabled)
            {
                m_arrTargetTimer[i].enabled = false;
            }
        }
    }

    // 지형 이동
    private void Move()
    {
        Vector3 vel = transform.position;
        // Each axis steps toward the target by its direction sign at its own speed and snaps to
        // the target once it passes it.
        vel.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
        vel.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;

        bool bX = false;
        bool bZ = false;

        if ( m_fDirX == 1.0f)
        {
            if (vel.x > m_vMoveTarget.x)
            {
                vel.x = m_vMoveTarget.x;
                bX = true;
            }
        }
        else
        {
            if (vel.x < m_vMoveTarget.x)
            {
                vel.x = m_vMoveTarget.x;
                bX = true;
            }
        }

        if (m_fDirZ == 1.0f)
        {
            if (vel.z > m_vMoveTarget.z)
            {
                vel.z = m_vMoveTarget.z;
                bZ = true;
            }
        }
        else
        {
            if (vel.z < m_vMoveTarget.z)
            {
                vel.z = m_vMoveTarget.z;
                bZ = true;
            }
        }

        transform.position = vel;

        // A leg ends only when both axes have arrived.
        if (bX && bZ)
        {
            m_iMoveCount++;
            // Integer Random.Range excludes its upper bound, so 2 or 3 legs run before a pause; a
            // fresh threshold is drawn after every leg.
            int iRand = Random.Range(2, 4);
            if (iRand <= m_iMoveCount)
            {
                m_iMoveCount = 0;
                UpdateMove = this.UpdateDefault;
                animation.Play("Zombie_fat_default");
                // Random.Range(1, 2) with integers always returns 1, so the pause lasts one
                // second.
                m_fDefaultTime = m_fTime + Random.Range(1, 2);
            }
            else
            {
                m_bBossMoveEnd = true;
            }
        }
    }

    // 새로 이동 좌표를 설정하기
    private void MoveRand()
    {
        m_bBossMoveEnd = false;

        // The new target lies within ±0.75 in x and between the starting z and END_ZOMBIE_LINE in
        // z.
        m_vMoveTarget.x = Random.Range(-0.75f, 0.75f);
        m_vMoveTarget.z = Random.Range(m_vecFirstPos.z, END_ZOMBIE_LINE);
        
        Vector3 vel = transform.position;
        // Directions are fixed when the leg is chosen; if the boss already matches a target
        // coordinate, the sign is +1 and Move snaps that axis in place on the next frame.
        m_fDirX = vel.x > m_vMoveTarget.x ? -1.0f : 1.0f;
        m_fDirZ = vel.z > m_vMoveTarget.z ? -1.0f : 1.0f;
    }
}
