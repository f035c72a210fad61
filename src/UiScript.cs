/*
 * Sets up and refreshes the in-game HUD. On start it gives child text meshes shared font materials
 * and hides kill info and pause controls in stage 0. It also sets boss gauge and fire hint
 * visibility from the stage and set numbers, then resets the reload group. It then builds ammo,
 * small item and gun skin icons from the equipped items. Small item icons are tracked in
 * arrSmallIcon with the running offset m_iCount, so SetRevival can destroy and rebuild them. Skin
 * icons are built once, and stage 0 skips all item icon setup.
 */
using System.Collections;
using UnityEngine;


public class UiScript : MonoBehaviour
{
    /// <summary>
    /// Z depth forced onto every spawned small item and skin icon, replacing the z stored in
    /// VSmallITem and VSkinPos.
    /// </summary>
    private const float DEFAULT_Z = 100;
    /// <summary>
    /// Together with VIEW_FIRETEXT_STAGE this keeps the fire hints visible only in set 1 up to
    /// stage 3: set 1 stage 2 shows them, set 1 stage 4 and set 2 stage 1 hide them.
    /// </summary>
    private const int VIEW_FIRETEXT_SET = 1;
    private const int VIEW_FIRETEXT_STAGE = 3;

    /// <summary>
    /// Count of small item icons placed since the last reset; each one shifts the next icon further
    /// left by SMALLITEM_INTERVAL.
    /// </summary>
    private int m_iCount = 0;
    /// <summary>
    /// Count of skin icons placed; it is never reset, so each new skin icon sits one
    /// SKINITEM_INTERVAL higher than the previous one.
    /// </summary>
    private int m_iSkinCount = 0;

    public Vector3			VSmallITem = new Vector3(462.0f, -278.0f, -10.0f);
    public Vector3			VSkinPos = new Vector3(213.5f, -92.0f, -10.0f);
    public float			SMALLITEM_INTERVAL = 30.0f;
    public float			SKINITEM_INTERVAL = 20.0f;
    public GameObject		m_objSmallItem;
    public GameObject		m_objSkinIIcon;
    public Material     	m_matTextShared = null;
    /// <summary>
    /// Spawned small item icons, kept so SetRevival can destroy them before ChangeSmallItem builds
    /// the set again.
    /// </summary>
    private System.Collections.ArrayList arrSmallIcon = new ArrayList();
    private Material		m_matExTShared = null;
    private Material		m_matExTSharedTwo = null;

    public GameObject[]     m_arrBossGauge;
    public GameObject       m_objKillInfo;
    public GameObject       m_objFire;
    public GameObject[]     m_gObjNonReload;
    public Material         m_matBack;

    /// <summary>
    /// Set once the shell counter text has been moved right, so later ViewCatridge calls from
    /// SetRevival do not move it again.
    /// </summary>
    bool m_bRevivalReloadPos;

