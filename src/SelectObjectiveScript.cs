/*
 * Shows the objective panel for the set held in GameManager.m_iObjective. The panel starts hidden;
 * the select menu turns it on with "SetScript" and then sends "SetTitle" to fill it. A cleared set
 * shows only a complete text. Otherwise the panel shows the set's medal prefab, its reward and one
 * checked or unchecked line per objective. Quit hides the panel, hands control back to m_objBar
 * and destroys the medal created here.
 */
using UnityEngine;
using System.Collections;

public class SelectObjectiveScript : MonoBehaviour
{
	public GameObject m_objBar;
	private ArrayList m_arrObjective;

	public AudioClip m_sndSelect;	
	private GameObject m_objMedal;
	public GameObject m_objMedalGroup;
	private GameObject m_objPopUpAchievement;
	
	void Start()
	{
		SetScript(false);
	}
	
	private void SetTitle()
	{
		GameObject objContents = (GameObject)transform.FindChild("Contents").gameObject;
		
		// m_iObjective counts sets from 1 while the objective lookups count from 0, so set 3
		// becomes index 2.
		int sc = GameManager.instance.m_iObjective - 1;
		
		ExText ffsetText = (ExText)(transform.FindChild("Text_Set").GetComponent<ExText>());
		ffsetText.SetText(Language.Get("common_set") + " " + GameManager.instance.m_iObjective);
		
		if(true == GameManager.instance.IsClearSetObjective(sc)) {
			GameManager.instance.SetView(objContents, false);
			
			((GameObject)(transform.FindChild("Text_Complete").gameObject)).renderer.enabled = true;
		}
		else {
			GameManager.instance.SetView(objContents, true);
			((GameObject)(transform.FindChild("Text_Complete").gameObject)).renderer.enabled = false;
			
			ArrayList arr = GameManager.instance.GetArrayObjective(sc, -1);
			int ar = sc;
			int ac = GameManager.instance.GetCurrentGroupNum(ar);
			
			int ii = ar + 1;
			int ij = ac + 1;
			
			// Prefab names are 1-based, so set index 1 with group 2 loads "Common/Medal/Medal2_3".
			// Each call creates a new instance, which Quit destroys.
			m_objMedal = (GameObject)GameObject.Instantiate(Resources.Load("Common/Medal/Medal" + ii + "_" + ij));
				
			m_objMedal.transform.parent = objContents.transform.FindChild("MedalPosition").transform;
			m_objMedal.transform.localScale = new Vector3(1, 1);
			
			m_objMedal.transform.localPosition = Vector3.zero;
			
			// The reward comes from the first objective only, so the array must hold at least one
			// entry. GP is shown when it is positive, and experience only when GP is zero or less.
			ObjectiveData m = (ObjectiveData)arr[0];
		
			ExText addsetText = (ExText)(objContents.transform.FindChild("Text_MedalBenefit").GetComponent<ExText>());
			
			string sresult = string.Empty;
			if(0 < m.iGp) {
				sresult = "GP +" + m.iGp;
			} else if(0 < m.iExp) {
				sresult = Language.Get("stat_exp") + " +" + m.iExp;
			}
			
			addsetText.SetText(sresult);
			
			// Each objective fills Text_ObjectiveN and ObjectiveCheckN with N = j + 1, so the
			// scene needs one numbered pair of children per entry.
			for( int j = 0; j < arr.Count; j++)
			{
				ObjectiveData o = (ObjectiveData)arr[j];
				
				ExText objText = (ExText)(objContents.transform.FindChild("Text_Objective" + (j + 1)).GetComponent<ExText>());
				objText.strAddress = o.AddressStr;
				
				Sprite objCheck = (Sprite)(objContents.transform.FindChild("ObjectiveCheck" + (j + 1)).GetComponent<Sprite>());
				 
				// Success picks the colours for both the check sprite and the text. _defaultColor
				// is set before SetLanguageText, so the refreshed text uses it.
				if(true == o.Success) {
					objCheck.color = GameSetting.instance.OK_COLOR;
					objCheck.SetLeftPixel();
					
					objText._defaultColor = GameSetting.instance.OK_OBJECTIVE;	
				}
				else {
					objCheck.color = GameSetting.instance.NO_COLOR;
					objCheck.SetLeftPixel();
					
					objText._defaultColor = GameSetting.instance.NO_OBJECTIVE;
				}
				
				objText.SetLanguageText();
			}
		}
				
		SetMedal();
	}
	
	private void SetMedal()
	{
		for( int i = 0; i < 5; i++ ) {
			for( int j = 0; j < 4; j++ ) {
				
				int ix = i + 1;
				int iy = j + 1;
				
				bool medal = GameManager.instance.HasMedal(i, j);
					
				string sname = "Medal" + ix + "_" + iy;
				Transform medals = m_objMedalGroup.transform.FindChild(sname);
				if(medals) {
					((GameObject)medals.gameObject).renderer.enabled = medal;
				}				
			}
		}
	}
	 
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
		
	}
	
	private void SetScript(bool bOn)
	{
		SelectObjectiveScript script = (SelectObjectiveScript)GetComponent("SelectObjectiveScript");
		script.enabled = bOn;
		
		// When shown, the panel sits at (480, -320, -30) with an ad offset of -70. When hidden, it
		// sits at (0, 500, 10) and the ad is removed.
		if(bOn) {
			transform.localPosition = new Vector3(480, -320, -30);
			GameSetting.instance.Ad(-70, true);
		}
		else {
			transform.localPosition = new Vector3(0, 500, 10);
			GameSetting.instance.DestoryAd();
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objBar.SendMessage("SetScript", true);
		Destroy(m_objMedal);
	}
	
	
	private void SetPopUp()
	{
		SetScript(true);
	}
	
	void Update()
	{ 
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}
		
		if( 0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch0 = iPhoneToMouse.GetTouch(0);
			if(TouchPhase.Ended == touch0.phase) {
				RaycastHit hitInfo;
				Ray ray = Camera.main.ScreenPointToRay(touch0.position);
				if (Physics.Raycast(ray, out hitInfo)) {		
					if("UI_popup_Objective_quit" == hitInfo.collider.gameObject.name) {
						
						Quit();
						return;
					}
					
					if("UI_popup_gamecenter" == hitInfo.collider.gameObject.name) {
						
						audio.clip = m_sndSelect;
						audio.Play();
						return;
					}
				}
			}
		}
	}
}
