/*
 * Runs an options popup that stays in the scene. Start caches the three tab rows and scroll
 * handles and hides the popup; CreateView moves it into place, enables it and redraws it with
 * ChangeShell; Quit hides it again and sends OnStart to the owner. ChangeShell reads the selected
 * tab, OptionData and the sound flag from GameManager to show one tab and place the handles and
 * toggles. While the popup is enabled, Update turns handle drags into new OptionData values, and
 * taps into tab switches, toggles, a language change or closing.
 */
using UnityEngine;
using System.Collections;

public class OptionScript : MonoBehaviour {

	/// <summary>
	/// Handle track runs from local x 147 to 307, a span of 160; simulation values run 0 to 10
	/// across it and game sensitivity runs 0 to 9.
	/// </summary>
	private const float SCROLLBAR_LEFT		= 147.0f;
	private const float SCROLLBAR_RIGHT		= 307.0f;
	private const float INTERVAL			= 160.0f;
	private const float INTERVALWIDTH		= 10.0f;

	private const int OFF_BUTTON			= 0;
	private const int ON_BUTTON				= 1;
	private const int OFF_ON				= 2;
	private const int ON_ON					= 3;

	private Color ONCOLOR					= new Color(0.0625f, 0.4648f, 0.4609f, 0.5f);
	private Color OFFCOLOR					= new Color(0.2148f, 0.2148f, 0.2148f, 0.5f);

    private GameObject m_objControl;

    public UnityEngine.Camera m_cCamera;

	/// <summary>
	/// One row per tab (General, Sim, Ingame). Column 0 is the content root, column 1 the tab image
	/// shown when selected, and column 2 the image shown otherwise, whose name Update listens for.
	/// </summary>
	private GameObject[,]	m_arrControl =  new GameObject[3,3];

	// Scroller
	GameObject	m_objScrollGameSensitivity;
	GameObject	m_objScrollSimHorizontal;
	GameObject	m_objScrollSimRotation;

	// Buttons
	public GameObject[]	m_arrSimVibration;
	public GameObject[]	m_arrSimShake;
	public GameObject[]	m_arrGameVibration;
	public GameObject[]	m_arrGameHandle;
	public GameObject[]	m_arrSound;

	private void Start () {

		m_arrControl[0,0] = (transform.Find("General").gameObject);
		m_arrControl[0,1] = (transform.Find("UI_popup_tab11").gameObject);
		m_arrControl[0,2] = (transform.Find("UI_popup_tab12").gameObject);
		m_arrControl[1,0] = (transform.Find("Sim").gameObject);
		m_arrControl[1,1] = (transform.Find("UI_popup_tab21").gameObject);
		m_arrControl[1,2] = (transform.Find("UI_popup_tab22").gameObject);
		m_arrControl[2,0] = (transform.Find("Ingame").gameObject);
		m_arrControl[2,1] = (transform.Find("UI_popup_tab31").gameObject);
		m_arrControl[2,2] = (transform.Find("UI_popup_tab32").gameObject);

		// ScrollBar
		m_objScrollSimHorizontal			= (m_arrControl[1,0].transform.FindChild("UI_popup_scrollbar_Horizontal").gameObject);
		m_objScrollSimRotation				= (m_arrControl[1,0].transform.FindChild("UI_popup_scrollbar_Rotation").gameObject);
		m_objScrollGameSensitivity			= (m_arrControl[2,0].transform.FindChild("UI_popup_scrollbar_Control").gameObject);

		// The popup starts hidden and disabled until CreateView runs.
		Disable();

	}

	public void Disable () {

        // Hidden by moving to local y 500 and disabling this script, not by deactivating the
        // object.
        transform.localPosition = new Vector3(0.0f, 500.0f, 80);
		SetScript(false);
	}

	/// <summary>
	/// Must run before Quit, since it stores the owner that Quit messages.
	/// </summary>
	public void CreateView(GameObject objControl) {

		m_objControl = objControl;
		SetScript(true);

        transform.localPosition = new Vector3(0.0f, 0.0f, 80);

        ChangeShell();
	}