    void Start()
    {
        // Boss text, objects tagged Pause and txtCostHP keep their own materials; every other text
        // mesh with a renderer gets m_matTextShared.
        TextMesh[] childrenThree = GetComponentsInChildren<TextMesh>();
        foreach (TextMesh i in childrenThree)
        {
			// 보스 폰트가 흐려지는 부분 예외 처리
			if( "txtBoss" == i.gameObject.name)
				continue;

			// 옵션 화면에 일시정지 어색한 문제 처리
			if( i.gameObject.CompareTag("Pause") )
				continue;
			
            if (i.gameObject.renderer && i.gameObject.name != "txtCostHP")
            {
                i.gameObject.renderer.sharedMaterial = m_matTextShared;
            }
        }

        SetLanguage();

        // Stage 0 is treated as the tutorial; kill info and the pause button are hidden there by
        // turning off renderers and colliders.
        bool IsTutorial = GameManager.instance.Stage == 0;

        // 버튼과 득템중에 뜨는 킬보드 제거
        SetView(m_objKillInfo, !IsTutorial);

        GameManager.instance.SetView(transform.FindChild("pause").gameObject, !IsTutorial);

        // The rules run in order and later ones override earlier ones. Stage 20 shows the gauge
        // via stage % 10. Stage 0 would pass that test but is then forced off. Set 5 at stage 25
        // fails the modulo but is switched on by the set rule. Stage 31 is always on and stage 32
        // always off.
        for (int i = 0; i < m_arrBossGauge.Length; ++i)
        {
            m_arrBossGauge[i].renderer.enabled = (GameManager.instance.Stage % 10 == 0);
            if (GameManager.instance.Stage == 0)
                m_arrBossGauge[i].renderer.enabled = false;
            if (GameManager.instance.Set == 5 && GameManager.instance.Stage > 20)
                m_arrBossGauge[i].renderer.enabled = true;
            if ((GameManager.instance.Stage == 31))
                m_arrBossGauge[i].renderer.enabled = true;
            if ((GameManager.instance.Stage == 32))
                m_arrBossGauge[i].renderer.enabled = false;
        }

        // All fire hint objects, including m_objFire itself, are hidden first; the next block
        // shows them again only in the early set 1 stages.
        Transform[] childOne = m_objFire.GetComponentsInChildren<Transform>();
        foreach (Transform i in childOne)
        {
            i.renderer.enabled = false;
        }

        if (GameManager.instance.Set == VIEW_FIRETEXT_SET && GameManager.instance.Stage <= VIEW_FIRETEXT_STAGE)
        {
            Transform[] childTwo = m_objFire.GetComponentsInChildren<Transform>();
            foreach (Transform i in childTwo)
            {
                i.renderer.enabled = true;
            }
        }

        // Everything under reload is deactivated, then only the m_gObjNonReload objects are turned
        // back on. ViewCatridge and ViewIronBullet then activate the icons that match the equipped
        // items.
        GameObject reload = transform.FindChild("reload").gameObject;
        Transform[] child = reload.GetComponentsInChildren<Transform>();
        foreach (Transform i in child)
        {
            i.gameObject.SetActive(false);
        }

        for (int i = 0; i < m_gObjNonReload.Length; ++i)
        {
            m_gObjNonReload[i].gameObject.SetActive(true);
        }

        ViewCatridge();
        ViewIronBullet();

        // 기타 아이템 설정 
        ChangeSmallItem();

        // 스킨 아이콘
        SetSkinIcon();
    }

    void SetLanguage()
    {
        // Each ExText gets the localized material for its font slot; ExText objects on any other
        // font number keep their current material.
        m_matExTShared = LocalizeManager.instance.GetMaterial(ExText.FontCount.FontOne);
        m_matExTSharedTwo = LocalizeManager.instance.GetMaterial(ExText.FontCount.FontTwo);

        ExText[] childrenFour = GetComponentsInChildren<ExText>();
        foreach (ExText i in childrenFour)
        {
            if (i.gameObject.renderer)
            {
                ExText.FontCount k = i.GetFontNum();
                if (k == ExText.FontCount.FontOne)
                {
                    i.gameObject.renderer.sharedMaterial = m_matExTShared;
                }
                else if (k == ExText.FontCount.FontTwo)
                {
                    i.gameObject.renderer.sharedMaterial = m_matExTSharedTwo;
                }
            }
        }
    }

    void SetOption()
    {
        OptionData Data = GameManager.instance.optionData;

        // Mirrors the fire hint horizontally and keeps its distance from the centre: x = -120
        // becomes 120 when GameHandler is true and stays -120 when it is false.
        Vector3 FirePos = m_objFire.transform.localPosition;

		float	IndiX = FirePos.x;
		

        IndiX = Mathf.Abs(IndiX);

        if (Data.GameHandler)
        {
	
            FirePos.x = IndiX;
        }
        else
        {
            FirePos.x = -IndiX;
        }

        m_objFire.transform.localPosition = FirePos;

    }

    void SetSkinIcon()
    {
        if (GameManager.instance.Stage == 0) return;

        #region 초기에 적용중인 디스커버리 스킨 변수
        GunData CurEquipGun = GameManager.instance.GetGunData(string.Empty);

        int CurLevel = 0;
        bool SkinEquip = false;
		
        // The loop keeps overwriting CurLevel, so the highest equipped skin level from 1 to 5 is
        // the one used.
        for (int i = 1; i < 6; ++i)
        {
			if ( CurEquipGun.GetSkinEquip((GUN_SKIN_LEVEL)i) )
			{
				SkinEquip = true;
				CurLevel = i;
			}
        }

        if (SkinEquip == false) return;
		

		// Row CurLevel of arrSkinData holds the effect values; each non-zero one gets its own
		// icon, in the order shield, defence down, gold.
		float DefencePer = CurEquipGun.arrSkinData[CurLevel, (int)SKIN_EFFECT_TYPE.GET_SHIELD];
        float IrnBulDef = CurEquipGun.arrSkinData[CurLevel, (int)SKIN_EFFECT_TYPE.DEF_DOWN];
        float GoldPer = CurEquipGun.arrSkinData[CurLevel, 0];
        #endregion

        if (DefencePer != 0)
        {
            SetSkinIconObject(DefencePer, CurLevel, (int)SKIN_EFFECT_TYPE.GET_SHIELD);
        }
        if (IrnBulDef != 0)
        {
            SetSkinIconObject(IrnBulDef, CurLevel, (int)SKIN_EFFECT_TYPE.DEF_DOWN);
        }
        if (GoldPer != 0)
        {
            // The gold value comes from column 0 but is passed as effect 3, so its icon loads the
            // texture named with 3.
            SetSkinIconObject(GoldPer, CurLevel, 3);
        }
    }

