/*
 * Shows the weapon level-up result popup. Start hides and disables it. SetScript(true) registers
 * the Facebook and Twitter buttons with GameManager, runs OnStart and shows an ad;
 * SetScript(false) removes the ad. OnStart moves the popup to m_vecView, spawns a preview model of
 * the current gun under WeaponImage, tints it by its equipped skin and writes the level-adjusted
 * stats. Quit hides the popup, notifies the controller stored by SetControl and destroys the
 * preview, and Update routes Escape and button taps.
 */
using UnityEngine;

public class ResultLevelUpScript : CommonSocialFeedScript
{
    /// <summary>
    /// Preview gun that OnStart instantiates; Quit destroys the latest one.
    /// </summary>
    GameObject m_objSmallGun;

    /// <summary>
    /// World position the popup moves to when shown; Quit moves it to (0, 300, -10).
    /// </summary>
    public Vector3 m_vecView;

    public AudioClip m_sndLevelUp;
    public AudioClip m_sndSelect;

    GameObject m_objControl;

    GameObject m_objBtnOk;
    // Use this for initialization
    void Start()
    {
        m_objBtnOk = transform.FindChild("UI_popup_ok").gameObject;

        m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookNotice").gameObject;
        m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterNotice").gameObject;
        
    	SetScript(false);
    }
    //=======================================================================
    void SetScript(bool bOn)
    {
        ResultLevelUpScript script = GetComponent("ResultLevelUpScript") as ResultLevelUpScript;
        script.enabled = bOn;

        GameManager.instance.SetView(gameObject, bOn);

        if (bOn)
        {
            GameManager.instance.SetFaceBook(m_objFaceBook);
            GameManager.instance.SetTwitter(m_objTwitter, false);

            OnStart();

            GameSetting.instance.Ad(0, true);
        }
        else
        {
            // This branch also runs for the first SetScript(false) from Start, so DestoryAd is
            // called even before any ad has been shown.
            GameSetting.instance.DestoryAd();
        }
    }
    //=======================================================================
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
    //=======================================================================
    public void OnStart()
    {
        animation.Stop();
        animation.Play();
        transform.position = m_vecView;

        // The gun data for the empty name, with its kill data loaded, supplies the name, level and
        // stats shown below. myGunData, looked up by strGun, decides the skin.
        GunData data = GameManager.instance.GetGunData("");
        data.LoadKill();

        m_objSmallGun = Instantiate(Resources.Load("Sim_Guns/" + GameManager.instance.strGun)) as GameObject;
        m_objSmallGun.transform.parent = transform.FindChild("WeaponImage").transform;
        m_objSmallGun.transform.localPosition = Vector3.zero;
        // The preview is set up through SendMessage, so the gun prefab needs receivers with these
        // names. With the default options, Unity logs an error when no receiver exists.
        m_objSmallGun.SendMessage("SetUpgradeSize");
        m_objSmallGun.SendMessage("SetScript", false);
        m_objSmallGun.SendMessage("SetName", GameManager.instance.strGun);

        GunData myGunData = GameManager.instance.GetGunData(GameManager.instance.strGun);
        Color colorSkin;
        int iSkinLevel = 0;
        bool bIsSkin = false;
        // Checks skin levels 1 to 5 in order and keeps the first one equipped. If levels 2 and 4
        // are both equipped, iSkinLevel is 2 and COLO_SKIN_BODY[2] is used. If none is equipped,
        // index 0 is used and bIsSkin stays false.
        for (int i = 1; i < 6; i++)
        {
            if (myGunData.GetSkinEquip((GUN_SKIN_LEVEL)i) == true)
            {
                bIsSkin = true;
                iSkinLevel = i;
                break;
            }
        }
        if (bIsSkin == true)
		{
			colorSkin = GameSetting.instance.COLO_SKIN_BODY[iSkinLevel];
		}
		else
		{
			colorSkin = GameSetting.instance.COLO_SKIN_BODY[0];
		}
		
		m_objSmallGun.SendMessage("SetGunTexture", bIsSkin);
        m_objSmallGun.SendMessage("SetGunColor", colorSkin);

        TextMesh objGunName = transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
        objGunName.text = data.strName;
        int iLevel = data.Level;

		// Each stat grows linearly with level: base damage 10, upgrade 2 and level 3 give 16.
		// Speed is reduced rather than raised, and the rate label takes its value from
		// ShootingSpeed() instead of Speed.
		data.fDamage += (data.fUpgradeDamage * iLevel);
        data.iBullet = data.iBullet + (data.iUpgradeBullet * iLevel);
        data.Speed -= iLevel * data.fUpgradeShootingSpeed;
        data.fDuration = data.fDuration + (iLevel * data.fUpgradeDuration);
        data.iTotalBullet = data.iTotalBullet + (iLevel * data.iUpgradeTotalBullet);

        ExText objLevel = transform.FindChild("Text_NumWeaponLv").GetComponent<ExText>();
        objLevel.SetText("LEVEL " + data.Level.ToString());

        TextMesh objDamage = transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
        TextMesh objRate = transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
        TextMesh objCartridge = transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
        objCartridge.text = data.iBullet.ToString();

        TextMesh objDuration = transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();

        // Damage and duration are rounded for display, so 15.6 shows as 16; the cartridge label
        // shows the integer as it is.
        objDamage.text = Mathf.Round(data.fDamage).ToString();
        objRate.text = data.ShootingSpeed().ToString();
        objDuration.text = Mathf.Round(data.fDuration).ToString();

        audio.clip = m_sndLevelUp;
        audio.Play();
    }
    //=======================================================================
    void Quit()
    {
        audio.clip = m_sndSelect;
        audio.Play();

        // The popup is moved out of view before SetScript(false) disables it and removes the ad.
        transform.position = new Vector3(0, 300, -10);
        SetScript(false);

        m_objControl.SendMessage("SetPopUp");
        Destroy(m_objSmallGun);
    }

#region Touch & Move

