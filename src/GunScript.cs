/*
 * Runs a first-person gun. It builds the gun's stats from its gun data and the player's equipped
 * items, fires a ray from the screen centre at a timed rate while firing is on, and handles each
 * hit by its collider tag. It also tracks the magazine, the reserve ammo and the gun's own health,
 * held in fDuration. Update adds game time to the fire, sound and reload timers and calls AutoFire
 * between StartFire and EndFire. Stats in m_CurrentdataGun are rebuilt from the unchanged
 * m_RefdataGun, so repeated rebuilds don't stack. Start must run first, because it finds the scene
 * text meshes and gauges that the other methods write to.
 */
using UnityEngine;
using System;

public class GunScript : CommonGunsScript
{
    private const int THREE_FIRE = 3;
    private const int INFINITY_SHELL = 999;

    protected const int BLOOD_COUNT = 3;

    private const float DAMAGE_RATE = 0.5f;

    #region GameObject and Components
    /// <summary>
    /// Screen blood overlays, indexed 0 to 4 by the DAMAGE_DIR value, with 5 for bats and 6 for
    /// small zombies; m_sDamage holds their BloodScript components in the same order.
    /// </summary>
    private GameObject[] m_objDamage = new GameObject[7];
    private BloodScript[] m_sDamage = new BloodScript[7];
    public GameObject objGun;
    public Animation aniFire;

    public string strReady;
    public string strShot;
    public string strReload;

    public AudioClip sndFire;
    public AudioClip sndReload;
    public AudioClip sndEmpty;

	public FpsManagerScript m_sFpsManager;
    private GameObject m_objZombieManager;

    #endregion

    #region variable1
    /// <summary>
    /// Pool of body-hit blood effects, reused in turn through m_iBloodCount; its size must be at
    /// least BLOOD_COUNT.
    /// </summary>
    private GameObject[] m_objTargetBlood = new GameObject[3];

    private Vector3 m_vPos;

    private FireRateMode m_eFireMode;

    /// <summary>
    /// Seconds since the last shot; AutoFire fires once this passes the gun's Speed, so a lower
    /// Speed means faster fire.
    /// </summary>
    protected float m_fTimeReFire;
    /// <summary>
    /// Separate timer for the fire sound, so the sound can be held to a minimum gap even when shots
    /// come faster.
    /// </summary>
    private float m_fTimeReFireSound;
    private float m_fTime;

    /// <summary>
    /// Set by StartFire and cleared by EndFire; while it is true, Update calls AutoFire every
    /// frame.
    /// </summary>
    private bool m_bFire;

    private int m_iFireCount;

    /// <summary>
    /// Rounds in the magazine; in reload-free mode it holds the whole reserve, so it is never
    /// refilled from m_iShellTotalCount.
    /// </summary>
    protected int m_iShellCount;
    /// <summary>
    /// Reserve ammo outside the magazine; ChangeTotalShell leaves it unchanged while infinite
    /// cartridges are equipped.
    /// </summary>
    public int m_iShellTotalCount;

    /// <summary>
    /// Maximum health, the floored fDuration after stats are built; SetGauge and EndGame divide by
    /// it.
    /// </summary>
    private float m_fTotalHp;


	/// The amount of damage shock absorbed during the Berserk mode ///
	private float m_fDamageDefense = 1f;

    /// <summary>
    /// Reference stats at level 0, read but not changed, so SetGun and SetBersekGun can rebuild
    /// current values from a fixed base.
    /// </summary>
    private GunData m_RefdataGun;
    /// <summary>
    /// Live stats; fDuration here also serves as the gun's current health, which Damage lowers.
    /// </summary>
    protected GunData m_CurrentdataGun;


    #region GameObject
    protected TextMesh m_txtShellCount;
    private TextMesh m_txtShellTotalCount;

    private TextMesh m_txtCurrentHp;
    private TextMesh m_txtTotalHp;
    #endregion


    /// <summary>
    /// Shots fired and shots that hit a tagged object; EndGame divides the second by the first to
    /// get accuracy.
    /// </summary>
    protected float m_fTotalFire;
    protected float m_fAccuracyFire;

    #region Animation Time
    public float m_fReloadTime;

    /// <summary>
    /// Time spent in the current reload; CreateShell runs once it passes m_fReloadTime.
    /// </summary>
    private float m_fRTime;

    private bool m_bReload;
    #endregion

	#region GaugeBar and GaugeSize
	// Hp ¹ÙÀÇ ÃÊ±â Å©±â.
	private GameObject m_objHpGage;
	private GameObject m_objGunGage;

	/// <summary>
	/// Starting x scales of the HP and kill gauges, captured in Start before any resize; each gauge
	/// is drawn as a fraction of these.
	/// </summary>
	private float m_fGaugeSize;
	private float m_fGunGaugeSize;
	#endregion

    #region Gun Item Value
    private int m_iLevel;

    private float m_fUpGradeTime;

    private bool m_bUpGrage;

    private Color baseColor;
    private GameObject m_objTargetHeadBlood;
    /// <summary>
    /// Index of the next blood effect in m_objTargetBlood, wrapping back to 0 at BLOOD_COUNT.
    /// </summary>
    private int m_iBloodCount;
    protected GameObject m_objTargetEffect;
    protected GameObject m_aniTargetEffect;
    #endregion

    #region GameObject
    // Level Setting.
    private ExText m_txtGunLevel;
    #endregion

