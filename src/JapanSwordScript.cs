/*
 * Melee weapon on the CommonGunsScript interface. Start plays the ready pose and caches the
 * FpsManagerScript on the parent and the scene's ZombieManager object, which StartFire and Damage
 * both rely on. Each swing plays the slash and effect animations, kills every zombie in reach
 * under ZombieManager, and plays the sword sound. The first Damage call ends the mission, and
 * m_bDead keeps later hits from repeating it.
 */
using UnityEngine;

public class JapanSwordScript : CommonGunsScript
{
    private const string STR_ANI_READY = "FPS_japanesesword_ready";
    private const string STR_ANI_SWORD1 = "FPS_japanesesword_shot";
    private const string STR_ANI_SWORD2 = "FPS_japanesesword_shot2";
    private const string STR_ANI_SWORDEFFECT1 = "Fire_03";
    private const string STR_ANI_SWORDEFFECT2 = "Fire_04";
    /// <summary>
    /// Reach is tested on world z alone: a zombie counts as in range whenever its z is below 8,
    /// whatever its x or y.
    /// </summary>
    private const float SWORD_ARRANGE = 8f;

    // Animation변수.
    public GameObject m_objAnimation = null;
    public Animation m_aniSwordEffect = null;

    // Sound변수.
    public AudioClip m_sndSword = null;

    // 기타변수.
    private FpsManagerScript m_sFpsManager = null;
    private GameObject m_objZombieManager = null;
    
    // 내부변수.
    bool m_bDead = false;

    override public void Start()
    {
        // Animation.
        m_objAnimation.animation.Play(STR_ANI_READY);

        // 기타변수.
        m_sFpsManager = transform.parent.GetComponent<FpsManagerScript>();
        m_objZombieManager = GameObject.Find("ZombieManager").gameObject;

        // ResetDatav
        IninData();
    }

    private void IninData()
    {
        m_bDead = false;
    }

    override public void Update()
    {
    }

    // 기본 애니메이션 호출
    override public void DefaultAnimation()
    {
        // Animation.
        m_objAnimation.animation.Stop();
        m_objAnimation.animation.Play(STR_ANI_READY);
    }

    // 총 발사
    override public void StartFire(FireRateMode eFireMode)
    {
        // Animation.
        m_objAnimation.animation.Stop();
        m_objAnimation.animation.Play(STR_ANI_SWORD1);
        m_aniSwordEffect.Play(STR_ANI_SWORDEFFECT1);

        CutZombie();
        SwordSound();
    }

    private void SwordSound()
    {
        audio.clip = m_sndSword;
        audio.Play();
    }

    private void CutZombie()
    {
        // 검 범위 안에 있는 좀비 전부 죽은 상태로 만든다.
        for( int i = 0 ; i < m_objZombieManager.transform.childCount ; i++ )
        {
            GameObject obj = m_objZombieManager.transform.GetChild(i).gameObject;
            ZombieScript sZombieScript = obj.GetComponent("ZombieScript") as ZombieScript;
            if( SWORD_ARRANGE > sZombieScript.transform.position.z )
            {
                // A hiding zombie is skipped even inside reach.
                if( sZombieScript.OnHide() == false )
                    sZombieScript.HeadShot(500f);
            }
        }
    }

    override public void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
	{
        if( m_bDead == true )
            return;

        m_sFpsManager.SendMessage("MissionFail");
        m_objZombieManager.SendMessage("MissionFailed");
        
        // FailedScript is added by name and then fetched back so it can be enabled and started at
        // once.
        gameObject.AddComponent("FailedScript");
        FailedScript s_script = GetComponent("FailedScript") as FailedScript;
        s_script.enabled = true;
        s_script.OnStart();
        m_bDead = true;
    }
}
