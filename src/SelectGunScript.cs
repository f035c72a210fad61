/*
 * Drives one gun entry on a gun-select screen: the panel's appearance, its info bar and the
 * animation when it is picked or released. Start finds the child objects, fills the info bar and
 * skin tints, and records base scales. Select and unselect calls, sent by a controlling object,
 * set move and scale targets and raise m_bScroll. Update then eases the transforms toward those
 * targets each frame. While the animation runs the controller is disabled through SetScript, and
 * it is re-enabled once CompleteScroll sees every target reached.
 */
using UnityEngine;
using System.Collections;

/// <summary>GUN Select Script</summary>
public class SelectGunScript : MonoBehaviour {
    private GameObject m_objBar;
    private GameObject m_objLock;
    private GameObject m_objBack;
    private GameObject m_objLight;
    private GameObject m_objControl;
    private GameObject m_objGun;
    public float m_fGunScale = 2.0f;
    /// <summary>
    /// Multipliers on the base scales captured in Init: the Gun/Back pair is used by SelectGun and
    /// UnSelectGunDecal, the Decal pair by SelectGunDecal.
    /// </summary>
    public float m_fBackScale = 2.0f;
    public float m_fGunDecalScale = 2.0f;
    public float m_fBackDecalScale = 2.0f;
    /// <summary>
    /// Used as the Vector3.Lerp fraction applied every frame, not as seconds: 0.3 closes 30% of the
    /// remaining gap per Update.
    /// </summary>
    public float m_fGunSelectTime = 0.3f;
    public float m_fGunDecalScaleTime = 0.3f;
    public float m_fLockScale = 1.0f;
    /// <summary>
    /// Local z distance that SelectGun subtracts from the gun and its back panel and UnSelectGun
    /// adds back, so the two calls must stay paired to return to the same depth.
    /// </summary>
    private const float BACK_SCROLL_Z = 45.0f;
    public Vector3 m_vDecalMoveGun;
    private Vector3 m_vPosGun;
    private Vector3 m_vGun;
    private Vector3 m_vLocalScale;
    private Vector3 m_vLocalBackScale;
    private Vector3 m_vLocalLockScale;
    private float m_fGunSelectMoveTime;
    private Vector3 m_vGunMoveTarget;
    private Vector3 m_vGunScaleTarget;
    private Vector3 m_vBackScaleTarget;
    private Vector3 m_vLockScaleTarget;
    public AudioClip m_sndSelect;
    private bool m_bScroll;
    private float m_fScrollTime;
    public GameObject[] m_objGunbody;
    /// <summary>
    /// One tint per skin badge, in the same order as the five badges built in SetGunSkinCollection;
    /// index i belongs to skin level i+1.
    /// </summary>
    private Color[] m_cSkinColor = new Color[]
    {
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        new Color(0.8039216f, 0.95686275f, 0.32156864f, 1.0f),
        new Color(0f, 0.5254902f, 0.9764706f, 1.0f),
        new Color(0.9843137f, 0.18431373f, 0.18431373f, 1.0f),
        new Color(0.7607843f, 0.14901961f, 1.0f, 1.0f)
    };

    void Start ()
    {
        // The back panel and the info bar are siblings under the parent, while lock, Gun and light
        // are this object's own children; a missing name makes the .gameObject access throw.
        Transform controlTransform = this.transform.parent;
        m_objBack = controlTransform.FindChild("back").gameObject;
        m_objBar = controlTransform.transform.FindChild(this.name + "_GunInfoBar").gameObject;
        m_objLock = this.transform.FindChild("lock").gameObject;
        m_objGun = this.transform.FindChild("Gun").gameObject;
        m_objLight = this.transform.FindChild("light").gameObject;
        m_objGun.SendMessage("SetName", this.name);

        // World position at startup, which UnSelectGun uses as the return target.
        m_vGun = this.transform.position;
        GameObject obj = m_objBar.transform.FindChild("PerfectS").gameObject;
        GameManager.instance.SetView(obj, false);
        obj = m_objBar.transform.FindChild("AllClear").gameObject;
        GameManager.instance.SetView(obj, false);
        // The info bar and skins are set before Init, and Init only reads scales and position, so
        // this order does not change the captured base values.
        SetGunInfoBar();
        SetGunSkin();
        SetGunSkinCollection();
        Init();
	}