    private bool m_bDead;

    private bool m_bDamageEffect;

    /// <summary>
    /// Equipment flags read from ItemData slots 2 and 1; m_bAllFree is true only when both are
    /// equipped, and it then skips every ammo count and display.
    /// </summary>
    protected bool m_bReloadFree;
    private bool m_bInfinityCartridge;
    private bool m_bAllFree;

    // Hp°¡ Àı¹İ ÀÌÇÏ¸é Áö¿ø »ç´ë ½ÎÀÌ·».!
    private float m_fDangerDuration;

	// ¹ùÄ¿ »óÅÂ. 0 -> ÀÏ¹İ »óÅÂ.
	protected BERSERK_MODE m_eBerserk = BERSERK_MODE.BerserkNon;
    #endregion

    #region Function
    public override void Start()
    {
        // Screen centre in pixels; every aim ray and the damage-direction ray are cast through
        // this point.
        m_vPos = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        objGun.animation.Play(strShot);
        m_fTimeReFire = 0;
        m_fTimeReFireSound = 0;
		m_fDamageDefense = 1f;

        m_bFire = false;

        m_bAllFree = false;

        // ÀåÀü¼®°ú ¹«ÇÑÀ¥Á¯ ÃÊ±âÈ­.
        m_bReloadFree = GameManager.instance.ItemData[2].Equip;
        m_bInfinityCartridge = GameManager.instance.ItemData[1].Equip;

        if (m_bReloadFree && m_bInfinityCartridge)
            m_bAllFree = true;

        // Gun Gage.
        m_objHpGage = GameObject.Find("guage").gameObject;
        // The gauge's starting width is saved here before SetGunAbility calls SetGauge, which
        // scales from this value.
        m_fGaugeSize = m_objHpGage.transform.localScale.x;

        m_objGunGage = GameObject.Find("Weaponguage").gameObject;
        m_fGunGaugeSize = m_objGunGage.transform.localScale.x;


        // In all-free mode no ammo labels are found, so the later ammo display code checks the
        // text mesh before writing to it.
        if (!m_bAllFree)
        {
            m_txtShellCount = GameObject.Find("txtShell").GetComponent<TextMesh>();

            if (!m_bInfinityCartridge && !m_bReloadFree)
                m_txtShellTotalCount = GameObject.Find("txtTotalShell").GetComponent<TextMesh>();
        }
        m_txtCurrentHp = GameObject.Find("txtCurrentHp").GetComponent<TextMesh>();
        m_txtTotalHp = GameObject.Find("txtTotalHp").GetComponent<TextMesh>();

        m_txtGunLevel = GameObject.Find("txtNumWeaponLv").GetComponent<ExText>();

        GameObject Damage = (GameObject)Resources.Load("Game/ZombieDamage1");
        // Blood effects are made once and kept at a far-off position until a hit moves them to the
        // impact point.
        for (int i = 0; i < BLOOD_COUNT; i++)
        {
            m_objTargetBlood[i] = (GameObject)UnityEngine.Object.Instantiate(Damage);
            m_objTargetBlood[i].transform.position = new Vector3(0, 1000, 0);
        }
        m_iBloodCount = 0;


        m_objTargetHeadBlood = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Game/ZombieDamageHeadShot"));
        m_objTargetHeadBlood.transform.position = new Vector3(0, 1000, 0);


        m_objTargetEffect = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Game/ZombieDamage2"));
        m_objTargetEffect.transform.position = new Vector3(0, 1000, 0);

        m_aniTargetEffect = m_objTargetEffect.transform.GetChild(0).gameObject;


        // Two separate gun data objects are fetched, so changes to the current stats leave the
        // reference values untouched.
        m_RefdataGun = GameManager.instance.GetGunData(string.Empty);
        m_CurrentdataGun = GameManager.instance.GetGunData(string.Empty);

        m_RefdataGun.LoadKill();
        m_CurrentdataGun.LoadKill();

        // The level has to be set first, because SetGunAbility and SetGunGauge both read m_iLevel.
        ChangeLevel(m_CurrentdataGun.Level);

        SetGunAbility(m_iLevel);

        // Zombie Blood Effect.
        m_objDamage[0] = GameObject.Find("Blood").gameObject;
        m_objDamage[1] = GameObject.Find("Blood_left").gameObject;
        m_objDamage[2] = GameObject.Find("Blood_right").gameObject;
        m_objDamage[3] = GameObject.Find("Blood_down").gameObject;
        m_objDamage[4] = GameObject.Find("Blood_up").gameObject;
        m_objDamage[5] = GameObject.Find("Blood_bat").gameObject;
        m_objDamage[6] = GameObject.Find("Blood_dog").gameObject;

        for (int i = 0; i < m_objDamage.Length; i++)
            m_sDamage[i] = m_objDamage[i].GetComponent<BloodScript>();

        // The FPS manager is taken from the parent transform, so this component has to sit on a
        // child of that object.
        m_sFpsManager = transform.parent.GetComponent("FpsManagerScript") as FpsManagerScript;

        m_objZombieManager = GameObject.Find("ZombieManager").gameObject;


        SetGauge();
        SetGunGauge();

        m_bUpGrage = false;

        m_bDead = false;

        m_bDamageEffect = false;
        m_fTotalFire = 0;
        m_fAccuracyFire = 0;

        DefaultAnimation();
	}

