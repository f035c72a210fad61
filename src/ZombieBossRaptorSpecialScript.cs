/*
 * Runs a boss enemy that wanders the field, launches one of two dash attacks at intervals, and
 * spawns minions from three pools on separate timers while it is not exposed. The current
 * behaviour is held in the UpdateMove delegate. Update advances m_fTime and calls it, each state
 * method swaps in the next state, and SetUpdateBase returns the boss to wandering with a fresh
 * timer. During attack windows SetDamage(true) shows a weak point, pauses spawning and lets
 * HeadShot land, and each headshot uses up one of AttackCount. When Energy runs out, the boss
 * damages every other visible zombie under the manager, plays its death animation and destroys
 * itself after it ends.
 */
using UnityEngine;

public class ZombieBossRaptorSpecialScript : ZombieScript
{
    #region CONSTMAX
    //----------------------------------------------------------------------
    const float m_fPowerDashTime = 1.0f;
    //----------------------------------------------------------------------
    #endregion

    #region ENUM 
    //----------------------------------------------------------------------
    enum BossRaptorATTACK
    {
        /// <summary>
        /// SetAttack picks between these two values with even odds.
        /// </summary>
        RAPTOR_ATTACK_DASH = 0,
        RAPTOR_ATTACK_POWERDASH,

    }
    //----------------------------------------------------------------------
    #endregion
    private bool m_bBossDamage;

    /// <summary>
    /// Weak point instance created in Awake at the boss origin, shown only during attack windows.
    /// </summary>
    private GameObject m_obtTarget;

    /// <summary>
    /// Time spent in the current red damage flash; ViewDamage resets it once it passes
    /// m_fDamageTime.
    /// </summary>
    private float m_fCalulateTime;

    /// <summary>
    /// Set in SetElement to the same arrays as the public m_arrRespawnType fields; index 0, 1 and 2
    /// match the three spawn timers.
    /// </summary>
    private GameObject[] m_arrRespawnList_1;
    private GameObject[] m_arrRespawnList_2;
    private GameObject[] m_arrRespawnList_3;

    #region PUBLIC
    //----------------------------------------------------------------------
    public GameObject[] m_arrRespawnType_1;
    public GameObject[] m_arrRespawnType_2;
    public GameObject[] m_arrRespawnType_3;

    private GameObject m_objHpGage;
    private float m_fGaugeSize;
    private float m_fTotalHp;

    private float m_fDamageTime = 0.5f;

    /// <summary>
    /// Headshots allowed per attack window, restored by TargetShow each time the weak point
    /// appears.
    /// </summary>
    public int AttackCount = 10;

    /// <summary>
    /// Seconds between spawns for each of the three pools; SetElement hands this same array to
    /// LateUpdate.
    /// </summary>
    public float[] ArrRespawnTime = { 1.0f, 1.0f, 1.0f };

    /// <summary>
    /// Indexed by level, but SetElement always uses index 2, so base energy is 1000 before the
    /// difficulty multiplier.
    /// </summary>
    public float[] ArrEnergy = { 500.0f, 750f, 1000.0f };

    public AudioClip[] m_arrBossIn;
    public AudioClip[] m_arrBossOut;

    public GameObject m_objWeakPoint;

    /// <summary>
    /// Only index 2 of each array is read, giving a 2 second attack window and 10 seconds of
    /// wandering.
    /// </summary>
    public float[] ArrAttckWaitTime = { 4.0f, 3.0f, 2.0f };
    public float[] ArrMovingTime = { 10.0f, 10.0f, 10.0f };
    /// <summary>
    /// Units per second: sideways wandering, depth wandering, and the plain dash.
    /// </summary>
    public float m_fMoveSpeed_Width = 0.5f;
    public float m_fMoveSpeed_Deep = 4.0f;
    public float m_fMoveSpeed_Dash = 15.0f;
    #endregion

