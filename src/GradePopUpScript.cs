/*
 * Shows the rank-up popup. Start hides it and disables the script. SetScript(true) turns it back
 * on, moves it into view, replays its animation and level-up sound, and fills the rank icon, name
 * and bonus text from the level that GameManager derives from the user's experience. While the
 * script is enabled, Update watches for Escape or a finished tap. The OK button calls Quit, which
 * notifies the object stored by SetControl, and the Facebook and Twitter buttons post the current
 * rank through GameManager.
 */
using UnityEngine;

public class GradePopUpScript : CommonSocialFeedScript
{

    /// <summary>
    /// Level id that SetTitleLevel compares against; reaching exactly this id sets the static
    /// LevelHellGate flag.
    /// </summary>
    const int HELLGATE_MINLEVEL = 8;

    GameObject m_objControl;

    /// <summary>
    /// Static, so all instances share it and it outlives this popup; this class only ever sets it
    /// to true, never back to false.
    /// </summary>
    public static bool LevelHellGate = false;

    public AudioClip m_sndLevelUp;
    public AudioClip m_sndSelect;

    GameObject m_objBtnOk;
    // Use this for initialization
    void Start()
    {
        m_objBtnOk = transform.FindChild("UI_popup_ok").gameObject;
        m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookGrade").gameObject;
        m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterGrade").gameObject;

        // The popup starts hidden and disabled, so Update reads no input until something calls
        // SetScript(true).
        SetScript(false);
    }
    //=======================================================================
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
    //=======================================================================
    void SetScript(bool bOn)
    {
        // Toggling enabled is what starts and stops Update, so input is read only while the popup
        // is shown.
        GradePopUpScript script = GetComponent("GradePopUpScript") as GradePopUpScript;
        script.enabled = bOn;

        GameManager.instance.SetView(gameObject, bOn);

        if (bOn)
        {
            transform.localPosition = new Vector3(0, 0, 10);

            animation.Stop();
            animation.Play();

            audio.clip = m_sndLevelUp;
            audio.Play();

            SetTitleLevel();

            GameManager.instance.SetFaceBook(m_objFaceBook);
            GameManager.instance.SetTwitter(m_objTwitter, false);
        }
    }
    //=======================================================================
    void SetTitleLevel()
    {
        int iExp = GameManager.instance.UserExp;
        Level data = GameManager.instance.GetLevel(iExp);
        if (data.iId == HELLGATE_MINLEVEL) LevelHellGate = true;

        GameObject objIcon = transform.FindChild("UI_icon").gameObject;

        // The icon is loaded by level id: id 3 loads the Resources path Textures/Level/Level_3.
        // Resources.Load returns null if no texture exists at that path.
        string strIconPath = "Textures/Level/Level_" + data.iId;
        Texture2D texIcon = (Texture2D)Resources.Load(strIconPath);
        objIcon.renderer.material.mainTexture = texIcon;

        ExText objText = transform.FindChild("Text_Lv").GetComponent<ExText>();
        ExText objElection = transform.FindChild("Text_LvBenefit").GetComponent<ExText>();

        objText.SetText(Language.Get(data.strLevel));

        // Only positive bonuses are listed. The separator is added only when the exp part is
        // already there, so exp 10 and health 5 give "<exp label> +10% / <hp label> +5%". Health
        // alone gets no leading slash, and no bonuses leave the text empty.
        string str = "";
        if (0f < data.fPlusExp) str += Language.Get("stat_exp") + " +" + data.fPlusExp + "%";
        if (0f < data.fPlusHealth)
        {
            if ("" != str) str += " / ";
            str += Language.Get("sim_playershp") + " +" + data.fPlusHealth + "%";
        }
        objElection.SetText(str);
    }
    //=======================================================================
    void Quit()
    {
        audio.clip = m_sndSelect;
        audio.Play();

        // Quit relies on SetControl having stored the controller first; if it has not,
        // m_objControl is null and this call throws.
        m_objControl.SendMessage("SetPopUp");

        SetScript(false);
    }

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

        // Only the first touch is examined, and only in its Ended phase, so a tap counts when the
        // finger is released.
        if (0 < iPhoneToMouse.touchCount)
        {

            iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(0);
            if (TouchPhase.Ended == pos.phase)
            {
                RaycastHit rayHit;

                Vector3 vec = (Vector3)pos.position;

                Ray pRay = Camera.main.ScreenPointToRay(vec);

                if (Physics.Raycast(pRay, out rayHit) == true)
                {
                    // Buttons are matched by the hit GameObject's name, so these strings must
                    // match the child names in the scene.
                    if (rayHit.collider.gameObject.name == "UI_popup_ok")
                    {
                        Quit();
                    }

                    if (rayHit.collider.gameObject.name == "FacebookGrade")
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        Level data = GameManager.instance.GetLevel(GameManager.instance.UserExp);

                        string strTitle = "New Rank Achieved" + GameSetting.instance.FACEBOOK_MENT;
                        string strName = "I've Achieved " + data.strLevel + " Rank.";
                        string strCaption = "New Rank Bonus Applied." ;
                        string strImageURI = data.iId.ToString();

                        GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GRADE, strTitle, strName, strCaption, strImageURI);

                        // When Test() returns true, the base class's completion handler runs at
                        // once with an empty argument.
                        if (GameManager.instance.Test()) CompleteFaceBookFeed("");
                    }
                    if (rayHit.collider.gameObject.name == "TwitterGrade")
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        Level data = GameManager.instance.GetLevel(GameManager.instance.UserExp);

                        string strName = "I've Achieved " + data.strLevel + " Rank.";
                        string strImageURI = data.iId.ToString();

                        GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GRADE, "", strName, "", strImageURI);

                        if (GameManager.instance.Test()) CompleteTwitterFeed(true);
                    }

                }
            }
        }
    }
}