    /// <summary>
    /// Captures the resting transform values that all later targets are computed from, and sets the
    /// move target to the current position so nothing moves until a select call.
    /// </summary>
    void Init()
    {
        m_vGunMoveTarget = this.transform.position;
        m_vLocalScale = this.transform.localScale;
        m_vLocalBackScale = m_objBack.transform.localScale;
        m_vLocalLockScale = m_objLock.transform.localScale;
        m_bScroll = false;
    }

    /// <summary>
    /// Turns this component on or off; other objects reach it through SendMessage("SetScript", …),
    /// as this class does with its controller, and a disabled component gets no Update.
    /// </summary>
    void SetScript(bool bOn)
    {
        SelectGunScript ss = (SelectGunScript)GetComponent("SelectGunScript");
        ss.enabled = bOn;
    }

    void SetGunInfoBar()
    {
        GunData gd = GameManager.instance.GetGunData(gameObject.name);

        GameObject objClear = m_objBar.transform.FindChild("PerfectS").gameObject;
        GameManager.instance.SetView(objClear, false);
        objClear = m_objBar.transform.FindChild("AllClear").gameObject;
        GameManager.instance.SetView(objClear, false);

        GameObject objDifficulty = m_objBar.transform.FindChild("Difficulty").gameObject;
        GameObject objDT = objDifficulty.transform.FindChild("Text_Difficulty").gameObject;

        // Names matched by GetShotGunCompareName show EXTREME difficulty; "AN-94" takes this
        // branch too, but the nested check puts back its own iDifficulty, so it ends up like the
        // else branch.
        if (true == GameManager.instance.GetShotGunCompareName(gd.strName) || gd.strName == "AN-94")
        {
            objDT.GetComponent<ExText>().strAddress = GameSetting.instance.DIFFICULTY_STRING[(int)GAME_DIFFICULTY.EXTREME];
            objDT.GetComponent<ExText>()._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[(int)GAME_DIFFICULTY.EXTREME];
            if (gd.strName == "AN-94")
            {
                objDT.GetComponent<ExText>().strAddress = GameSetting.instance.DIFFICULTY_STRING[gd.iDifficulty];
                objDT.GetComponent<ExText>()._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[gd.iDifficulty];
            }
        }
        else
        {
            objDT.GetComponent<ExText>().strAddress = GameSetting.instance.DIFFICULTY_STRING[gd.iDifficulty];
            objDT.GetComponent<ExText>()._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[gd.iDifficulty];
        }
        objDT.GetComponent<ExText>().SetLanguageText();

        // Owned guns get the level text and clear badges from Purchase; for an unowned gun with no
        // cash price, the GP text shows its iMp cost.
        if (gd.Purchase == true)
        {
            Purchase();
        }
        else
        {
            int preCount = GameManager.instance.GetGunPurchaseCount(gd.iCategory - 1);

            TextMesh tm = m_objBar.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
            if (0.0f == gd.fCashPrice)
                tm.text = gd.iMp.ToString();
        }

        // Change may call Purchase again when CollectGun succeeds, which overwrites the same bar
        // fields.
        Change();
    }

    void SetGunSkinCollection()
    {
        GunData gd = GameManager.instance.GetGunData(gameObject.name);
        ArrayList arraySkin = new ArrayList();
        GameObject objCollection = m_objBar.transform.FindChild("Skin_Collection").gameObject;
        arraySkin.Add(objCollection.transform.FindChild("Normal").gameObject);
        arraySkin.Add(objCollection.transform.FindChild("Rare").gameObject);
        arraySkin.Add(objCollection.transform.FindChild("SuperRare").gameObject);
        arraySkin.Add(objCollection.transform.FindChild("Epic").gameObject);
        arraySkin.Add(objCollection.transform.FindChild("Legendary").gameObject);
        // Only purchased skins are tinted; a badge for a skin not bought keeps whatever colour it
        // already had.
        for (int i = 0; i < arraySkin.Count; ++i )
        {
            if (true == gd.GetSkinPurchase((GUN_SKIN_LEVEL)(i+1)))
            {
                GameObject obj = (GameObject)arraySkin[i];
                Sprite bg = obj.GetComponent<Sprite>();
                bg.SetColor(m_cSkinColor[i]);
            }
        }
    }