    void SetSkinIconObject(float fRate, int iGunSkinLevel, int iGunSkinEffect)
    {
		// The effect number becomes the suffix of the icon texture path, as in UI_ingame_skin3 for
		// gold.
		string	strType = ((int)iGunSkinEffect).ToString();
	
        GameObject SkinIcon = (GameObject)Instantiate(m_objSkinIIcon);

        #region 다른레벨은 끄기
		// The prefab holds one percent group per skin level 1 to 5; every group except the current
		// level is switched off.
		for (int i = 1; i <= 5; ++i)
		{
			if (iGunSkinLevel != i)
			{
				GameManager.instance.SetActivie(SkinIcon.transform.FindChild("Text_Percent" + i.ToString()).gameObject, false);
			}
		}
			
		GameObject TextLevel = SkinIcon.transform.FindChild("Text_Percent" + iGunSkinLevel.ToString()).gameObject;
		GameObject TextPer = TextLevel.transform.FindChild("Text_Percent").gameObject;
        GameObject ImgIcon = TextLevel.transform.FindChild("Img_Icon").gameObject;
        #endregion

        Vector3 SkinPos = VSkinPos;

        // Icons stack upward: the second skin icon sits at VSkinPos.y plus 20 with the default
        // interval.
        SkinPos.y += m_iSkinCount * SKINITEM_INTERVAL;
        SkinPos.z = DEFAULT_Z;
        SkinIcon.transform.parent = this.transform;
        SkinIcon.transform.localPosition = SkinPos;

        // Assigning through material rather than sharedMaterial gives each icon its own material
        // instance, so icons can show different textures.
        ImgIcon.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Items/UI_ingame_skin" + strType);

        TextMesh PerMesh = TextPer.transform.GetComponent<TextMesh>();
        // The rate is printed unchanged, so 15 shows as "15%".
        PerMesh.text = fRate.ToString() + "%";
        m_iSkinCount++;
    }

    /// <summary>
    /// 원샷 컨트롤 맨위 초기화 
    /// </summary>
    void ChangeSmallItem()
    {
        if (GameManager.instance.Stage == 0) return;
        // 8개 템중에 3가지를 텍스트로 보여준다 
        SItem[] AllData = GameManager.instance.ItemData;

        // The offset is reset but existing icons are not removed; SetRevival destroys them first
        // so the new ones do not overlap.
        m_iCount = 0;

        // Only items of type 4, 5 or 3 get small icons; every other type is skipped.
        int[] ItemText = { 4, 5, 3 };

        for (int i = 0; i < AllData.Length; ++i)
        {
            SItem IdData = AllData[i];

			bool	TextItem = false;
            foreach (int j in ItemText)
            {
				if( IdData.iType == j)
				{
					TextItem = true;
				}
            }


            if (TextItem == false)
                continue;

            // Types 4 and 3 have a combined item from ALL_SMALL (index 2 and 1). If it is
            // equipped, its icon is shown with the original type's texture. If it is bought but
            // not equipped, nothing is shown. Otherwise the levelled-up item is shown when
            // GameSetting has an icon for it.
            if (IdData.iType == 4)
            {
                SItem VsItem = GameManager.instance.GetItem((int)GUN_ITEM_TYPE.ALL_SMALL, 2);
                if (VsItem.Equip)
                {
                    // 해보메딕 그걸로 출력 
                    SetSmallIcon(VsItem, 4);
                }
                else if (VsItem.Purchased == false)
                {
                    IdData = GameManager.instance.GetLevelUpItem(IdData);

                    if (GameSetting.instance.HasSmallIcon(IdData))
                    {
                        SetSmallIcon(IdData, IdData.iType);
                    }
                }
            }
            else if (IdData.iType == 3)
            {
                SItem VsItem = GameManager.instance.GetItem((int)GUN_ITEM_TYPE.ALL_SMALL, 1);
                if (VsItem.Equip)
                {
                    // 해보스쿨
                    SetSmallIcon(VsItem, 3);
                }
                else if (VsItem.Purchased == false)
                {
                    IdData = GameManager.instance.GetLevelUpItem(IdData);

                    if (GameSetting.instance.HasSmallIcon(IdData))
                    {
                        SetSmallIcon(IdData, IdData.iType);
                    }
                }
            }
            else
            {
                // 업그래이드 확인 
                IdData = GameManager.instance.GetLevelUpItem(IdData);

                if (GameSetting.instance.HasSmallIcon(IdData))
                {
                    SetSmallIcon(IdData, IdData.iType);
                }
            }
        }
    }