    private void SetScript(bool bOn) {

        // Disabling this component stops Update; enabling also calls GameSetting's Ad, and
        // disabling calls DestoryAd.
        OptionScript script = GetComponent("OptionScript") as OptionScript;
        script.enabled = bOn;

		if(bOn) {
			GameSetting.instance.Ad(0.0f, false);
		}else{
			GameSetting.instance.DestoryAd();
		}
    }

	private void SetChildShow(GameObject objControl, bool bShow) {

		// GetComponentsInChildren includes objControl itself, so the loop also sets the root. The
		// lines after the loop force the root's renderer and collider back on, so only descendants
		// follow bShow.
		Component[] arrchild = objControl.GetComponentsInChildren<Transform>();
		foreach(Transform childTransform in arrchild) {
			if(childTransform.gameObject.renderer) {
    			childTransform.gameObject.renderer.enabled = bShow;
			}
			if(childTransform.gameObject.collider) {
				childTransform.gameObject.collider.enabled = bShow;
			}
		}

		if(objControl.gameObject.renderer) {
			objControl.gameObject.renderer.enabled = true;
		}
		if(objControl.gameObject.collider) {
			objControl.gameObject.collider.enabled = true;
		}
	}

	private void ChangeShell() {

		// controls
		for(int i = 0; i < 3; i++) {
			bool bview = false;
			// Row i is shown when the selected option's numeric value equals i, so the rows follow
			// the enum's order.
			if((int)(GameManager.instance.m_bSelectOption) == i) {
				bview = true;
			}
			SetChildShow(m_arrControl[i, 0], bview);
			SetChildShow(m_arrControl[i, 1], bview);
			SetChildShow(m_arrControl[i, 2], !bview);
		}

		OptionData	option				= GameManager.instance.optionData;


		// scrollbar
		// - Sensitivity
		Vector3	vScrollPos					= m_objScrollSimHorizontal.transform.localPosition;
		// x = 147 + 160 * value / 10; a SimHorizon of 5 places the handle at 227.
		float	fWidth					= (INTERVAL * (option.SimHorizon / INTERVALWIDTH));
		vScrollPos.x						= SCROLLBAR_LEFT + fWidth;
		m_objScrollSimHorizontal.transform.localPosition = vScrollPos;

		vScrollPos							= m_objScrollSimRotation.transform.localPosition;
		fWidth							= (INTERVAL * (option.SimRotation / INTERVALWIDTH));
		vScrollPos.x						= SCROLLBAR_LEFT + fWidth;
		m_objScrollSimRotation.transform.localPosition = vScrollPos;

		// 인게임 
		vScrollPos							= m_objScrollGameSensitivity.transform.localPosition;
		// Sensitivity spans 0 to 9, so a value of 4.5 also lands at 227.
		fWidth							= (INTERVAL * (option.GameSensitivity / 9.0f));
		vScrollPos.x						= SCROLLBAR_LEFT + fWidth;
		m_objScrollGameSensitivity.transform.localPosition = vScrollPos;

		// 버튼 
		switch(GameManager.instance.m_bSelectOption) {
		case GameManager.EOption.Option_General:
			SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
			break;
		case GameManager.EOption.Option_Simulation:
			SetButton(m_arrSimVibration, option.SimVibration);
			SetButton(m_arrSimShake, option.SimShake);
			break;
		case GameManager.EOption.Option_Game:
			SetButton(m_arrGameVibration, option.GameVibration);
			SetButton(m_arrGameHandle, option.GameHandler);
			break;
		}
	}

	/// <summary>
	/// arrButton needs at least four entries. When on, label 0 gets the off color, label 1 gets the
	/// on color, renderer 2 is hidden and renderer 3 is shown; off is the reverse.
	/// </summary>
	private void SetButton(GameObject[] arrButton, bool bOn) {
		if(bOn) {
			arrButton[0].GetComponent<ExText>()._defaultColor = OFFCOLOR;
			arrButton[1].GetComponent<ExText>()._defaultColor = ONCOLOR;
			arrButton[0].GetComponent<ExText>().SetLanguageText();
			arrButton[1].GetComponent<ExText>().SetLanguageText();
			arrButton[2].renderer.enabled	= false;
			arrButton[3].renderer.enabled	= true;
		}else {
			arrButton[0].GetComponent<ExText>()._defaultColor = ONCOLOR;
			arrButton[1].GetComponent<ExText>()._defaultColor = OFFCOLOR;
			arrButton[0].GetComponent<ExText>().SetLanguageText();
			arrButton[1].GetComponent<ExText>().SetLanguageText();
			arrButton[2].renderer.enabled	= true;
			arrButton[3].renderer.enabled	= false;
		}
	}