    void SetGunSkin()
    {
        bool b = false;
        Texture2D tex;
        GunData gd = GameManager.instance.GetGunData(gameObject.name);
        Color clrBody;
        int iLevel = 0;
        // Picks the lowest equipped skin level from 1 to 5, as SetGunSkinCollection and the other
        // screens do; the basic skin (0) is the plain gun. iLevel then indexes COLO_SKIN_BODY.
        for (int i = (int)GUN_SKIN_LEVEL.GUN_SKIN_RARE; i <= (int)GUN_SKIN_LEVEL.GUN_SKIN_MASTER; ++i)
        {
            if (gd.GetSkinEquip((GUN_SKIN_LEVEL)i))
            {
                b = true;
                iLevel = i;
                break;
            }
        }
        string strGun;
        // The texture suffix is the last two characters of the first body's current texture name;
        // for example, a name ending "AB" loads Sim_Gun_decal_AB or Sim_Gun_AB. With no bodies the
        // method returns and nothing changes.
        if (0 < m_objGunbody.Length)
        {
            strGun = m_objGunbody[0].renderer.material.mainTexture.name;
            strGun = strGun.Substring(strGun.Length - 2);
        }
        else
            return;

        if (b == true)
        {
            tex = (Texture2D)Resources.Load("Textures/Gun/Sim_Gun_decal_" + strGun);
            clrBody = GameSetting.instance.COLO_SKIN_BODY[iLevel];
        }
        else
        {
            tex = (Texture2D)Resources.Load("Textures/Gun/Sim_Gun_" + strGun);
            clrBody = GameSetting.instance.COLO_SKIN_BODY[0];
        }

        // Every body part gets the same texture and _TintColor, both derived from the first part's
        // suffix.
        for (int i = 0; i < m_objGunbody.Length; ++i )
        {
            m_objGunbody[i].renderer.material.mainTexture = tex;
            m_objGunbody[i].renderer.material.SetColor("_TintColor", clrBody);
        }
    }

    /// <summary>
    /// Zoom-in step used after a gun is already selected: it saves the current position in
    /// m_vPosGun for UnSelectGunDecal to return to, and it leaves the lock target and the
    /// controller as they are.
    /// </summary>
    void SelectGunDecal()
    {
        m_vPosGun = this.transform.position;
        m_fGunSelectMoveTime = m_fGunDecalScaleTime;
        m_vGunMoveTarget = m_vPosGun + m_vDecalMoveGun;
        m_vGunScaleTarget = m_vLocalScale * m_fGunDecalScale;
        m_vBackScaleTarget = m_vLocalBackScale * m_fBackDecalScale;
        m_bScroll = true;
        m_fScrollTime = 0.0f;
    }

    /// <summary>
    /// Needs a prior SelectGunDecal for m_vPosGun and a prior SelectGun for m_objControl; it scales
    /// back to the selected size rather than the resting size.
    /// </summary>
    void UnSelectGunDecal()
    {
        m_fGunSelectMoveTime = m_fGunSelectTime;
        m_vGunMoveTarget = m_vPosGun;
        m_vGunScaleTarget = m_vLocalScale * m_fGunScale;
        m_vBackScaleTarget = m_vLocalBackScale * m_fBackScale;
        m_vLockScaleTarget = m_vLocalLockScale * m_fLockScale;
        m_objControl.SendMessage("SetScript", false);
        GameManager.instance.SetView(this.transform.FindChild("light").gameObject, false);
        GameManager.instance.SetView(m_objBar, false);
        m_bScroll = true;
        m_fScrollTime = 0.0f;
    }

    /// <summary>Gun Selected</summary>
    void SelectGun(GameObject objControl)
    {
        // Plays the select sound through the main camera's AudioSource, replacing any clip that is
        // already playing there.
        Camera.main.audio.clip = m_sndSelect;
        Camera.main.audio.Play();

        Vector3 vPos = this.transform.localPosition;
        vPos.z += -BACK_SCROLL_Z;
        this.transform.localPosition = vPos;

        vPos = m_objBack.transform.localPosition;
        vPos.z += -BACK_SCROLL_Z;
        m_objBack.transform.localPosition = vPos;

        // The target keeps the camera's x and y, and its z is the back panel's new local z minus
        // 5, used as a world position; for example, a back at z 10 moves to -35, so the gun heads
        // to z -40.
        Vector3 vTarget = Camera.main.transform.position;
        vTarget.z = vPos.z - 5.0f;
        m_fGunSelectMoveTime = m_fGunSelectTime;
        m_vGunMoveTarget = vTarget;
        m_vGunScaleTarget = m_vLocalScale * m_fGunScale;
        m_vBackScaleTarget = m_vLocalBackScale * m_fBackScale;
        m_vLockScaleTarget = m_vLocalLockScale * m_fLockScale;
        m_objControl = objControl;
        // Disables the controller until Update sees the scroll finish, so it gets no input
        // mid-animation.
        m_objControl.SendMessage("SetScript", false);
        GameManager.instance.SetView(this.transform.FindChild("light").gameObject, false);
        GameManager.instance.SetView(m_objBar, false);
        m_bScroll = true;
        m_fScrollTime = 0.0f;
    }