    public override void DefaultAnimation()
    {
        objGun.animation.Stop();
        objGun.animation.Play(strReady);
    }

    // Gun Level Setting.
    private void ChangeLevel(int iLevel)
    {
        m_iLevel = iLevel;

        m_txtGunLevel.SetText(Language.Get("ingame_weapon") + " Lv." + m_iLevel.ToString());
    }

    /// ¹ùÄ¿ »óÅÂ¿¡ µû¸¥ ÃÑ °ø°İ·Â, ¹æ¾î·Â, ¹ß»ç ¼Óµµ ¼³Á¤ ///
    /// ¹ùÄ¿ »óÅÂ°¡ ÇØÁ¦µÇ¸é ¿ø»óÅÂ·Î º¹±¸ ///
    public string GetGunBerserkTextureName(bool bOn)
    {
        // Any name not listed below keeps the default texture. For example, "G18" with bOn true
        // returns "Textures/Gun/FPS_03_B".
        string strTexture = "Textures/Gun/FPS_01";
        switch (m_RefdataGun.strName)
        {
            case "G18":
                strTexture = "Textures/Gun/FPS_03";
                break;
            case "P-90":
                strTexture = "Textures/Gun/FPS_08";
                break;
            case "AK-47":
                strTexture = "Textures/Gun/FPS_01";
                break;
            case "M16A4":
                strTexture = "Textures/Gun/FPS_05";
                break;
            case "M14 EBR":
                strTexture = "Textures/Gun/FPS_05";
                break;
            case "Steyr AUG":
                strTexture = "Textures/Gun/FPS_02";
                break;
            case "M1911":
                strTexture = "Textures/Gun/FPS_06";
                break;
            case "BAR":
                strTexture = "Textures/Gun/FPS_02";
                break;
            case "G3A4":
                strTexture = "Textures/Gun/FPS_04";
                break;
            case "Mini-UZI":
                strTexture = "Textures/Gun/FPS_07";
                break;
            case "RPD":
                strTexture = "Textures/Gun/FPS_09";
                break;
            case "AK-74":
                strTexture = "Textures/Gun/FPS_01";
                break;
            case "M4A1":
                strTexture = "Textures/Gun/FPS_07";
                break;
            case "M16A4 M320":
                strTexture = "Textures/Gun/FPS_06";
                break;
            case "SCAR-H Foregrip":
                strTexture = "Textures/Gun/FPS_09";
                break;
            case "Desert Eagle":
                strTexture = "Textures/Gun/FPS_03";
                break;
            case "G36C":
                strTexture = "Textures/Gun/FPS_04";
                break;
            case "MP5":
                strTexture = "Textures/Gun/FPS_08";
                break;
            case "Thompson":
                strTexture = "Textures/Gun/FPS_10";
                break;
            case "AN-94":
                strTexture = "Textures/Gun/FPS_10";
                break;
            case "M1014":
                strTexture = "Textures/Gun/FPS_11";
                break;
            case "M870":
                strTexture = "Textures/Gun/FPS_12";
                break;
            case "SPAS-12":
                strTexture = "Textures/Gun/FPS_12";
                break;
            case "AK-47_Camouflage":
                strTexture = "Textures/Gun/FPS_11";
                break;
		    case "Vector":
		        strTexture = "Textures/Gun/FPS_13";
		        break;
        }

        if (bOn)
            strTexture += "_B";

        return strTexture;
    }
    public void SetBerserk(BERSERK_MODE eBerserk, float fDamage, float fRate)
    {
        // Each mode sets how much incoming damage is scaled and swaps the gun and muzzle flash
        // textures. Any other enum value leaves the defense and textures as they were.
        m_eBerserk = eBerserk;
		if (eBerserk == BERSERK_MODE.BerserkNon)		// 0 Berserk Mode.
		{
			m_fDamageDefense = 1f;
			objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(false));
			aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_01");
		}
		else if (eBerserk == BERSERK_MODE.BerserkOne)	// 1 Berserk Mode.
		{
			m_fDamageDefense = GameSetting.instance.BERSERK_DEFENSE[0];
	        objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(true));
	        aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_Berserk");
		}
		else if (eBerserk == BERSERK_MODE.BerserkTwo)	// 2 Berserk Mode.
		{
			m_fDamageDefense = GameSetting.instance.BERSERK_DEFENSE[1];
	        objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(true));
	        aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_Berserk");
		}
		else if (eBerserk == BERSERK_MODE.BerserkThree)	// 3 Berserk Mode.
		{
			m_fDamageDefense = GameSetting.instance.BERSERK_DEFENSE[2];
	        objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(true));
	        aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_Berserk");
		}

        // The rebuild resets damage and speed from the reference stats first, so the multipliers
        // below apply once per call rather than piling on. For example, fDamage 0.2 and fRate 0.1
        // give damage ×1.2 and a fire interval ×0.9.
        SetBersekGun(m_iLevel);

        m_CurrentdataGun.fDamage *= 1f + fDamage;
        m_CurrentdataGun.Speed *= 1f - fRate;
    }

    /// ¹ùÄ¿ »óÅÂ¿¡ µû¸¥ ÃÑ °ø°İ·Â, ¹æ¾î·Â, ¹ß»ç ¼Óµµ ¼³Á¤ ///
    private void SetBersekGun(int iLevel)
    {
        // Level upgrades add damage and subtract interval. For example, base 10 with upgrade 1.5
        // at level 2 gives 13.
        m_CurrentdataGun.fDamage = m_RefdataGun.fDamage + m_RefdataGun.fUpgradeDamage * iLevel;
        m_CurrentdataGun.Speed = m_RefdataGun.Speed - (iLevel * m_RefdataGun.fUpgradeShootingSpeed);

        // ¹«±â ½ÃÀı ¹öÇÁ.
        SItem itemTime = GameManager.instance.ItemData[4];
        itemTime = GameManager.instance.GetLevelUpItem(itemTime);

        // °ø°İ·Â Values.
        SItem itemEqip = GameManager.instance.GetItem(13, 2);
        SItem itemAccessory = GameManager.instance.GetItem(13, 1);


        // Dmg EquipPlus.
        if (itemEqip.Purchased) // ¹ÚÃ­ ÀåÂø½Ã ¿É¼Ç Ä¿Áü.
            m_CurrentdataGun.fDamage *= 1f + itemEqip.fRate;
        else if (itemTime.Equip)
            m_CurrentdataGun.fDamage *= 1f + itemTime.fRate;


        // ¹ß»ç ¼Óµµ.
        SItem itemRate = GameManager.instance.ItemData[3];
        itemRate = GameManager.instance.GetLevelUpItem(itemRate);


        // Rate Equip. 
        if (itemAccessory.Purchased) // ¸ğÄ£ ÀåÂø ½Ã ¿É¼Ç Ä¿Áü.
            m_CurrentdataGun.Speed *= 1f - itemAccessory.fRate;
        else if (itemRate.Equip)
            m_CurrentdataGun.Speed *= 1f - itemRate.fRate;


        // ½ºÅ² ÀåÂø.
        for (int i = 1; i < 6; i++)
        {
            if (m_CurrentdataGun.GetSkinEquip((GUN_SKIN_LEVEL)i))
            {
                m_CurrentdataGun.fDamage *= 1f + m_CurrentdataGun.arrSkinData[i, 2] / 100f;
                m_CurrentdataGun.Speed *= 1f - (m_CurrentdataGun.arrSkinData[i, 1] / 100f);
            }
        }
    }

    /// <summary>
    /// Rebuilds every level-dependent stat from the reference data, then applies item and skin
    /// modifiers. It resets fDuration as well, so calling it restores full health.
    /// </summary>
    private void SetGun(int iLevel) 
    {
        /// ·¹º§¿¡ µû¶ó ¹«±â Á¤º¸ °»½Å. ///
        m_CurrentdataGun.fDamage = m_RefdataGun.fDamage + m_RefdataGun.fUpgradeDamage * iLevel;
        m_CurrentdataGun.iBullet = m_RefdataGun.iBullet + m_RefdataGun.iUpgradeBullet * iLevel;
        m_CurrentdataGun.Speed = m_RefdataGun.Speed - (iLevel * m_RefdataGun.fUpgradeShootingSpeed);
        m_CurrentdataGun.fDuration = m_RefdataGun.fDuration + (iLevel * m_RefdataGun.fUpgradeDuration);
        m_CurrentdataGun.iTotalBullet = m_RefdataGun.iTotalBullet + (iLevel * m_RefdataGun.iUpgradeTotalBullet);
        
        // ¹«±â ½ÃÀı ¹öÇÁ.
        SItem itemTime = GameManager.instance.ItemData[4];
        itemTime = GameManager.instance.GetLevelUpItem(itemTime);

        // ¹«±â ·¹ÀÌÆÃ ÀåÂø.
        SItem itemRecord = GameManager.instance.GetItem(13, 1);
        SItem itemHelmet = GameManager.instance.GetItem(13, 2);
		
        // °ø°İ·Â ÀåÂø.
        if(itemHelmet.Purchased) // ¹ÚÃ­ ÀåÂø½Ã ¿É¼Ç Ä¿Áü.
            m_CurrentdataGun.fDamage *= 1f + itemHelmet.fRate;
        else if (itemTime.Equip)
            m_CurrentdataGun.fDamage *= 1f + itemTime.fRate;
        
        // ³»±¸Àç ÀåÂø.
        SItem itemCharm = GameManager.instance.ItemData[5];
        itemCharm = GameManager.instance.GetLevelUpItem(itemCharm);

        // The durability item scales the health stat by its rate; for example, a rate of 0.2 turns
        // 100 into 120.
        if (itemCharm.Equip) // ·Îº¸Æ®Ïø ÀåÂø½Ã ¿É¼Ç Ä¿Áü.
            m_CurrentdataGun.fDuration *= 1f + itemCharm.fRate;
        
        // ¹ß»ç ¼Óµµ.
        SItem itemRate = GameManager.instance.ItemData[3];
        itemRate = GameManager.instance.GetLevelUpItem(itemRate);


		if(itemRecord.Purchased) // ¿çÃÊ ÀåÂø ½Ã ¿É¼Ç Ä¿Áü.
            m_CurrentdataGun.Speed *= 1f - itemRecord.fRate;
        else if (itemRate.Equip)
            m_CurrentdataGun.Speed *= 1f - itemRate.fRate;
		

        // ½ºÅ² ÀåÂø.
        for(int i = 1; i < 6; i++)
        {
            if(m_CurrentdataGun.GetSkinEquip((GUN_SKIN_LEVEL)i))
            {
                // Column 0 is the health percent; a skin value of 10 turns damage 13 into 14.3 and
                // health 100 into 110.
                m_CurrentdataGun.fDamage *= 1 + (m_CurrentdataGun.arrSkinData[i, 2] / 100f);
                m_CurrentdataGun.Speed *= 1 - (m_CurrentdataGun.arrSkinData[i, 1] / 100f);
                m_CurrentdataGun.fDuration *= 1 + (m_CurrentdataGun.arrSkinData[i, 0] / 100f);
            }
        }
    }

    /// <summary>
    /// Applies all stats for a level, then resets the magazine, reserve, danger threshold and
    /// maximum health, and redraws the HP text and gauge.
    /// </summary>
    private void SetGunAbility(int iLevel)
    {
        SetGun(iLevel);

        // ÇöÀç accountexperience·Î À¯Àú ·¹º§ ÁöÁ¤.
        Level curLevel = GameManager.instance.GetLevel(GameManager.instance.UserExp);

        // Dura Equip Plus.
        m_CurrentdataGun.fDuration += (int)curLevel.fPlusHealth; // °íÁ¤ Ã¼·Â.

        if (!m_bAllFree)
        {
            // With reload-free, the magazine holds the whole reserve at once, because it is never
            // refilled.
            if (m_bReloadFree)
                m_iShellCount = m_CurrentdataGun.iTotalBullet;
            else
                m_iShellCount = m_CurrentdataGun.iBullet;

            m_txtShellCount.text = m_iShellCount.ToString();
        }

        // The danger threshold is half the health at this moment. For example, 200 health gives
        // 100, and Damage warns once health falls to or below it.
        m_fDangerDuration = m_CurrentdataGun.fDuration * DAMAGE_RATE;

        ChangeTotalShell(m_CurrentdataGun.iTotalBullet);

        m_fTotalHp = UnityEngine.Mathf.Floor(m_CurrentdataGun.fDuration);

        m_txtCurrentHp.text = m_fTotalHp.ToString();
        m_txtTotalHp.text = m_fTotalHp.ToString();

        SetGauge();
    }

    /// <summary>
    /// Refills the magazine and the reserve to their full amounts and plays the reload sound, with
    /// no reload animation or delay.
    /// </summary>
    private void HellRefresh()
    {
        m_iShellCount = m_bReloadFree ? m_CurrentdataGun.iTotalBullet : m_CurrentdataGun.iBullet;

        if (m_txtShellCount)
            m_txtShellCount.text = m_iShellCount.ToString();

        ChangeTotalShell(m_CurrentdataGun.iTotalBullet);

        audio.clip = sndReload;
        audio.Play();
    }

    /// <summary>
    /// Reserve changes are ignored in infinite-cartridge and all-free modes, so every caller can
    /// pass a new total without checking the mode.
    /// </summary>
    protected void ChangeTotalShell(int iShell)
    {
        if (m_bAllFree)
            return;

        if (m_bInfinityCartridge)
            return;

        m_iShellTotalCount = iShell;

        if (m_txtShellTotalCount)
            m_txtShellTotalCount.text = m_iShellTotalCount.ToString();
    }

    /// <summary>
    /// Adds one kill to the gun's stored total and redraws the kill gauge.
    /// </summary>
    private void IncreseKill()
    {
        int iKill = m_CurrentdataGun.TotalKill + 1;
        m_CurrentdataGun.TotalKill = iKill;

        SetGunGauge();
    }

    private void DamageEffect(DAMAGE_DIR eDir, ZOMBIEGROUP eZombie)
    {
        // Bat and small zombies use their own overlays whatever the direction; other groups use
        // the DAMAGE_DIR value as the index, so the enum order must match slots 0 to 4 of
        // m_sDamage.
        if (eZombie == ZOMBIEGROUP.ZOMBIE_BAT)
            m_sDamage[5].EffDamage();
        else if (eZombie == ZOMBIEGROUP.ZOMBIE_SMALL)
            m_sDamage[6].EffDamage();
        else
            m_sDamage[(int)eDir].EffDamage();

        m_bDamageEffect = true;
    }

    public override void SetEffectDamage(bool bEffect)
    {
        m_bDamageEffect = bEffect;
    }

    /// <summary>
    /// Compares the source position with the point at the same distance along the ray from the
    /// screen centre. The world-space offset between them picks the overlay direction.
    /// </summary>
    private DAMAGE_DIR CalculateAngle(Vector3 vPos)
    {
        Ray aniSelf = Camera.main.ScreenPointToRay(m_vPos);
        float fDist = Vector3.Distance(transform.position, vPos);

        Vector3 imaginaryPos = aniSelf.GetPoint(fDist);
        Vector3 heading = vPos - imaginaryPos;

        DAMAGE_DIR eDir = DAMAGE_DIR.DIR_FRONT;

        // The x thresholds are checked before y, so an offset of (0.6, 0.9) gives DIR_RIGHT, not
        // DIR_UP. Offsets within ±0.55 in x and ±0.7 in y stay DIR_FRONT.
        if (heading.x > 0.55f)
            eDir = DAMAGE_DIR.DIR_RIGHT;
        else if (heading.x < -0.55f)
            eDir = DAMAGE_DIR.DIR_LEFT;
        else if (heading.y > 0.7f)
            eDir = DAMAGE_DIR.DIR_UP;
        else if (heading.y < -0.7f)
            eDir = DAMAGE_DIR.DIR_DOWN;

        return eDir;
    }

    public override void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
    {
        // After EndRevival sets the dead flag, all damage is ignored.
        if (m_bDead)
            return;

        DAMAGE_DIR eDir = CalculateAngle(vPos);

        DamageEffect(eDir, eZombie);
        
        // The berserk defense factor scales the hit. At factor 1 the damage passes through
        // unchanged.
        fDamage *= m_fDamageDefense;
        m_CurrentdataGun.fDuration -= fDamage;

        // The warnings turn on here and are turned off only by UpHp, once health rises back above
        // the threshold.
        if (m_fDangerDuration >= m_CurrentdataGun.fDuration)
        {
            m_sFpsManager.IndicateBomb(true);
            m_sFpsManager.indicateHp(true);
        }

        if (m_CurrentdataGun.fDuration <= 0)
        {
            // Health is clamped at zero, so the HP gauge never gets a negative width.
            m_CurrentdataGun.fDuration = 0;

            m_sFpsManager.SendMessage("MissionFail");
            EndFire();
        }

        SetGauge();
    }

    /// <summary>
    /// Fills the kill gauge by progress between the kill counts for the previous and current level.
    /// For example, 100 and 250 with 175 kills gives 75 out of 150, so the gauge is half full.
    /// </summary>
    private void SetGunGauge()
    {
        // °íÁ¤ Ä«¿îÁî.
        int fLevelKill1 = m_CurrentdataGun.GetLevelKill(m_iLevel - 1);
        int fLevelKill2 = m_CurrentdataGun.GetLevelKill(m_iLevel);

        int iLevelKill = fLevelKill2 - fLevelKill1;
        int iGunKill = m_CurrentdataGun.TotalKill - fLevelKill1;
        
        // When the level range is zero or negative, the gauge is measured against the gun's own
        // kills, which fills it.
        if (iLevelKill <= 0)
            iLevelKill = iGunKill;

        float fGage = (float)iGunKill / iLevelKill;

        Vector3 vScale = m_objGunGage.transform.localScale;
        vScale.x = m_fGunGaugeSize * fGage;

        // The gauge is clamped to its starting width once kills pass the level target.
        if (m_fGunGaugeSize < vScale.x)
            vScale.x = m_fGunGaugeSize;

        m_objGunGage.transform.localScale = vScale;
    }

    public void Revival()
    {
        // Item flags are read again, so equipment changed before revival takes effect. The stat
        // rebuild that follows restores full health.
        m_bReloadFree = GameManager.instance.ItemData[2].Equip;
        m_bInfinityCartridge = GameManager.instance.ItemData[1].Equip;

        m_CurrentdataGun.fDuration = m_fTotalHp;
        SetGunAbility(m_iLevel);

        if (!m_bAllFree)
        {
            m_txtShellCount = GameObject.Find("txtShell").GetComponent<TextMesh>();

            if (!m_bInfinityCartridge && !m_bReloadFree)
                m_txtShellTotalCount = GameObject.Find("txtTotalShell").GetComponent<TextMesh>();
        }

        // All-free mode is only ever turned on here, never off.
        if (m_bReloadFree && m_bInfinityCartridge)
            m_bAllFree = true;
    }

    /// <summary>
    /// Ends the run after a declined or failed revival: it tells the zombie manager, starts the
    /// failure script, stops firing and disables this gun component.
    /// </summary>
    public void EndRevival()
    {
        m_objZombieManager.SendMessage("MissionFailed");

        gameObject.AddComponent("FailedScript");
        FailedScript script = GetComponent("FailedScript") as FailedScript;
        script.enabled = true;
        script.OnStart();

        EndFire();

        GunScript gun = GetComponent("GunScript") as GunScript;
        gun.enabled = false;

        // This dead flag makes Damage ignore any hits that arrive later.
        m_bDead = true;
    }

    protected void SetGauge()
    {
        // Health text and gauge width are both current health over maximum; for example, 50 of 200
        // draws a quarter of the starting width.
        m_txtCurrentHp.text = UnityEngine.Mathf.Floor(m_CurrentdataGun.fDuration).ToString();

        float fGage =  m_CurrentdataGun.fDuration / m_fTotalHp;

        Vector3 vScale = m_objHpGage.transform.localScale;
        vScale.x = m_fGaugeSize * fGage;

        m_objHpGage.transform.localScale = vScale;
    }

    /// <summary>
    /// While an upgrade flash is active, the red and blue channels cycle with the time left, and
    /// the base colour returns once m_fTime passes m_fUpGradeTime.
    /// </summary>
    private void UpdateUpgrade()
    {
        if(m_bUpGrage)
        {
            if(m_fUpGradeTime < m_fTime)
            {
                m_bUpGrage = false;
                objGun.renderer.material.color = baseColor;
            }
            else
            {
                float fAlpha = m_fUpGradeTime - m_fTime;
                fAlpha /= 4;
                Color c = objGun.renderer.material.color;
                // The fractional part makes the colour repeat. For example, 1 second left gives
                // 0.25 × 10 = 2.5, which becomes 0.5.
                float fColor = fAlpha * 10;
                fColor %= 1;
                c.r = fColor;
                c.b = fColor;
                objGun.renderer.material.color = c;
            }
        }
    }

    public override void Update()
    {
        // All timers move on game time from the game manager rather than raw frame time, so
        // anything that stops that clock also stops firing and reloading.
        float fTime = GameManager.instance.GetGameTime(false);

        m_fTime += fTime;

        if (m_bReload)
        {
            m_fRTime += fTime;

            // The magazine is filled only when the reload time is up, so firing stays blocked
            // through the whole reload animation.
            if (m_fRTime > m_fReloadTime)
            {
                CreateShell();
                m_bReload = false;
            }
        }

        m_fTimeReFire += fTime;
        m_fTimeReFireSound += fTime;

        if (m_bFire)
            AutoFire();
    }

    public override void Reload()
    {
        // Reload is refused if one is already running, in reload-free mode, or when a finite
        // reserve is empty.
        if (m_bReload)
            return;

        if (m_bReloadFree)
            return;

        if (!m_bInfinityCartridge && m_iShellTotalCount <= 0)
            return;

        audio.clip = sndReload;
        audio.Play();
        
        objGun.animation.Play(strReload);

        m_fRTime = 0;
        m_bReload = true;
    }

    /// <summary>
    /// Moves rounds from the reserve into the magazine. With magazine size 30, 10 rounds left and
    /// 15 in reserve, it takes 20, so the reserve goes to -5; the correction then leaves a magazine
    /// of 25 and a reserve of 0.
    /// </summary>
    private void CreateShell()
    {
        if (m_bAllFree)
            return;

        if (!m_bInfinityCartridge)
        {
            int iTotalShell = m_iShellTotalCount;
            int tempShell = m_CurrentdataGun.iBullet - m_iShellCount;

            iTotalShell -= tempShell;
            m_iShellCount = m_CurrentdataGun.iBullet;

            if (iTotalShell < 0)
            {
                m_iShellCount += iTotalShell;
                iTotalShell = 0;
            }

            ChangeTotalShell(iTotalShell);
        }
        else
            m_iShellCount = m_CurrentdataGun.iBullet;

        m_txtShellCount.text = m_iShellCount.ToString();
    }

    /// <summary>
    /// Called once per shot. In reload-free mode the count runs down without the empty prompt; in
    /// all-free mode there is no label, so the text write is skipped.
    /// </summary>
    protected void DecreaseShell()
    {
        m_iShellCount--;

        if (m_txtShellCount)
            m_txtShellCount.text = m_iShellCount.ToString();

        if (!m_bReloadFree && m_iShellCount <= 0)
            Empty();
    }

    public override void StartFire(FireRateMode eFireMode)
    {
        // A second StartFire call while firing is ignored, so the burst counter and fire mode
        // aren't reset partway through.
        if (m_bFire)
            return;
        
        m_eFireMode = eFireMode;

        m_iFireCount = 0;

        m_bFire = true;

        if (!m_bAllFree && m_iShellCount <= 0 && !m_bReload)
            Empty();
    }

    /// <summary>
    /// Plays the empty click and asks the FPS manager, by message, to prompt a reload.
    /// </summary>
    private void Empty()
    {
        audio.clip = sndEmpty;
        audio.Play();

        m_sFpsManager.SendMessage("EmptyReload");
    }

    /// <summary>
    /// Stops firing and writes accuracy and damage taken into the shared result data. With no hits,
    /// accuracy is 0, which also avoids dividing by zero shots.
    /// </summary>
    private void EndGame()
    {
        EndFire();

        float fAccuracy = 0;
        if(m_fAccuracyFire == 0)
        {
            fAccuracy = 0;
        }
        else
        {
            fAccuracy = m_fAccuracyFire / m_fTotalFire;
        }

        ZombieManagerScript.ResultGameData.m_fAccuracy = fAccuracy;

        if (m_CurrentdataGun.fDuration <= 0)
        {
            ZombieManagerScript.ResultGameData.m_fDamageTaken = 1.0f; 
        }
        else
        {
            // Both values are floored before the ratio is taken. For example, 150.7 of 200 gives
            // 0.75, so the damage taken is 0.25; the ratio is capped at 1 when health is above the
            // maximum.
            float fH = UnityEngine.Mathf.Floor(m_CurrentdataGun.fDuration) / UnityEngine.Mathf.Floor(m_fTotalHp);
            if (fH > 1) fH = 1;

            ZombieManagerScript.ResultGameData.m_fDamageTaken = 1.0f - fH;
        }

    }

    public override void EndFire()
    {
        m_bFire = false;
    }

    /// <summary>
    /// The sound timer and the fire timer are checked separately. The sound plays at most once
    /// every 0.11 s, while shots follow the gun's Speed interval. An empty magazine or a running
    /// reload ends the method before either one.
    /// </summary>
    private void AutoFire()
    {
        if (m_fTimeReFireSound > m_CurrentdataGun.Speed)
        {
            if (!m_bAllFree && m_iShellCount <= 0)
                return;

            if (m_bReload)
                return;

            if (m_fTimeReFireSound > 0.11f)
            {
                FireSound();
                m_fTimeReFireSound = 0;
            }
        }
        if (m_fTimeReFire > m_CurrentdataGun.Speed)
        {
            if (!m_bAllFree && m_iShellCount <= 0)
                return;

            if (m_bReload)
                return;

            Fire();
        }
    }

    /// <summary>
    /// Headshots reuse a single effect. Body hits cycle through the pool, so a fourth quick hit
    /// moves the first effect again.
    /// </summary>
    public virtual void BloodEffect(Vector3 vPos, bool bHead)
    {
        if (bHead)
        {
            m_objTargetHeadBlood.transform.position = vPos;
            m_objTargetHeadBlood.animation.Play("BloodDamageHeadShot");
            return;
        }

        m_objTargetBlood[m_iBloodCount].transform.position = vPos;
        m_objTargetBlood[m_iBloodCount].animation.Play("BloodDamage1");
        m_iBloodCount++;

        if (m_iBloodCount >= BLOOD_COUNT)
            m_iBloodCount = 0;
    }

    private void FireSound()
    {
        audio.clip = sndFire;
        audio.Play();
    }

    protected virtual void Fire()
    {
        // The timer resets first, so the next shot waits a full Speed interval from this one.
        m_fTimeReFire = 0;

        aniFire.Play("Fire_01");
        m_sFpsManager.CrossHairFire();

        m_fTotalFire++;

        RaycastHit hit;
        Ray aniSelf = Camera.main.ScreenPointToRay(m_vPos);
        // A miss still counts as a shot for accuracy. Any hit, tagged or not, moves the impact
        // effect to the hit point.
        if (UnityEngine.Physics.Raycast(aniSelf, out hit))
        {
            GameObject obj = hit.collider.gameObject;

            if (hit.collider.CompareTag("Enemy"))
            {
                ZombieScript sZombie = obj.GetComponent<ZombieScript>();
                sZombie.SetHeadShot(false);
                // The blood effect appears only when the zombie's Damage returns true.
                if (sZombie.Damage(m_CurrentdataGun.fDamage))
                    BloodEffect(hit.point, false);

                m_fAccuracyFire++;
            }
            else if (hit.collider.CompareTag("Bubble"))
            {
                ZombieScript sZombie = obj.GetComponent<ZombieScript>();
                sZombie.SetHeadShot(false);
                sZombie.Damage(m_CurrentdataGun.fDamage);

                m_fAccuracyFire++;
            }
            else if (hit.collider.CompareTag("Weapon"))
            {
                obj.SendMessage("Damage");

                m_fAccuracyFire++;
            }
            else if (hit.collider.CompareTag("EnemyHead"))
            {
                BloodEffect(hit.point, true);

                // Head colliders sit on a child object, so the zombie script is taken from the
                // parent.
                ZombieScript sZombie = obj.transform.parent.GetComponent("ZombieScript") as ZombieScript;
                sZombie.SetHeadShot(true);
                sZombie.HeadShot(m_CurrentdataGun.fDamage);

                m_fAccuracyFire++;
            }
            else if (hit.collider.CompareTag("ItemHp"))
            {
                obj.SendMessage("Damage", gameObject);

                m_fAccuracyFire++;
            }
            else if (hit.collider.CompareTag("ItemShell"))
            {
                UnityEngine.Object.Destroy(obj);

                // An ammo pickup adds one full reserve in the Hell Gate mode and two elsewhere.
                // For example, a reserve of 90 adds 90 or 180.
                int iTotalShell = m_iShellTotalCount;

                int iTempShell = 0;
                if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
                    iTempShell += m_CurrentdataGun.iTotalBullet;
                else
                    iTempShell += m_CurrentdataGun.iTotalBullet * 2;

                iTotalShell += iTempShell;

                // In reload-free mode the magazine is the reserve, so the pickup goes into it
                // directly as well.
                if (m_bReloadFree)
                {
                    m_iShellCount += iTempShell;

                    if (m_txtShellCount)
                        m_txtShellCount.text = m_iShellCount.ToString();
                }

                ChangeTotalShell(iTotalShell);

                m_fAccuracyFire++;
            }

            m_objTargetEffect.transform.position = hit.point;
            m_aniTargetEffect.animation.Play("ZombieDamage2");
        }

        objGun.animation.Stop();

        // Any berserk level plays the "_b1" variant of the shot animation.
        if (m_eBerserk == BERSERK_MODE.BerserkNon)
            objGun.animation.Play(strShot);
        else
        {
            string strBerserk = strShot + "_b1";
            objGun.animation.Play(strBerserk);
        }

        // A round is spent on every shot, hit or miss, and this can bring up the empty prompt.
        DecreaseShell();
        
    }

    /// <summary>
    /// Heals by half of maximum health, clamped to the maximum. For example, 60 of 200 becomes 160.
    /// Once health is above the danger threshold, the low-health warnings turn off.
    /// </summary>
    private void UpHp()
    {
        // ÃÑ ÃÖ´ë Hp¿¡ 0.5¸¦ °öÇÔ.
        float fPlusHp = m_fTotalHp * DAMAGE_RATE;

        // ÇöÀç ÃÑ Hp ¿¡ ´õÇÔ.
        m_CurrentdataGun.fDuration += fPlusHp;

        // ÇöÀç Hp°¡ ÃÊ°úÇÏ¸é ÃÊ±âÈ­.
        if (m_CurrentdataGun.fDuration > m_fTotalHp)
            m_CurrentdataGun.fDuration = m_fTotalHp;

        // Àı¹İ ÀÌ»óÀÌ¸é ¾ÆÀÌÄÜ ²¨Áü.
        if (m_CurrentdataGun.fDuration > m_fDangerDuration)
        {
            m_sFpsManager.IndicateBomb(false);
            m_sFpsManager.indicateHp(false);
        }

        SetGauge();
    }
	#endregion
}