    #region PRIVATE
    //----------------------------------------------------------------------
    private float[] m_fRespawnTime = new float[3];
    /// <summary>
    /// Position captured in Start; the back limit for wandering in z and the landing point of the
    /// power dash jump.
    /// </summary>
    private Vector3 m_vecFirstPos;
    private float[] m_fTargetRespawnTime = new float[3];
    /// <summary>
    /// Only x and z are used, as the wandering destination picked by MoveRand.
    /// </summary>
    private Vector3 m_vMoveTarget;
    private bool m_bRespawn;
    //공격할수있는 횟수
    private int m_iAttackCount;
    //공격대기 시간
    private float m_fAttackWaitTime;
    //움직임 시간
    private float m_fMovingTime;
    /// <summary>
    /// Always -1 or 1; Move uses the sign to tell when an axis has passed its target.
    /// </summary>
    private float m_fDirX;
    private float m_fDirZ;

    /// <summary>
    /// False while the power dash jump is rising, true once the apex is passed.
    /// </summary>
    private bool m_bUp;
    private float m_fUpY;
    private float m_fUpSpeed;
    private float m_fFrontSpeed;


    /// <summary>
    /// Renderers found under the weak point, the root included; TargetView hides them one by one as
    /// a countdown.
    /// </summary>
    private Renderer[] m_arrTargetTimer;

    private BossRaptorATTACK m_eAttack;
    /// <summary>
    /// Current per-frame state, called by Update; it must be set before the first Update runs.
    /// </summary>
    private ProcessMove UpdateMove;
    //----------------------------------------------------------------------
    #endregion

    //----------------------------------------------------------------------
    #region UNITY_FUNC
    public override void Awake()
    {
        base.Awake();

        m_obtTarget = (GameObject)Instantiate(m_objWeakPoint);
        m_obtTarget.transform.parent = this.transform;
        m_obtTarget.transform.localPosition = Vector3.zero;
        // Raises the render queue by one so the weak point draws after objects on the original
        // queue.
        m_obtTarget.renderer.material.renderQueue += 1;

        m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            // Each renderer in the set gets the weak point's material, and its queue is then
            // raised once more.
            m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
            m_arrTargetTimer[i].material.renderQueue += 1;
        }