    void SetSmallIcon(SItem Idata, int iType)
    {
        // 이 값을 보고 판단하여 
        // 12개가 넘어가면 텍스트가 깨진다......
        /*
         초보공격력  -  초보방어력
         지원강화    -  강공격력
         방어강화    -  강두루미
         초보스쿨    -  초보메딕   
         수류탄      -  고폭탄      
         프로텍트    -  비타민
        */
        GameObject IconObj = (GameObject)Instantiate(m_objSmallItem);
        // The icon and its text are both put on layer 9 so they render together.
        IconObj.layer = 9;

        IconObj.transform.FindChild("Text_ItemText").gameObject.layer = 9;

        Vector3 SmallPos = VSmallITem;

        // Icons run leftwards: the third icon (m_iCount 2) lands at x = 462 - 2 * 30 = 402 with
        // the defaults.
        SmallPos.x -= m_iCount * SMALLITEM_INTERVAL;
        SmallPos.z = DEFAULT_Z;
        IconObj.transform.parent = this.transform;
        IconObj.transform.localPosition = SmallPos;

        // The texture follows iType, not Idata.iType, so a combined item keeps the texture of the
        // slot it replaces.
        IconObj.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, iType);
        (GameSetting.instance).SetIconCount(Idata, IconObj);
        arrSmallIcon.Add(IconObj);

