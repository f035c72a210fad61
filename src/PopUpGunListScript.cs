/*
 * Builds a scrollable list of every playable gun, shows the selected gun's upgraded stats and
 * three berserk gauge rows, and routes taps to gun selection, quitting, entering the hell gate, or
 * a hell gate upgrade pop-up. Start spawns one row per gun, spaced MAX_HEIGHT apart under
 * Gun_Position, then selects index 0. Each gun's collider carries the gun's name, which Update
 * matches to find the tapped list index. m_objControl, set by a SetControl message, must be
 * present before Quit or hell gate entry. SetScript hides the panel and stops Update while the
 * upgrade pop-up is open.
 */
using System.Collections;
using UnityEngine;

public class PopUpGunListScript : MonoBehaviour
{
    const float MAX_HEIGHT = -70.0f;

    // 위치 터치
    const float UP_LINE = 126.0f;
    /// <summary>
    /// The gun container's local y is clamped between UP_LINE and DN_LINE. Their gap of 1424 is the
    /// divisor used when placing the scroll bar in Update.
    /// </summary>
    const float DN_LINE = 1550.0f;

    // 스크롤바 위치
    const float SCROLLBAR_UP_LINE = 104.0f;
    const float SCROLLBAR_DN_LINE = -104.0f;

    ArrayList m_arrGunList;

    GameObject m_objControl;
    public AudioClip m_sndSelect;
    int m_iSelect;
    GameObject m_objGunPosition;
    GameObject m_objClick;
    GameObject m_objScrollBar;
    Vector2 m_vTouch;

    GunData m_GunData;
    GunData m_RefGunData;

    Vector3 m_vPosition;

    // Use this for initialization
    void Start()
    {
		GameSetting.instance.DestoryAd();

        // The starting position is saved so SetScript can bring the panel back after moving it off
        // screen.
        m_vPosition = transform.localPosition;

        m_objGunPosition = transform.FindChild("Gun_Position").gameObject;
        m_objClick = m_objGunPosition.transform.FindChild("UI_popup_Click").gameObject;
        m_objScrollBar = transform.FindChild("ScrollBar").gameObject;
        m_arrGunList = GameManager.instance.AllPlayGun();

        m_iSelect = 0;
        SetGunList();
        SetClickImage();
        SetBerserk();
    }

    /// <summary>
    /// Each Berserk group has five gauges, and gauge i is shown when that level value is at least
    /// i. For example, Berserk_Lv2 = 3 shows Guage1 to Guage3 under Berserk2. The child named
    /// Berserk1 is driven by Berserk_Lv1, Berserk2 by Berserk_Lv2 and Berserk3 by Berserk_Lv3.
    /// </summary>
    void SetBerserk()
    {
        GameObject objBerserk_Lv1 = transform.FindChild("BerserkLevel").gameObject;
        GameObject objBerserk_Lv2 = objBerserk_Lv1.transform.FindChild("Berserk1").gameObject;
        GameObject objBerserk_Lv3 = objBerserk_Lv1.transform.FindChild("Berserk2").gameObject;
        GameObject objBerserk_Lv4 = objBerserk_Lv1.transform.FindChild("Berserk3").gameObject;

        for (int i = 0; i < 5; ++i)
        {
            int iIndex = i + 1;

            // 초기화
            GameManager.instance.SetView(objBerserk_Lv2.transform.FindChild("Guage" + iIndex).gameObject, false);
            // Every gauge is hidden first so that a lower level than before also shows correctly.
            GameManager.instance.SetView(objBerserk_Lv3.transform.FindChild("Guage" + iIndex).gameObject, false);
            GameManager.instance.SetView(objBerserk_Lv4.transform.FindChild("Guage" + iIndex).gameObject, false);

            // 세팅
            if (GameManager.instance.Berserk_Lv1 >= iIndex)
            {
                GameManager.instance.SetView(objBerserk_Lv2.transform.FindChild("Guage" + iIndex).gameObject, true);
            }
            if (GameManager.instance.Berserk_Lv2 >= iIndex)
            {
                GameManager.instance.SetView(objBerserk_Lv3.transform.FindChild("Guage" + iIndex).gameObject, true);
            }
            if (GameManager.instance.Berserk_Lv3 >= iIndex)
            {
                GameManager.instance.SetView(objBerserk_Lv4.transform.FindChild("Guage" + iIndex).gameObject, true);
            }
        }
    }

