/*
 * Shows a pop-up with the current set's medal, its benefit text and a checked or unchecked line
 * for each objective. Start hides it, and each later SetScript(true) rebuilds the contents through
 * OnStart and shows an ad. Update closes it on Escape or on a touch that ends on the OK button.
 * Quit hides it and sends "SetPopUp" to the object passed to SetControl, so that object must be
 * set before the pop-up can close.
 */
using UnityEngine;
using System.Collections;

public class PopUpObjectiveScript : MonoBehaviour
{
	private GameObject m_objControl;
	private GameObject m_objMedal;
	
	public AudioClip m_sndBack;							//	팝업 ON
	public AudioClip m_sndSelect;      					//	선택
	
	private void Start()
	{
		// Starts hidden. OnStart runs each time the pop-up is shown through SetScript(true).
		SetScript(false);
	}
	
	private void SetScript(bool bOn)
	{
		PopUpObjectiveScript script = (PopUpObjectiveScript)GetComponent("PopUpObjectiveScript") as PopUpObjectiveScript;		
		// Disabling the component also stops Update, so input is ignored while the pop-up is
		// hidden.
		script.enabled = bOn;
		GameManager.instance.SetView(gameObject, bOn);
		
		if(true == bOn)
		{
			OnStart();	

			// iAd
			GameSetting.instance.Ad(0.0f, true);
		}
		else
		{
			// iAd
			GameSetting.instance.DestoryAd();	
		}
	}
	
	/// <summary>
	/// Accessors
	/// </summary>
	/// <param name="objControl"></param>
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	private void OnStart()
	{
		// 위치 설정
		transform.localPosition = new Vector3(0.0f, 0.0f, 50.0f);
		
		// 사운드 구동
		audio.clip = m_sndBack;
		audio.Play();
		
		// Objective 정보
		GameObject objMain = transform.FindChild("Contents").gameObject;
		
		// Set is 1-based and the lookups are 0-based. For example, set 2 with current group index
		// 2 loads Medal2_3.
		int iSet = GameManager.instance.Set - 1;
		int iCurrentObjective = GameManager.instance.GetCurrentGroupNum(iSet);
	
		int iSetNum = iSet + 1;
		int iObjective = iCurrentObjective + 1;
		
		// Destroys the medal from the previous showing, so reopening the pop-up does not stack
		// medal instances.
		if(null != m_objMedal)
		{
			Destroy(m_objMedal);
		}
		GameObject objMedal = (GameObject)Instantiate(Resources.Load("Common/Medal/Medal" + iSetNum + "_" + iObjective));
		m_objMedal = objMedal;
		objMedal.transform.parent = objMain.transform.FindChild("MedalPosition").transform;
		objMedal.transform.localScale = new Vector3(1.0f, 1.0f);
		objMedal.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		// Moves the medal onto layer 9 to match the pop-up's camera layer. The prefab's own layer
		// is not used.
		objMedal.gameObject.layer = 9;
		
		ArrayList arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
		
		// Index 0 is read unchecked, so the set needs at least one objective. GP takes precedence
		// over EXP, and if both are zero the benefit text stays empty.
		ObjectiveData sObjective = (ObjectiveData)arrObjective[0];
		
		// 2012.05.08 효과 0개일 경우 수정
		ExText text = objMain.transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();
		string str = string.Empty;					
		if(0 < sObjective.iGp)
		{
			str = "GP +" + sObjective.iGp;
		}	
		else if(0 < sObjective.iExp)
		{
			str = Language.Get("stat_exp") + " +" + sObjective.iExp;
		}
		
		text.SetText(str);
		
		//--------------------------------
		// 문구 변경
		//--------------------------------
		for(int k = 0; k < arrObjective.Count; ++k)
		{
			ObjectiveData sObjectiveData = (ObjectiveData)arrObjective[k];
			// Objective k uses the children Text_Objective(k+1) and ObjectiveCheck(k+1), so the
			// pop-up needs one pair for each objective.
			ExText Objectivetext = objMain.transform.FindChild("Text_Objective" + (k + 1)).GetComponent<ExText>();
			
			Objectivetext.strAddress = sObjectiveData.AddressStr;
			
			Sprite check = objMain.transform.FindChild("ObjectiveCheck" + (k + 1)).GetComponent<Sprite>();
			
			if(true == sObjectiveData.Success)
			{
				check.color = GameSetting.instance.OK_COLOR;
				check.SetLeftPixel();
				// Only the default color is set here. SetLanguageText below applies it together
				// with the address.
				Objectivetext._defaultColor = GameSetting.instance.OK_OBJECTIVE;
			}
			else
			{
				check.color = GameSetting.instance.NO_COLOR;
				check.SetLeftPixel();
				Objectivetext._defaultColor = GameSetting.instance.NO_OBJECTIVE;
			}
			
			Objectivetext.SetLanguageText();
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		// 위치이동
		transform.position = new Vector3(0.0f, 300.0f, -10.0f);
		
		SetScript(false);
		
		// The controller is notified only after the pop-up is hidden and its ad removed.
		m_objControl.SendMessage("SetPopUp");
	}
	
	//-------------------------------------------------------------
	// Update
	//-------------------------------------------------------------
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
			
		if(0 < iPhoneToMouse.touchCount)
		{		
			iPhoneToMouse.pos sPos = iPhoneToMouse.GetTouch(0);
			
			if(TouchPhase.Ended == sPos.phase)
			{
				RaycastHit hitInfo;
				Vector3 pos = (Vector3)sPos.position;
				Ray ray = Camera.main.ScreenPointToRay(pos);
				
				if(Physics.Raycast(ray, out hitInfo))
				{ 	
					if("UI_popup_ok" == hitInfo.collider.gameObject.name)
					{
						Quit();
					}
				}				
			}			
		}
	}
}