        // The weak point starts hidden until an attack window opens.
        TargetHide();
    }

    protected override void View(bool bView)
    {
        base.View(bView);

        // bView true hides (as in ZombieScript.View), so the weak point hides with the boss and
        // returns on showing again only if an attack window is open.
        if(!bView)
        {
            if (m_bBossDamage)
            {
                TargetShow();
            }
        }
        else
        {
            TargetHide();
        }
    }

    private void SetScript(bool bOn)
    {
    }

    public override void Start()
    {
        m_vecFirstPos = transform.position;

        m_cColor = m_sprite.color;
        DefaultAnimation();

        m_bRespawn = true;

        // Closes any window and, because SetDamage sets m_bRespawn to the opposite, leaves
        // spawning enabled.
        SetDamage(false);
        SetElement();

        TargetHide();
        //전체 이동 스크립트
        MoveRand();

        // Sets UpdateMove before the first Update; without it, Update would call a null delegate.
        SetUpdateBase();

        // The gauge object is found by name, and its starting width is kept so SetGauge can scale
        // from it.
        m_objHpGage = GameObject.Find("BossGuage").gameObject;
        m_fGaugeSize = m_objHpGage.transform.localScale.x;

        // Read after SetElement, so the full value includes the difficulty multiplier and the
        // gauge starts at 100%.
        m_fTotalHp = Energy;
    }

    private void SetElement()
    {
        m_iAttackCount = AttackCount;

        //난이도
        int iLevel = 2;

        //나타나는 종류
        m_arrRespawnList_1 = m_arrRespawnType_1;
        m_arrRespawnList_2 = m_arrRespawnType_2;
        m_arrRespawnList_3 = m_arrRespawnType_3;

        // Shares the public array, so inspector changes to ArrRespawnTime apply to the spawn
        // timers.
        m_fTargetRespawnTime = ArrRespawnTime;
        
        //공격 대기 시간
        m_fAttackWaitTime = ArrAttckWaitTime[iLevel];

        //공격 시간
        m_fMovingTime = ArrMovingTime[iLevel];

        //보스 체력
        Energy = ArrEnergy[iLevel];
        UpgradeBossEnergy();
    }

    //보스 체력 상승 (멀티)
    protected void UpgradeBossEnergy()
    {
        // Example: 1000 energy with DifficultyEnergy 0.25 becomes 1250, and the floor drops any
        // fraction.
        Energy *= 1 + m_objZombieManager.DifficultyEnergy();
        Energy = Mathf.Floor(Energy);
    }

    private delegate void ProcessMove();
    void SetUpdateBase()
    {
        m_fTime = 0;
        // UpdateBase wanders until m_fMovingTime elapses.
        UpdateMove = UpdateBase;
    }

    public void TargetHide()
    {
        m_obtTarget.renderer.enabled = false;
        // Layer 2 is Unity's Ignore Raycast layer, so the hidden weak point cannot be hit;
        // TargetShow puts it back on Default.
        m_obtTarget.layer = 2;

        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            m_arrTargetTimer[i].enabled = false;
        }
    }

    public void TargetShow()
    {
        m_obtTarget.renderer.enabled = true;
        m_obtTarget.layer = 0;

        // Restarts the countdown that TargetView reads and restores the headshot budget. View
        // calls this too when the boss reappears mid-window.
        m_fTime = 0;

        m_iAttackCount = AttackCount;

        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            m_arrTargetTimer[i].enabled = true;
        }
    }
    //----------------------------------------------------------------------
    #endregion

    //----------------------------------------------------------------------
    #region RESPAWN
    private void Respawn(int iType)
    {
        GameObject objRespawn;
        // 0 and 1 select the first two pools; any other value falls to the third.
        if(iType == 0)
        {
            objRespawn = m_arrRespawnList_1[Random.Range(0, m_arrRespawnList_1.Length)];
        }
        else if(iType == 1)
        {
            objRespawn = m_arrRespawnList_2[Random.Range(0, m_arrRespawnList_2.Length)];
        }
        else
        {
            objRespawn = m_arrRespawnList_3[Random.Range(0, m_arrRespawnList_3.Length)];
        }
        
        // Keeps the prefab's y and z but spawns at the boss's x, clamped to the same ±0.75 band
        // used for wandering.
        Vector3 vNewPos = objRespawn.transform.position;
        vNewPos.x = transform.position.x;

        if(0.75f< vNewPos.x)
        {
            vNewPos.x = 0.75f;
        }

        if(-0.75f > vNewPos.x)
        {
            vNewPos.x = -0.75f;
        }

        GameObject objNew = (GameObject)Instantiate(objRespawn,vNewPos,objRespawn.transform.rotation);
        
        objNew.transform.parent = m_objZombieManager.transform;

        // The messages set manager, id, move and user before ViewProcess runs on the new zombie.
        objNew.SendMessage("SetManager",m_objZombieManager);
        objNew.SendMessage("SetiD",1);
        objNew.SendMessage("SetMove",m_zMove);
        objNew.SendMessage("SetUser",m_objUser);

        objNew.SendMessage("ViewProcess");

        // Tells the manager that one more zombie is active.
        m_objZombieManager.SendMessage("RespawnZombie",1);
    }

    public override void Show()
    {
        base.Show();
        
        int iRend = Random.Range(0, m_arrBossIn.Length);
        audio.clip = m_arrBossIn[iRend];
        audio.Play();

        TargetHide();
    }
    #endregion

    //----------------------------------------------------------------------
    #region GET/SET
    private void SetGauge()
    {
        // Example: 600 of 1200 energy with a starting width of 2 gives a gauge width of 1.
        float fTotalGauge = Energy / m_fTotalHp;

        Vector3 vTmp = m_objHpGage.transform.localScale;
        vTmp.x = m_fGaugeSize * fTotalGauge;

        m_objHpGage.transform.localScale = vTmp;
    }
    //----------------------------------------------------------------------
    public override void LateUpdate()
    {
        base.LateUpdate();

        float fDeltaTime = Time.deltaTime;


        // The three timers keep counting while spawning is paused, so any pool already past its
        // interval spawns on the first frame after a window closes.
        for(int i = 0;i<3;++i)
        {
            m_fRespawnTime[i] += fDeltaTime;

            if(m_bRespawn && m_fRespawnTime[i] > m_fTargetRespawnTime[i])
            {
                Respawn(i);
                m_fRespawnTime[i] = 0;
            }
        }
    }

    protected void SetDamage(bool bDamage)
    {
        m_bBossDamage = bDamage;
        // An open window and spawning are kept mutually exclusive.
        m_bRespawn = !bDamage;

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
    //----------------------------------------------------------------------
    #endregion

    //----------------------------------------------------------------------
    #region DIE
    public override void ProcessDie(bool bHead)
    {
        // The m_bDie check stops a second hit from replaying the death sequence; Energy is clamped
        // so the gauge shows empty.
        if (0 >= Energy && !m_bDie)
        {
            Energy = 0;
            SetGauge();
            m_bDie = true;

            int iRend = Random.Range(0, m_arrBossOut.Length);
            audio.PlayOneShot(m_arrBossOut[iRend]);

            EndDamageView();

            TargetHide();
            animation.Play("Zombie_raptor_die");

            m_bRespawn = false;

            //나머지 모든 좀비를 종료 한다.
            for (int i = 0; i < m_objZombieManager.transform.GetChildCount(); i++)
            {
                GameObject objZombie = m_objZombieManager.transform.GetChild(i).gameObject;
                ZombieScript zZombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;
                if (!zZombieScript.OnHide())
                {
                    zZombieScript.Damage(10000);
                }
            }

            //체력 ui를 제거
            DeadBoss();
        }
    }

    public void DeadBoss()
    {
        //체력 ui를 제거 한다.
        m_objHpGage.transform.localScale = Vector3.zero;
        // Moves the boss and its first child to Ignore Raycast so no further hits register.
        gameObject.layer = 2;

        if (0 < transform.GetChildCount())
        {
            transform.GetChild(0).gameObject.layer = 2;
        }

        m_bDie = true;
    }
    //----------------------------------------------------------------------
    #endregion

    public override void ViewDamage()
    {
        if (m_bDamage)
        {
            m_fCalulateTime += Time.deltaTime;

            //뒤로 가게 하고, 데미지 용량 표시를 줄입니다.
            Vector3 vOffset = m_sprite.offset;

            // The sprite offset flips sign each frame while its size shrinks at
            // m_fDamageMoveDecrease per second. Example: 0.1 with decrease 0.2 and a 0.1 s frame
            // becomes -0.08.
            float fPlusMinusY = Mathf.Abs(vOffset.x);
            fPlusMinusY -= Time.deltaTime * m_fDamageMoveDecrease;

            //음수면 양수로, 양수면 음수로
            if (0.0f < vOffset.x)
            {
                fPlusMinusY *= -1;
            }

            vOffset.x = fPlusMinusY;

            m_sprite.SetOffset(vOffset);

            //빨간색으로
            m_sprite.SetColor(Color.red);

            // After 0.5 s the flash ends and the original colour captured in Start comes back.
            if (m_fDamageTime < m_fCalulateTime)
            {
                //다시 되돌림
                m_fCalulateTime = 0;
                EndDamageView();

                m_sprite.SetColor(m_cColor);
            }
        }
    }

    public override void Update()
    {
        // Order matters: inactive bosses do nothing, dying bosses only wait on the death
        // animation, and hidden ones wait until the manager's clock passes m_fViewTime.
        if (!m_bOn)
        {
            return;
        }

        if (m_bDie)
        {
            UpdateDie();
            return;
        }
        else if (m_bHide)
        {
            float fZombieTime = m_objZombieManager.GetZombieTiem();
            if (fZombieTime > m_fViewTime)
            {
                Show();
            }
            return;
        }

        Appearance();

        // The timer advances before the state runs, so its time checks include this frame.
        m_fTime += Time.deltaTime;

        UpdateMove();
    }

    void UpdateDie()
    {
        // The boss object is destroyed once the death animation has finished.
        if (!animation.IsPlaying("Zombie_raptor_die"))
        {
            //모든 좀비를 죽인다.
            m_objZombieManager.ZombieDead(true,false);

            //보스 파괴
            Destroy(gameObject);
        }
    }
    //파이어의 데미지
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

        //투명이 아니면 데미지
        Energy -= fDamage * 0.01f;

        SetGauge();

        if (0 > Energy)
        {
            ProcessDie(false);
        }
        else
        {
            //데미지 시작, 먼저 맞는 것으로 체크
            StartDamage();

            audio.clip = sndHitBody;
            audio.Play();
        }

        return true;
    }

    public override void HeadShot(float fDamage)
    {
        // Headshots land only while a window is open, each one using up a hit from the budget that
        // the attack states check.
        if (!m_bBossDamage)
        {
            return;
        }

        m_iAttackCount--;

        //데미지 수식이 다름
        Energy -= fDamage;

        SetGauge();
        //데미지 시작, 먼저 맞는 것으로 체크
        StartDamage();

        if (0 >= Energy)
        {
            ProcessDie(true);
        }
        else
        {
            audio.clip = sndHitHeadShot;
            audio.Play();
        }
    }

    #region ATTACK
    void TargetView(float fWaitTime)
    {
        // Counts how many timer pieces should be gone by now; at half the wait with 8 pieces,
        // iShowSize is 4, so pieces 0 to 3 are hidden. The count uses m_fTime, which TargetShow
        // resets to 0.
        int iShowSize = (int)((m_fTime / fWaitTime) * m_arrTargetTimer.Length);

        // Pieces are only ever hidden here; TargetShow re-enables the full set for the next
        // window.
        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            if (iShowSize > i)
            {
                if(m_arrTargetTimer[i].enabled)
                {
                    m_arrTargetTimer[i].enabled = false;
                }
            }
        }
    }

    void Move()
    {
        Vector3 vecMove = transform.position;

        // Each axis steps toward the target and is clamped when it passes. A new target is picked
        // only once both axes arrive, so the slow x axis often settles last.
        vecMove.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
        vecMove.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;

        bool bWidth = false;
        bool bDeep = false;

        if(m_fDirX == 1)
        {
            if(vecMove.x > m_vMoveTarget.x)
            {
                vecMove.x = m_vMoveTarget.x;
                bWidth = true;
            }
        }
        else
        {
            if(vecMove.x < m_vMoveTarget.x)
            {
                vecMove.x = m_vMoveTarget.x;
                bWidth = true;
            }
        }

        if(m_fDirZ == 1)
        {
            if(vecMove.z > m_vMoveTarget.z)
            {
                vecMove.z = m_vMoveTarget.z;
                bDeep = true;
            }
        }
        else
        {
            if(vecMove.z < m_vMoveTarget.z)
            {
                vecMove.z = m_vMoveTarget.z;
                bDeep = true;
            }
        }

        transform.position = vecMove;

        if(bWidth && bDeep)
        {
            MoveRand();
        }
    }

    void MoveRand()
    {
        // The target x lies in ±0.75, and the target z lies between the start z and
        // END_ZOMBIE_LINE; an axis already on target gets direction 1.
        m_vMoveTarget.x = Random.Range(-0.75f, 0.75f);
        m_vMoveTarget.z = Random.Range(m_vecFirstPos.z, END_ZOMBIE_LINE);

        Vector3 vNewPos = transform.position;

        m_fDirX = vNewPos.x > m_vMoveTarget.x ? -1 : 1;
        m_fDirZ = vNewPos.z > m_vMoveTarget.z ? -1 : 1;
    }

    void UpdateBase()
    {
        Move();

        // After m_fMovingTime seconds of wandering, an attack starts.
        if(m_fMovingTime < m_fTime)
        {
            SetAttack();
        }
    }

    void SetAttack()
    {
        m_fTime = 0;

        // Random.Range over integers returns 0 to 49, so values below 25 give each attack a 50%
        // chance.
        m_eAttack = (BossRaptorATTACK)(Random.Range(0, 50) < 25 ? 0 : 1);

        if(m_eAttack == BossRaptorATTACK.RAPTOR_ATTACK_DASH)
        {
            UpdateMove = UpdateAttackDash_One;
            // The plain dash opens its window at once behind a jump animation; the power dash
            // opens its window only after landing.
            SetDamage(true);
            SetJumpAni(0);
        }
        else if(m_eAttack == BossRaptorATTACK.RAPTOR_ATTACK_POWERDASH)
        {
            UpdateMove = UpdateAttackPowerDash_One;
        }
    }

    void UpdateFail()
    {
        if(!animation.IsPlaying("Zombie_raptor_fail"))
        {
            SetUpdateBase();
        }
    }


    void UpdateAttackDash_One()
    {
        TargetView(m_fAttackWaitTime);

        // Running out of headshots switches to the fail animation. If the wait also ends this same
        // frame, the next branch overrides UpdateMove and the boss dashes instead.
        if (0 >= m_iAttackCount)
        {
            animation.Play("Zombie_raptor_fail");
            SetDamage(false);
            UpdateMove = UpdateFail;
        }

        if (m_fAttackWaitTime < m_fTime)
        {
            SetDamage(false);
            DefaultAnimation();
            UpdateMove = UpdateAttackDash_Two;
        }
    }

    void UpdateAttackDash_Two()
    {
        Vector3 vecNewPos = transform.position;

        // Once the boss has been clamped exactly onto the line it stays put until the attack state
        // takes over.
        if(vecNewPos.z == END_ZOMBIE_LINE)
        {
            return;
        }

        // Dashes toward lower z; reaching the line plays the attack animation and waits on it.
        vecNewPos.z -= m_fMoveSpeed_Dash * Time.deltaTime;

        if(END_ZOMBIE_LINE >= vecNewPos.z)
        {
            vecNewPos.z = END_ZOMBIE_LINE;
            //공격으로 전이
            animation.Play(m_strAniAttack);
            UpdateMove = UpdateAttackDash_Three;
        }        

        transform.position = vecNewPos;
    }

    void UpdateAttackDash_Three()
    {
        if(!animation.IsPlaying(m_strAniAttack))
        {
            SetUpdateBase();
        }
    }

    void UpdateAttackPowerDash_One()
    {
        // One-frame setup for the jump. The apex is 1 unit above the start y and the rise takes
        // about 0.3 s. Forward speed covers the way back to the start z in 0.6 s; from z 2 to a
        // start z of 8 that is 10 units/s.
        m_fUpY = m_vecFirstPos.y + 1.0f;
        m_fUpSpeed = 1.0f / 0.3f;
        m_fFrontSpeed = (m_vecFirstPos.z - transform.position.z) / 0.6f;

        animation.Play("Zombie_raptor_jump");
        m_bUp = false;
        UpdateMove = UpdateAttackPowerDash_Two;
    }

    void UpdateAttackPowerDash_Two()
    {
        Vector3 vNewPos = transform.position;

        if(!m_bUp)
        {
            vNewPos.y += m_fUpSpeed * Time.deltaTime;

            if(m_fUpY < vNewPos.y)
            {
                m_bUp = true;
            }
        }
        else
        {
            vNewPos.y -= m_fUpSpeed * Time.deltaTime;

            // Tests the position from before this frame's move, so the landing snap happens one
            // frame after the boss drops below the start y.
            if(m_vecFirstPos.y > transform.position.y)
            {
                vNewPos.y = m_vecFirstPos.y;
                DefaultAnimation();

                UpdateMove = UpdateAttackPowerDash_Three;
                vNewPos.z = m_vecFirstPos.z;

                // Example: start z 8 and a line at 0 gives 8 units/s, so the final dash lasts
                // m_fPowerDashTime.
                m_fFrontSpeed = (m_vecFirstPos.z - END_ZOMBIE_LINE) / m_fPowerDashTime;
                SetDamage(true);
            }            
        }

        vNewPos.z += m_fFrontSpeed * Time.deltaTime;

        // Keeps the backward jump from overshooting the start z.
        if(m_vecFirstPos.z < vNewPos.z)
        {
            vNewPos.z = m_vecFirstPos.z;
        }

        transform.position = vNewPos;
    }

    void UpdateAttackPowerDash_Three()
    {
        // Same headshot check as the plain dash, but movement continues. Reaching the line in the
        // same frame overrides the fail state with the attack.
        TargetView(m_fPowerDashTime);

        if (0 >= m_iAttackCount)
        {
            animation.Play("Zombie_raptor_fail");
            SetDamage(false);
            UpdateMove = UpdateFail;
        }

        Vector3 vNewPos = transform.position;

        vNewPos.z -= m_fFrontSpeed * Time.deltaTime;

        if(END_ZOMBIE_LINE >= vNewPos.z)
        {
            vNewPos.z = END_ZOMBIE_LINE;
            animation.Play("Zombie_raptor_attack2");
            UpdateMove = UpdateAttackPowerDash_Four;
            SetDamage(false);
        }

        transform.position = vNewPos;
    }

    void UpdateAttackPowerDash_Four()
    {
        // Returns to wandering once the power attack animation has finished.
        if (!animation.IsPlaying("Zombie_raptor_attack2"))
        {
            SetUpdateBase();
        }
    }
    #endregion
}