    private void SetGunList()
    {
        for (int i = 0; i < m_arrGunList.Count; ++i)
        {
            GunData qGun = (GunData)m_arrGunList[i];
            qGun.LoadKill();

            // 총 1정
            GameObject qObj = GameObject.Instantiate(Resources.Load("Sim_Guns/" + qGun.strName)) as GameObject;
            qObj.transform.parent = m_objGunPosition.transform;
            // Row i sits at y = -70 * i, so row 3 is at -210. The name, level and lock objects use
            // the same y so they line up with their gun.
            qObj.transform.localPosition = new Vector3(25.0f, MAX_HEIGHT * i);
            qObj.transform.localScale = new Vector3(0.25f, 0.25f, 0.1f);
            qObj.name = qGun.strName;
            // A large box collider is added so the raycast in Update can hit the gun by its name.
            qObj.AddComponent<BoxCollider>();
            qObj.GetComponent<BoxCollider>().size = new Vector3(500.0f, 150.0f, 1.0f);
            Color oBodyColor;
            int iLevel = 0;
            bool bExistBodyColor = false;
            // The body color comes from the lowest equipped skin level from 1 to 5. If no skin is
            // equipped, color index 0 is used.
            for (int j = 1; j < 6; ++j)
            {
                // 하나라도 있으면 됨
                if (qGun.GetSkinEquip((GUN_SKIN_LEVEL)j))
                {
                    bExistBodyColor = true;
                    iLevel = j;
                    break;
                }
            }
            if (bExistBodyColor)
            {
                oBodyColor = GameSetting.instance.COLO_SKIN_BODY[iLevel];
            }
            else
            {
                oBodyColor = GameSetting.instance.COLO_SKIN_BODY[0];
            }
            qObj.SendMessage("SetGunTexture", bExistBodyColor);
            qObj.SendMessage("SetGunColor", oBodyColor);

            // 총명
            GameObject qNameObj = GameObject.Instantiate(Resources.Load("Select/GunName")) as GameObject;
            qNameObj.transform.parent = m_objGunPosition.transform;
            qNameObj.transform.localPosition = new Vector3(-150.0f, MAX_HEIGHT * i, -3.0f);
            qNameObj.GetComponent<TextMesh>().text = qGun.strName;

            // 총 레벨
            GameObject qLevelObj = GameObject.Instantiate(Resources.Load("Select/GunLv")) as GameObject;
            qLevelObj.transform.parent = m_objGunPosition.transform;
            qLevelObj.transform.localPosition = new Vector3(-150.0f, MAX_HEIGHT * i - 20.0f, -3.0f);
            qLevelObj.GetComponent<TextMesh>().text = "Lv. " + qGun.Level + "/" + qGun.iMaxLevel;

            //  구매가격 - 아직은 구매하지 않는다
            if (!qGun.Purchase)
            {
                // 자물쇠 표시
                GameObject qLockObj = GameObject.Instantiate(Resources.Load("Select/Lock")) as GameObject;
                qLockObj.transform.parent = m_objGunPosition.transform;
                qLockObj.transform.localPosition = new Vector3(40.0f, MAX_HEIGHT * i, -3.0f);
            }
        }
    }

    /// <summary>
    /// Both fields are read from the same list slot. strGun is also updated here, so Start already
    /// records gun 0 as the current gun.
    /// </summary>
    void SetClickImage()
    {
        // 손상치 년산
        m_GunData = (GunData)m_arrGunList[m_iSelect];
        m_RefGunData = (GunData)m_arrGunList[m_iSelect];
        GameManager.instance.strGun = m_GunData.strName;
        m_objClick.transform.localPosition = new Vector3(-24.0f, MAX_HEIGHT * m_iSelect);

        // 데이터 입력
        SetText();
    }