	private void Quit() {

		Disable();
		// Hidden first, then the owner stored by CreateView gets OnStart.
		m_objControl.SendMessage("OnStart");
	}

	private void ChangeLanguage() {

		// Cycles KO, EN, JA, ZH, CH, DE, FR, ES, PT, RU and back to KO; any other current language
		// is left unchanged, but labels are still refreshed.
		if(Language.CurrentLanguage() == LanguageCode.KO) {
			Language.SwitchLanguage(LanguageCode.EN);
		}else if(Language.CurrentLanguage() == LanguageCode.EN) {
			Language.SwitchLanguage(LanguageCode.JA);
		}else if(Language.CurrentLanguage() == LanguageCode.JA) {
			Language.SwitchLanguage(LanguageCode.ZH);
		}else if(Language.CurrentLanguage() == LanguageCode.ZH) {
			Language.SwitchLanguage(LanguageCode.CH);
		}else if(Language.CurrentLanguage() == LanguageCode.CH) {
			Language.SwitchLanguage(LanguageCode.DE);
		}else if(Language.CurrentLanguage() == LanguageCode.DE) {
			Language.SwitchLanguage(LanguageCode.FR);
		}else if(Language.CurrentLanguage() == LanguageCode.FR) {
			Language.SwitchLanguage(LanguageCode.ES);
		}else if(Language.CurrentLanguage() == LanguageCode.ES) {
			Language.SwitchLanguage(LanguageCode.PT);
		}else if(Language.CurrentLanguage() == LanguageCode.PT) {
			Language.SwitchLanguage(LanguageCode.RU);
		}else if(Language.CurrentLanguage() == LanguageCode.RU) {
			Language.SwitchLanguage(LanguageCode.KO);
		}
		
		LocalizeManager.instance.SetFont();
		// Every object tagged Local must carry an ExText, since each one has its text reset.
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Local");
		foreach(GameObject obj in objects) {
			obj.GetComponent<ExText>().SetLanguageText();
			// When NoticeTitleTextState is set, Text_update is overwritten with the first entry of
			// the notice text for the new language.
			if(obj.name == "Text_update" && GameManager.instance.NoticeTitleTextState == true) {
				ArrayList sbj_arr = GameManager.instance.GetNoticeText(Language.CurrentLanguage().ToString());
				obj.GetComponent<ExText>().SetText(sbj_arr[0].ToString());
			}
		}
	}