    //=======================================================================
    void LateUpdate()
    {
    }

    //=======================================================================
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }

        // Unlike the other popups, which check only the first touch, this loop raycasts every
        // touch that ends this frame.
        for (int i = 0; i < iPhoneToMouse.touchCount; i++)
        {

            iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(i);
            if (TouchPhase.Ended == pos.phase)
            {
                RaycastHit rayHit;

                Vector3 vec = (Vector3)pos.position;
                
                Ray pRay = Camera.main.ScreenPointToRay(vec);

                if (Physics.Raycast(pRay, out rayHit) == true)
                {
                    if (rayHit.collider.gameObject.name == "UI_popup_ok")
                    {
                        Quit();
                    }

                    if (rayHit.collider.gameObject.name == "FacebookNotice")
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // The post text comes from a fresh GetGunData("") call with LoadKill, not
                        // from the labels that OnStart filled in.
                        GunData data = GameManager.instance.GetGunData("");
                        data.LoadKill();
                        
                        string strTitle = "Gun Level Up" + GameSetting.instance.FACEBOOK_MENT;
                        string strName = data.strName + " Level: " + data.Level.ToString();
                        string strCaption = "Damage: " + data.fDamage.ToString() + " / Rate of Fire: " + data.Speed.ToString();

                        GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GUNLEVEL, strTitle, strName, strCaption, "1");

                        if (GameManager.instance.Test()) CompleteFaceBookFeed("");
        }
                    if (rayHit.collider.gameObject.name == "TwitterNotice")
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        GunData data = GameManager.instance.GetGunData("");
                        data.LoadKill();

                        string strName = data.strName + " Level: " + data.Level.ToString();

                        GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GUNLEVEL, "", strName, "", "1");

                        // As with Facebook, when Test() returns true the base class's completion
                        // handler runs right away, here with true.
                        if (GameManager.instance.Test()) CompleteTwitterFeed(true);
                    }

                }
            }
        }
    }
#endregion
}
