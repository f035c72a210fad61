/*
 * Drives the in-game pause panel. OnStart freezes time with Time.timeScale 0, moves the panel to
 * its shown position and fills in the title, the mode-specific progress text, the sound button
 * state and the medal grid; UnPause reverses this and sends Play to m_objManager. SetScript turns
 * this component on or off along with the ad banner, so Update's touch and Escape handling runs
 * only while the panel is up. SetCount has to be called before OnStart, because the hell-mode kill
 * count or score shown is read from m_iCurCount at that moment. Menu buttons are recognised by the
 * name of the collider hit by a raycast from m_cUiManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseScript : MonoBehaviour
{
    private const float TEXT_HEIGHT = -72.0f;
    private const int OFF_BUTTON = 0;
    private const int ON_BUTTON = 1;

    /// <summary>
    /// Receives the "Play" message when the game resumes.
    /// </summary>
    public GameObject m_objManager;
    /// <summary>
    /// Camera used for touch raycasts; it is also sent "SetLanguage" whenever SetScript(false)
    /// runs, and it gets a CameraFade before a scene load.
    /// </summary>
    public Camera m_cUiManager;
    /// <summary>
    /// Receives "CreateView" with this panel's GameObject when the option button is tapped.
    /// </summary>
    public GameObject m_objControlOption;
    /// <summary>
    /// Medal prefab instance that SetMissionTitle creates on each mission pause and UnPause
    /// destroys.
    /// </summary>
    private GameObject m_objMedal;
    private GameObject m_objMissionTitle;
    private GameObject m_objHellTitle;
    /// <summary>
    /// Parent of the Medal{set}_{group} children that SetMedal shows or hides.
    /// </summary>
    public GameObject m_objMedalGroup;
    
    bool m_bNetWork;
    /// <summary>
    /// Kill count in hell wave or score in hell gate, stored by SetCount and shown by OnStart.
    /// </summary>
    int m_iCurCount = 0;
    /// <summary>
    /// Index OFF_BUTTON holds the sound-off visual and index ON_BUTTON the sound-on visual; see
    /// SetButton.
    /// </summary>
    public GameObject[] m_arrSound;

    private ExText m_tHellKilled;

    void Start()
    {
        // The component starts disabled so Update ignores input until OnStart; this also removes
        // any ad and sends SetLanguage to the UI camera, so m_cUiManager must already be assigned.
        SetScript(false);
        m_bNetWork = false;
        // The panel needs Contents and HellMode children; TextWorldKilled under HellMode shows the
        // best kill count or the best score.
        m_objMissionTitle = transform.FindChild("Contents").gameObject;
        m_objHellTitle = transform.FindChild("HellMode").gameObject;
        m_tHellKilled = m_objHellTitle.transform.FindChild("TextWorldKilled").GetComponent<ExText>();
    }
        
    void OnEnable()
    {
    }
    
    void OnDisable()
    {        
    }

    protected IEnumerator GetRank()
    {
        yield return null;
    }

    void SetScript( bool bOn )
    {
        // Looks up this same component by type name; enabling it is what turns Update's input
        // handling on or off.
        PauseScript script = (PauseScript)GetComponent( "PauseScript" ) ;
		script.enabled = bOn;
        if( bOn )
        {
            // The existing ad is destroyed before Ad is called, so each pause starts from a fresh
            // request.
            GameSetting.instance.DestoryAd();
            GameSetting.instance.Ad(-70.0f, true);
        }
        else
        {
            GameSetting.instance.DestoryAd();
            // Resuming or leaving the panel makes the UI camera refresh its text language through
            // SendMessage.
            m_cUiManager.SendMessage("SetLanguage");
        }
    }

    void SetCount(int iCount)
    {
        m_iCurCount = iCount;
    }

    void OnStart()
    {
        SetScript( true );
        // Freezes scaled time for gameplay; UnPause sets it back to 1.
        Time.timeScale = 0;
        // Moves the panel to its shown position; UnPause moves it to (0, 900, 0).
        transform.localPosition = new Vector3( 0, 0 , 87);
        ExText textTitle = transform.FindChild("Text_NumStage").GetComponent<ExText>();
        // The mode picks the title and the progress block; for example, hell wave 7 gives the
        // pause-hell text followed by " 7".
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLWAVE)
        {
            textTitle.SetText(Language.Get("ingame_pausehell") + " " + GameManager.instance.CurrentHellWave.ToString());
            SetHellTitle(m_iCurCount);
            StartCoroutine(GetRank());
        }
        else if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            textTitle.SetText(Language.Get("ingame_hellgate"));
            SetHellGateTitle(m_iCurCount);
        }
        else
        {
            textTitle.SetText(Language.Get("common_set") + " " + GameManager.instance.Set.ToString() + " - " + GameManager.instance.Stage.ToString());
            SetMissionTitle();
        }
        // The sound buttons and the medal grid are refreshed on every pause, since either may have
        // changed since the last one.
        SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
        SetMedal();
    }

    void SetHellTitle(int iCurrentHellKill)
    {
        // Hides the mission block and the complete text, then shows the hell block with the
        // current kills next to HellWaveMaxKill.
        GameManager.instance.SetView(m_objMissionTitle, false);
        transform.FindChild("Text_Complete").renderer.enabled = false;
        GameManager.instance.SetView(m_objHellTitle, true);
        m_objHellTitle.transform.FindChild("TextKilled").GetComponent<ExText>().SetText(iCurrentHellKill.ToString() + " " + Language.Get("ingame_killed"));
        m_tHellKilled.SetText(GameManager.instance.HellWaveMaxKill.ToString() + " " + Language.Get("ingame_killed"));
    }

    void SetHellGateTitle(int iCurrentScore)
    {
        // Same layout as SetHellTitle, but with the current score next to HellGateBestScore.
        GameManager.instance.SetView(m_objMissionTitle, false);
        transform.FindChild("Text_Complete").renderer.enabled = false;
        GameManager.instance.SetView(m_objHellTitle, true);
        m_objHellTitle.transform.FindChild("TextKilled").GetComponent<ExText>().SetText(iCurrentScore.ToString() + " " + Language.Get("ingame_score"));
        m_tHellKilled.SetText(GameManager.instance.HellGateBestScore.ToString() + " " + Language.Get("ingame_score"));
    }

    void SetMissionTitle()
    {
        GameManager.instance.SetView(m_objMissionTitle, true);
        GameManager.instance.SetView(m_objHellTitle, false);
        // Set is one-based. The zero-based index feeds GetCurrentGroupNum, and both values are
        // shifted back for the resource name; for example, Set 2 with group index 0 loads
        // Common/Medal/Medal2_1.
        int iSet = GameManager.instance.Set - 1;
        int iGroup = GameManager.instance.GetCurrentGroupNum(iSet);

        int iShowSet = iSet + 1;
        int iShowGroup = iGroup + 1;

        m_objMedal = (GameObject)Object.Instantiate(Resources.Load("Common/Medal/Medal" + iShowSet.ToString() + "_" + iShowGroup.ToString()));
        m_objMedal.transform.parent = m_objMissionTitle.transform.FindChild("MedalPosition").transform;
        m_objMedal.transform.localScale = new Vector3(1f, 1f); ;
        m_objMedal.transform.localPosition = new Vector3();
        m_objMedal.gameObject.layer = 9;

        // When the set's objective is cleared, only the complete text is shown; otherwise each
        // objective row is filled in.
        if (GameManager.instance.IsClearSetObjective(GameManager.instance.Set - 1))
        {
            GameManager.instance.SetView(m_objMissionTitle, false);
            transform.FindChild("Text_Complete").renderer.enabled = true;
        }
        else
        {
            transform.FindChild("Text_Complete").renderer.enabled = false;
            ArrayList arrData = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1);
            // The benefit text comes from the first objective only, so the list must hold at least
            // one entry. GP takes precedence over experience, and if neither is positive the text
            // stays empty; for example, iGp 0 and iExp 50 gives the experience label followed by "
            // +50".
            ObjectiveData data = (ObjectiveData)arrData[0];
            ExText textMedal = m_objMissionTitle.transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();
            string str = string.Empty;
            if (data.iGp > 0)
            {
                str = "GP +" + data.iGp.ToString();
            }
            else
            {
                if (data.iExp > 0)
                {
                    str = Language.Get("stat_exp") + " +" + data.iExp.ToString();
                }
            }
            textMedal.SetText(str);
            // Row i uses the children Text_Objective{i+1} and ObjectiveCheck{i+1}. The mission
            // block therefore needs at least as many rows as there are objectives, or FindChild
            // returns null and GetComponent fails.
            for (int i = 0; i < arrData.Count; i++)
            {
                ObjectiveData temp = (ObjectiveData)arrData[i];
                ExText textObjective = m_objMissionTitle.transform.FindChild("Text_Objective" + (i + 1).ToString()).GetComponent<ExText>();
                textObjective.strAddress = temp.AddressStr;
                Sprite spriteCheck = m_objMissionTitle.transform.FindChild("ObjectiveCheck" + (i + 1).ToString()).GetComponent<Sprite>();
                // Success picks the OK or the NO colour pair for both the check sprite and the
                // text; SetLeftPixel is called after each colour change.
                if (temp.Success)
                {
                    spriteCheck.color = GameSetting.instance.OK_COLOR;
                    spriteCheck.SetLeftPixel();
                     
                    textObjective._defaultColor = GameSetting.instance.OK_OBJECTIVE;
                }
                else
                {
                    spriteCheck.color = GameSetting.instance.NO_COLOR;
                    spriteCheck.SetLeftPixel();
                    textObjective._defaultColor = GameSetting.instance.NO_OBJECTIVE;
                }

                // Runs after strAddress and _defaultColor are set, so the row uses both.
                textObjective.SetLanguageText();
            }
        }
               
    }

    void SetMedal()
    {
        // Walks 5 sets by 4 groups, using zero-based indices for HasMedal and one-based names. For
        // example, i 0 and j 3 checks HasMedal(0, 3) and toggles Medal1_4; missing children are
        // skipped.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                int iSet = i + 1;
                int iGroup = j + 1;
                bool hasMedal = GameManager.instance.HasMedal(i, j);
                string strMedal = "Medal" + iSet.ToString() + "_" + iGroup.ToString();

                Transform objMedal = m_objMedalGroup.transform.FindChild(strMedal);
                if( objMedal )
                {
                    objMedal.gameObject.renderer.enabled = hasMedal;
                }
            }
        }
    }

    void UnPause()
    {    
        // Restores normal time before sending Play, then removes the medal and disables input
        // again.
        Time.timeScale = 1;
        transform.localPosition = new Vector3(0, 900, 0);
        m_objManager.SendMessage("Play"); 
        Destroy(m_objMedal);      
        SetScript( false );  
    }

	void StarNextLevel( string strNextScene )
	{
        // Going to the Select scene calls ProgressLoad first; other scenes load directly.
        if (strNextScene == "Select")
        {
            GameSetting.instance.ProgressLoad();
        }
        StartCoroutine( NextLevel(strNextScene) );
	}
    protected IEnumerator NextLevel(string strScene)
    {
        // Input is disabled first so no further taps fire during the fade and the load.
        SetScript(false);
        // Adds a CameraFade to the UI camera and starts it with FADE_START over 0.3 while the
        // scene loads asynchronously.
        m_cUiManager.gameObject.AddComponent<CameraFade>();
        CameraFade m_sFade = m_cUiManager.gameObject.GetComponent<CameraFade>();
        m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
        AsyncOperation async = Application.LoadLevelAsync(strScene);
        yield return async;
    }


    void Update()
    {

        // Escape does the same as the resume button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnPause();
            return;
        }
        // Only the first touch is tested, and only in its Began phase, so a held finger fires a
        // single action.
        if( iPhoneToMouse.touchCount > 0 ) 
        {
            iPhoneToMouse.pos t = iPhoneToMouse.GetTouch(0);
            if( t.phase == TouchPhase.Began)
            {
                RaycastHit hit;
                Vector3 pos = (Vector3)t.position;
                Ray ray = m_cUiManager.ScreenPointToRay( pos );
                // Buttons are matched by the name of the hit collider's GameObject; each branch
                // returns, so one tap triggers at most one action.
                if(Physics.Raycast( ray, out hit))
                {
                    // 재시작
                    if ("UI_pause_restart" == hit.collider.gameObject.name)
                    {
                        StarNextLevel(GameSetting.instance.SCENE_GAME);
                        return;
                    }

                    // 미션으로 돌아가기
                    if ("UI_pause_mission" == hit.collider.gameObject.name)
                    {
                        // Hell gate goes to the Select scene, which also triggers ProgressLoad;
                        // other modes go to the mission scene.
                        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
                        {
                            StarNextLevel("Select");
                        }
                        else
                        {
                            StarNextLevel("mission");
                        }
                        return;
                    }

                    // 계속진행
                    if ("UI_pause_resume" == hit.collider.gameObject.name)
                    {
                        UnPause();
                        return;
                    }

                    // 옵션
                    if ("UI_pause_option" == hit.collider.gameObject.name)
                    {
                        // Disables this panel's input while the option view is open, and passes
                        // the panel's GameObject to CreateView.
                        SetScript(false);
                        GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Game;
                        m_objControlOption.SendMessage("CreateView", gameObject);
                        return;
                    }

                    // 사운드 on, off
                    if ("UI_pause_soundoff" == hit.collider.gameObject.name)
                    {
                        // Flips the global sound flag and redraws the button pair to match it.
                        GameManager.instance.SoundOnOFF = !GameManager.instance.SoundOnOFF; 
                        SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
                        return; 
                    }
                }
            }

        }
    }

    void SetButton(GameObject[] arrButton, bool bOn)
    {
        // Exactly one of the two buttons is visible: bOn shows index ON_BUTTON, otherwise index
        // OFF_BUTTON is shown. The array needs at least two entries.
        if (bOn)
        {
            arrButton[OFF_BUTTON].renderer.enabled = false;
            arrButton[ON_BUTTON].renderer.enabled = true;
        }
        else
        {
            arrButton[OFF_BUTTON].renderer.enabled = true;
            arrButton[ON_BUTTON].renderer.enabled = false;
        }
    }
}