    /// <summary>Gun UnSelected</summary>
    void UnSelectGun(GameObject objControl)
    {
        Vector3 vPos = this.transform.localPosition;
        vPos.z += BACK_SCROLL_Z;
        this.transform.localPosition = vPos;

        vPos = m_objBack.transform.localPosition;
        vPos.z += BACK_SCROLL_Z;
        m_objBack.transform.localPosition = vPos;

        m_fGunSelectMoveTime = m_fGunSelectTime;
        // Returns to the world position and scales captured at startup, undoing SelectGun's
        // targets exactly.
        m_vGunMoveTarget = m_vGun;
        m_vGunScaleTarget = m_vLocalScale;
        m_vBackScaleTarget = m_vLocalBackScale;
        m_vLockScaleTarget = m_vLocalLockScale;
        GameManager.instance.SetView(this.transform.FindChild("light").gameObject, true);
        GameManager.instance.SetView(m_objBar, true);
        // Refreshes the bar on return, so changes made while the gun was selected (purchase,
        // level) appear.
        SetGunInfoBar();

        m_objControl = objControl;
        m_objControl.SendMessage("SetScript", false);
        m_bScroll = true;
        m_fScrollTime = 0.0f;
    }

    /// <summary>Gun Slected and UnSelcted Move Complete Check</summary>
    bool CompleteScroll()
    {
        // Uses Vector3 equality, which Unity treats as approximate; UpdateScroll's snap ensures
        // each value reaches its target exactly.
        if (m_vGunMoveTarget != this.transform.position)
            return false;
        if (this.transform.localScale != m_vGunScaleTarget)
            return false;
        if (m_objBack.transform.localScale != m_vBackScaleTarget)
            return false;
        if (m_objLock.transform.localScale != m_vLockScaleTarget)
            return false;
        return true;
    }

    /// <summary>Gun Slected and UnSelcted Move Update</summary>
    void UpdateScroll()
    {
        // Move Pos
        if (this.transform.position != m_vGunMoveTarget)
        {
            Vector3 vPre = this.transform.position;
            // Lerp from the current value by a fixed fraction gives an ease-out that never arrives
            // by itself: with 0.3 and a gap of 10, the gap goes 7, 4.9, 3.43 and so on.
            this.transform.position = Vector3.Lerp(this.transform.position, m_vGunMoveTarget, m_fGunSelectMoveTime);
            // Once a step no longer changes the value, it is set exactly to the target so
            // CompleteScroll can return true and end the scroll.
            if (this.transform.position == vPre)
                this.transform.position = m_vGunMoveTarget;
        }
        // Move Scale
        if (this.transform.localScale != m_vGunScaleTarget)
        {
            Vector3 vPre = this.transform.localScale;
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, m_vGunScaleTarget, m_fGunSelectMoveTime);
            if (this.transform.localScale == vPre)
                this.transform.localScale = m_vGunScaleTarget;
        }
        
        // Back Scale
        if (m_objBack.transform.localScale != m_vBackScaleTarget)
        {
            Vector3 vPre = m_objBack.transform.localScale;
            m_objBack.transform.localScale = Vector3.Lerp(m_objBack.transform.localScale, m_vBackScaleTarget, m_fGunSelectMoveTime);
            if (m_objBack.transform.localScale == vPre)
                m_objBack.transform.localScale = m_vBackScaleTarget;
        }