    // 스크립트 끄기
    private void SetScript(bool bOn)
    {
        // While disabled, the panel is moved to y 5000 to take it off screen. Turning it back on
        // restores the saved position and redraws the berserk gauges, which may have changed in
        // the upgrade pop-up.
        PopUpGunListScript qSprite = GetComponent("PopUpGunListScript") as PopUpGunListScript;
        qSprite.enabled = bOn;
		
        if (bOn)
        {
            transform.localPosition = m_vPosition;
            SetBerserk();
        }
        else
        {
            Vector3 vPos = m_vPosition;
            vPos.y = 5000.0f;
            transform.localPosition = vPos;

        }
    }

    /// <summary>
    /// The stats are built from base values plus the per-level upgrade steps. For example, fDamage
    /// 10, fUpgradeDamage 2 and Level 3 give 16. The player level's fPlusHealth is then added to
    /// duration, and each equipped skin multiplies the result by a percentage.
    /// </summary>
    void SetText()
    {
        m_GunData.LoadKill();
        m_RefGunData.LoadKill();

        int iLevel = m_GunData.Level;

        m_GunData.fDamage += m_RefGunData.fUpgradeDamage * iLevel;
        m_GunData.iBullet += m_RefGunData.iUpgradeBullet * iLevel;
        m_GunData.Speed -= iLevel * m_RefGunData.fUpgradeShootingSpeed;
        m_GunData.fDuration += iLevel * m_RefGunData.fUpgradeDuration;
        m_GunData.iTotalBullet += iLevel * m_RefGunData.iUpgradeTotalBullet;

        Level qLevel = GameManager.instance.GetLevel(GameManager.instance.UserExp);
        // The cast drops the fraction, so an fPlusHealth of 2.7 adds 2.
        m_GunData.fDuration += (int)qLevel.fPlusHealth;
        TextMesh txtNumDamage = transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
        TextMesh txtNumRate = transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
        TextMesh txtNumCartridge = transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
        // The cartridge count is shown before the skin loop because skins do not change it.
        txtNumCartridge.text = m_GunData.iBullet.ToString();
        TextMesh txtNumDurability = transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();

        // 무기 능력치 업그레이드
        float speed = m_GunData.ShootingSpeed();
        for (int i = 1; i < 6; ++i)
        {
            if (m_GunData.GetSkinEquip((GUN_SKIN_LEVEL)i))
            {
                // Skin columns are 2 for damage, 0 for duration and 1 for rate. A value of 20
                // multiplies by 1.2, and when several skins are equipped their multipliers
                // compound.
                m_GunData.fDamage *= 1.0f + (m_GunData.arrSkinData[i, 2] / 100.0f);
                m_GunData.fDuration *= 1.0f + (m_GunData.arrSkinData[i, 0] / 100.0f);
                speed *= 1.0f + (m_GunData.arrSkinData[i, 1] / 100.0f);
            }
        }
        // The rate is cut, not rounded, to two decimals, so 0.456 becomes 0.45.
        speed = (int)(speed * 100.0f) / 100.0f;

        txtNumDamage.text = Mathf.Round(m_GunData.fDamage).ToString();
        txtNumDurability.text = Mathf.Round(m_GunData.fDuration).ToString();
        txtNumRate.text = speed.ToString();
    }

    // 팝업 컨트롤 트림 설정
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    // 클릭시 나가기
    void Quit()
    {
        // The controller receives SetPopUp before this pop-up is destroyed at the end of the
        // frame.
        audio.clip = m_sndSelect;
        audio.Play();
        m_objControl.SendMessage("SetPopUp");
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // The Escape key closes the list the same way as the quit button. The return skips the
        // scroll step for this frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();

            return;
        }

        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos qTouch = iPhoneToMouse.GetTouch(0);