        m_iCount++;
    }

    void IndicateBomb(bool bOn)
    {
        if (bOn == true)
            transform.FindChild("Bomb").animation.Play("UI_fps_bomb");
        else
        {
            transform.FindChild("Bomb").animation.Stop();
            // After stopping, the scale is set back to the 0.45 resting size so the bomb icon does
            // not stay at the size the animation left.
            transform.FindChild("Bomb").transform.localScale = new Vector3(0.45f, 0.45f, 1);
        }
    }

    void IndicateHp(bool bOn)
    {
        if (bOn == true)
            transform.FindChild("ItemHP").animation.Play("UI_fps_hp");
        else
        {
            this.transform.FindChild("ItemHP").animation.Stop();
            transform.FindChild("ItemHP").transform.localScale = new Vector3(0.45f, 0.45f, 1);
        }
    }

    void RecoveryHpAniStart()
    {
        // The charge gauge renderer is switched on before playing, so the animation is visible.
        transform.FindChild("guageCharge").renderer.enabled = true;
        transform.FindChild("guageCharge").animation.Play("ChargeHP");
    }

    void DestroyHp()
    {
        // Removes ItemHP for good; IndicateHp finds it by name, so it needs ItemHP to still exist.
        GameObject.Destroy(transform.FindChild("ItemHP").gameObject);
    }

    void ViewCatridge()
    {
        if (GameManager.instance.Stage == 0) return;


        GameObject reload = transform.FindChild("reload").gameObject;

        // ItemData slots 2 and 1 choose the layout. With both equipped, the infinity icon and
        // automatic text are shown and all shell counters hidden. With slot 2 alone, the automatic
        // text and a moved shell count are shown. With slot 1 alone, the reload icon and shell
        // count with slash are shown. With neither, Start's deactivated state stays as it is.
        SItem IronBulletSkill = GameManager.instance.ItemData[2];
        SItem AutomaticSkill = GameManager.instance.ItemData[1];

        if (IronBulletSkill.Equip && AutomaticSkill.Equip)
        {
            ((reload.transform.FindChild("InfinityBulletIcon1")).gameObject).SetActive(false);
            ((reload.transform.FindChild("InfinityBulletIcon2")).gameObject).SetActive(true);
            ((reload.transform.FindChild("ReloadIcon")).gameObject).SetActive(false);
            ((reload.transform.FindChild("txtAutomatic")).gameObject).SetActive(true);
            ((reload.transform.FindChild("txtReload")).gameObject).SetActive(false);
            ((reload.transform.FindChild("txtShell")).gameObject).SetActive(false);
            ((reload.transform.FindChild("txtShellSlash")).gameObject).SetActive(false);
            ((reload.transform.FindChild("txtTotalShell")).gameObject).SetActive(false);
        }
        else if (IronBulletSkill.Equip)
        {
            (reload.transform.FindChild("InfinityBulletIcon1")).gameObject.SetActive(false);
            (reload.transform.FindChild("InfinityBulletIcon2")).gameObject.SetActive(false);
            (reload.transform.FindChild("ReloadIcon")).gameObject.SetActive(false);
            (reload.transform.FindChild("txtAutomatic")).gameObject.SetActive(true);
            (reload.transform.FindChild("txtReload")).gameObject.SetActive(false);

            GameObject Shell = reload.transform.FindChild("txtShell").gameObject;

            // The shell text moves 74 units right only on the first pass; without the flag each
            // revival would push it another 74.
            if (false == m_bRevivalReloadPos)
            {
                m_bRevivalReloadPos = true;

                Vector3 VPos = Shell.transform.localPosition;
                VPos.x += 74;
                Shell.transform.localPosition = VPos;
            }
            Shell.gameObject.SetActive(true);
            ((reload.transform.FindChild("txtShellSlash")).gameObject).SetActive(false);
            ((reload.transform.FindChild("txtTotalShell")).gameObject).SetActive(false);
        }
        else if (AutomaticSkill.Equip)
        {
            ((reload.transform.FindChild("InfinityBulletIcon1")).gameObject).SetActive(true);
            ((reload.transform.FindChild("InfinityBulletIcon2")).gameObject).SetActive(false);
            ((reload.transform.FindChild("ReloadIcon")).gameObject).SetActive(true);
            ((reload.transform.FindChild("txtAutomatic")).gameObject).SetActive(false);
            ((reload.transform.FindChild("txtReload")).gameObject).SetActive(true);
            ((reload.transform.FindChild("txtShell")).gameObject).SetActive(true);
            ((reload.transform.FindChild("txtShellSlash")).gameObject).SetActive(true);
            ((reload.transform.FindChild("txtTotalShell")).gameObject).SetActive(false);
        }
    }

    void ViewIronBullet()
    {
        if (GameManager.instance.Stage == 0) return;
        GameObject AP = transform.FindChild("reload").gameObject;

        // ItemData slot 0 chooses which of the two bullet icons is active; exactly one of them is
        // on.
        SItem Bullet = GameManager.instance.ItemData[0];

        if (Bullet.Equip)
        {
            ((AP.transform.FindChild("BulletIcon")).gameObject).SetActive(false);
            ((AP.transform.FindChild("BulletAPBIcon")).gameObject).SetActive(true);
        }
        else
        {
            ((AP.transform.FindChild("BulletAPBIcon")).gameObject).SetActive(false);
            ((AP.transform.FindChild("BulletIcon")).gameObject).SetActive(true);
        }
    }

    void SetRevival()
    {
        // 피 차는 애니메이션
        RecoveryHpAniStart();

        // The charge animation starts first, then the small item icons are destroyed and rebuilt
        // from current item data; skin icons are left in place.
        for (int i = 0; i < arrSmallIcon.Count; ++i)
        {
            Destroy((GameObject)arrSmallIcon[i]);
        }

        arrSmallIcon.Clear();

        m_iCount = 0;
        ViewCatridge();
        ViewIronBullet();

        // 기타 아이템 설정 
        ChangeSmallItem();
    }

    void SetView(GameObject objControl, bool bOn)
    {
        // Only renderers and colliders of the object and its active descendants are switched, so
        // the objects stay active and can be switched back on later.
        Transform[] childOne = objControl.GetComponentsInChildren<Transform>();
        foreach (Transform i in childOne)
        {
            if (i.gameObject.renderer)
                i.renderer.enabled = bOn;
            if (i.gameObject.collider)
                i.collider.enabled = bOn;
        }
    }
}