        // Lock Scale
        if (m_objLock.transform.localScale != m_vLockScaleTarget)
        {
            Vector3 vPre = m_objLock.transform.localScale;
            m_objLock.transform.localScale = Vector3.Lerp(m_objLock.transform.localScale, m_vLockScaleTarget, m_fGunSelectMoveTime);
            if (m_objLock.transform.localScale == vPre)
                m_objLock.transform.localScale = m_vLockScaleTarget;
        }
    } // UpdateScroll()

    /// <summary>Gun is Completed's GameCount and Percent Set</summary>
    void Purchase()
    {
        GunData gd = GameManager.instance.GetGunData(gameObject.name);

        // BAR Collor Set - Purchase
        GameObject barGp = m_objBar.transform.FindChild("UI_bar_gp").gameObject;
        barGp.renderer.enabled = false;
        GameObject txtGp = m_objBar.transform.FindChild("Text_NumGp").gameObject;
        txtGp.renderer.material.color = new Color(0.130f, 0.937f, 0.93f);

        // Text Set
        TextMesh tm = txtGp.GetComponent<TextMesh>();
        gd.LoadKill();
        // LoadKill runs first so Level reflects the stored kill data before it is printed as "Lv.
        // level/max".
        tm.text = "Lv. " + gd.Level.ToString() + "/" + gd.iMaxLevel.ToString();

        bool bAllComplete = true;
        bool bAllPerfect = true;
        // Reads the grade of every mission from 1 to GAME_MISSION.MAX; a -1 grade clears both
        // flags and stops the loop, and any grade other than 4 clears the perfect flag. For
        // example, grades 4, 4, 3 show AllClear, and grades 4, 4, -1 show neither badge.
        for (int i = 0; i < (int)GAME_MISSION.MAX; ++i)
        {
            int grade = GameManager.instance.GetStgageGrade(gameObject.name, i + 1);
            if (grade != 4) bAllPerfect = false;
            if ( grade == -1)
            {
                bAllPerfect = false;
                bAllComplete = false;
                break;
            }
        }

        // The two badges never both show; all grade 4 keeps PerfectS and hides AllClear.
        if (bAllPerfect == true)
            bAllComplete = false;

        GameObject objClear = m_objBar.transform.FindChild("PerfectS").gameObject;
        GameManager.instance.SetView(objClear, bAllPerfect);
        objClear = m_objBar.transform.FindChild("AllClear").gameObject;
        GameManager.instance.SetView(objClear, bAllComplete);
    }

    /// <summary>Gun is Completed</summary>
    public void Change()
    {
        GunData gd = GameManager.instance.GetGunData(gameObject.name);

        // Category M skips the earlier-category count and counts as unlocked; other categories
        // need at least one gun bought in the category index iCategory-2.
        int prevGun = 1;
        SItem silver= GameManager.instance.GetItem((int)ITEM_KIND.SILVER, gd.iCategory);
        bool bSilver = silver.Purchased;

        if( gd.iCategory != (int)GUN_KIND.M)
            prevGun = GameManager.instance.GetGunPurchaseCount(gd.iCategory - 2);

        // Cash-priced guns never show the lock; the light and the Purchase bar appear only when
        // CollectGun returns true.
        if (gd.fCashPrice != 0.0f)
        {
            m_objLock.renderer.enabled = false;
            m_objLight.renderer.enabled = false;
            if (GameManager.instance.CollectGun(gd))
            {
                m_objLight.renderer.enabled = true;
                Purchase();
            }
        }
        else if (bSilver == false)
        {
            if( prevGun < 1)
            {
                m_objLock.renderer.enabled = true;
                m_objLight.renderer.enabled = false;
            }
            else if (false == GameManager.instance.CompleteLevel(gd))
            {
                m_objLock.renderer.enabled = true;
                m_objLight.renderer.enabled = false;
            }
            else
            {
                m_objLock.renderer.enabled = false;
                m_objLight.renderer.enabled = false;
                if (GameManager.instance.CollectGun(gd))
                {
                    Purchase();
                    m_objLight.renderer.enabled = true;
                }
            }
        }
        else
        {
            m_objLock.renderer.enabled = false;
            m_objLight.renderer.enabled = false;
            if (GameManager.instance.CollectGun(gd))
            {
                Purchase();
                m_objLight.renderer.enabled = true;
            }
        }
    } // Change()

    void Update ()
    {
        // Scroll Move Time Check
        if (m_bScroll)
        {
            // Every frame while scrolling, eases all four targets and then checks them; the
            // controller is re-enabled only on the frame when all of them match.
            m_fScrollTime += Time.deltaTime;
            UpdateScroll();
            if (CompleteScroll())
            {
                m_bScroll = false;
                m_objControl.SendMessage("SetScript", true);
            }
        }
	}
}