            // 손가락을 땠을때
            if (TouchPhase.Ended == qTouch.phase)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay((Vector3)qTouch.position);
                if (Physics.Raycast(ray, out hit))
                {
                    if ("UI_popup_Info_quit" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }
                    else if ("btnHellGateEnter" == hit.collider.gameObject.name)
                    {
                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // The stage is set to 32 before the controller is asked to load SCENE_GAME
                        // through its StarNextLevel message.
                        GameManager.instance.Stage = 32; // 세팅
                        m_objControl.SendMessage("StarNextLevel", GameSetting.instance.SCENE_GAME);
                    }
                    else if ("UpgradeHellGate" == hit.collider.gameObject.name)
                    {
                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // The upgrade pop-up is attached to the main camera at depth 20 and
                        // receives this object as its controller. This list is hidden and stopped
                        // while it is open.
                        GameObject rObj = GameObject.Instantiate(Resources.Load("Common/Popup/HellGateUpgrade")) as GameObject;
                        rObj.transform.parent = Camera.main.transform;
                        rObj.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);
                        SetScript(false);

                        rObj.SendMessage("SetControl", this.gameObject);
                    }
                    else
                    {
                        // A tap on anything else is matched against the gun names. Only a
                        // purchased gun changes the selection, and the loop stops at the first
                        // match.
                        for (int i = 0; i < m_arrGunList.Count; ++i)
                        {
                            GunData qGun = (GunData)m_arrGunList[i];
                            if (qGun.strName == hit.collider.gameObject.name)
                            {
                                // 클릭 사운드
                                audio.clip = m_sndSelect;
                                audio.Play();

                                // 구매 하였으면
                                if (qGun.Purchase)
                                {
                                    GameManager.instance.strGun = qGun.strName;
                                    m_iSelect = i;
                                    SetClickImage();
                                }

                                // 이미 for문을 도호며 검색이 되어서 나가는 것이 낫다
                                return;
                            }
                        }
                    }
                }
            }
            else if (TouchPhase.Moved == qTouch.phase)
            {
                // The last drag delta is kept as the scroll velocity, so scrolling follows the
                // latest finger movement.
                m_vTouch = qTouch.deltaPosition;
            }
        }
        // 제스쳐 풀렸을때
        else
        {
            // With no touch, the velocity's size drops by 40 per second toward zero and keeps its
            // sign, which makes the list coast to a stop.
            float fValue = Mathf.Abs(m_vTouch.y);
            fValue -= Time.deltaTime * 40.0f;
            if (0.0f > fValue)
            {
                fValue = 0.0f;
            }

            if (0.0f < m_vTouch.y)
            {
                m_vTouch.y = fValue;
            }
            else
            {
                m_vTouch.y = -fValue;
            }
        }

        // 총 이동
        Vector3 vPos = m_objGunPosition.transform.localPosition;
        // The list moves 3 times the velocity each frame and is clamped to the touch lines.
        vPos.y += m_vTouch.y * 3.0f;
        if (UP_LINE > vPos.y)
        {
            vPos.y = UP_LINE;
        }
        else if (DN_LINE < vPos.y)
        {
            vPos.y = DN_LINE;
        }
        m_objGunPosition.transform.localPosition = vPos;

        // 스크롤바 이동
        float fOffset = vPos.y - UP_LINE;
        // The rate is the scroll fraction from 0 to 1, which maps the bar from y 104 down to -104.
        // For example, y = 838 gives an offset of 712, a rate of 0.5 and a bar y of 0.
        float fRate = fOffset / 1424.0f;
        Vector3 vPosScrolllbar = m_objScrollBar.transform.localPosition;
        vPosScrolllbar.y = SCROLLBAR_UP_LINE - (fRate * (SCROLLBAR_UP_LINE * 2.0f));
        m_objScrollBar.transform.localPosition = vPosScrolllbar;
    }
}