	private void Update () {
		
		// Escape closes the popup and skips the rest of the frame.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}

		if(iPhoneToMouse.touchCount > 0) {
			iPhoneToMouse.pos click = iPhoneToMouse.GetTouch(0);
			if(click.phase == TouchPhase.Began) {
			}
			// Drags use the popup's own camera and react only to colliders tagged Scroll.
			if(click.phase == TouchPhase.Moved) {
				RaycastHit hit;
				Vector3 screenPos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(screenPos);
				if (Physics.Raycast(ray, out hit)) { 
        			if(hit.collider.CompareTag("Scroll")) {
						GameObject		g					= hit.collider.gameObject;
						// Local position is read before the world move, so the clamp below writes
						// back the original y and z with only x replaced.
						Vector3		localPosition		= g.transform.localPosition;
						Vector3		position			= g.transform.position;

						position.x	= hit.point.x;
						g.transform.position = position;
						
						// Dragged handles are clamped to local x 163 to 307.
						if(g.transform.localPosition.x < 163.0f) {
							localPosition.x		= 163.0f;
							g.transform.localPosition = localPosition;
						}
						
						if(g.transform.localPosition.x > SCROLLBAR_RIGHT) {
							localPosition.x		= SCROLLBAR_RIGHT;
							g.transform.localPosition = localPosition;
						}
						
						OptionData	option	= GameManager.instance.optionData;
						switch(hit.collider.gameObject.name) {
						case "UI_popup_scrollbar_Control":
							// value = (x - 147) / 160 * scale; at the clamp limits 163 and 307
							// this gives 1 to 10 for the simulation values and 0.9 to 9 for
							// sensitivity.
							float fControl = ((g.transform.localPosition.x  - SCROLLBAR_LEFT)/ INTERVAL * 9.0f);
							option.GameSensitivity	= fControl;
							break;
						case "UI_popup_scrollbar_Horizontal":
							float fHorizon = ((g.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL * INTERVALWIDTH);
							option.SimHorizon	= fHorizon;
							break;
						case "UI_popup_scrollbar_Rotation":
							float fRotation = ((g.transform.localPosition.x  - SCROLLBAR_LEFT) / INTERVAL * INTERVALWIDTH);
							option.SimRotation	= fRotation;
							break;
						}// switch
					} //if
				}
			}// if
		
			// Taps act when the touch ends; hit names are checked one by one, and a hit on
			// UI_popup_quit returns at once.
			if(click.phase == TouchPhase.Ended) {
				RaycastHit hit;
				Vector3 screenPos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(screenPos);
				OptionData	option	= GameManager.instance.optionData;
				if (Physics.Raycast(ray, out hit)) { 
					if("UI_popup_quit" == hit.collider.gameObject.name) {
						Quit ();
						return;
					}

					if("UI_popup_Language" == hit.collider.gameObject.name) {
						ChangeLanguage();
					}

					if("UI_popup_tab12" == hit.collider.gameObject.name) {
						// Tapping an inactive tab stores the selection in GameManager and redraws
						// the whole popup.
						GameManager.instance.m_bSelectOption = GameManager.EOption.Option_General;
						ChangeShell();
					}
					if("UI_popup_tab22" == hit.collider.gameObject.name) {
						GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Simulation;
						ChangeShell();
					}
					if("UI_popup_tab32" == hit.collider.gameObject.name) {
						GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Game;
						ChangeShell();
					}

					// 버튼
					if("UI_popup_SoundOn2" == hit.collider.gameObject.name) {
						GameManager.instance.SoundOnOFF = true;
						SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
					}
					if("UI_popup_SoundOff2" == hit.collider.gameObject.name) {
						GameManager.instance.SoundOnOFF = false;
						SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
					}

					// simulation
					if("UI_popup_VibrationOn2" == hit.collider.gameObject.name) {
						option.SimVibration = true;
						SetButton(m_arrSimVibration, option.SimVibration);
					} 
					if("UI_popup_VibrationOff2" == hit.collider.gameObject.name) {
						option.SimVibration = false;
						SetButton(m_arrSimVibration, option.SimVibration);
					} 
					if("UI_popup_ShootOn2" == hit.collider.gameObject.name) {
						option.SimShake = true;
						SetButton(m_arrSimShake, option.SimShake);
					} 
					if("UI_popup_ShootOff2" == hit.collider.gameObject.name) {
						option.SimShake = false;
						SetButton(m_arrSimShake, option.SimShake);
					} 

					// GameOption
					if("UI_popup_GameVibrationOn2" == hit.collider.gameObject.name) {
						option.GameVibration = true;
						SetButton(m_arrGameVibration, option.GameVibration);
					} 
					if("UI_popup_GameVibrationOff2" == hit.collider.gameObject.name) {
						option.GameVibration = false;
						SetButton(m_arrGameVibration, option.GameVibration);
					} 
					// Left stores false and right stores true, so SetButton draws right as the on
					// state.
					if("UI_popup_HandlerLeft2" == hit.collider.gameObject.name) {
						option.GameHandler = false;
						SetButton(m_arrGameHandle, option.GameHandler);
					} 
					if("UI_popup_HandlerRight2" == hit.collider.gameObject.name) {
						option.GameHandler = true;
						SetButton(m_arrGameHandle, option.GameHandler);
					} 
				} //if
			}//if
		}//if
	}//void
}
