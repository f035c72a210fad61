/*
 * Shows the update news popup, with an optional notice texture and localized notice lines, and
 * closes it on Escape or the Ok button, notifying the control object. The text lines are rewritten
 * every frame from the list read in Start.
 */
using UnityEngine;
using System.Collections;

public class PopUpUpdateNewsScript : MonoBehaviour {
	
	GameObject m_objControl;
	public AudioClip m_sndSelect;
	
	ArrayList m_arrNoticeText;

	#region Init
	void Start () {
		if(null != GameManager.instance.PopUpNoticeTexture){
			GameObject objWindow = transform.FindChild("Window").gameObject;
			GameObject objMiddleCenter = objWindow.transform.FindChild("MiddleCenter").gameObject;
			GameObject objAddpush = objMiddleCenter.transform.FindChild("Addpush").gameObject;
			objAddpush.renderer.material.mainTexture = GameManager.instance.PopUpNoticeTexture;
			// The texture only replaces the image and moves it when GameManager has one; otherwise
			// the prefab's own image and position stay.
			objAddpush.transform.localPosition = new Vector3(0,48,-2);
		}
		
		// The notice list is only read when this flag is on, and SwitchLanguage checks the same
		// flag before using it.
		if(GameSetting.instance.m_bUpdateNewViewState){
			m_arrNoticeText = GameManager.instance.GetNoticeText(Language.CurrentLanguage().ToString());
		}
	}
	
	void SetControl(GameObject objControl){
		m_objControl = objControl;
	}
	#endregion
	
	void Update () {
		
		SwitchLanguage();
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Quit(); return;
		}
		
		if(0 < iPhoneToMouse.touchCount){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if(TouchPhase.Began == touch.phase){
			}else{
				if(TouchPhase.Ended == touch.phase){
					Vector3 tap = Input.mousePosition;
					Ray ray = Camera.main.ScreenPointToRay(tap);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						string strName = hit.collider.gameObject.name;
						if("Ok" == strName){
							audio.clip=m_sndSelect;
							audio.Play();
							Quit();
						}
					}
				}	
			}
		}
	}
	
	
	void Quit(){
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so the message to the control object still
		// gets sent.
		m_objControl.SendMessage("SetPopUp");
	}
	
	void SwitchLanguage(){
		if(GameSetting.instance.m_bUpdateNewViewState){
			int iCount = m_arrNoticeText.Count;
			// Entries from index 1 go to Text_Text1, Text_Text2 and so on; a list of 4 fills
			// Text_Text1 to Text_Text3 and index 0 is not shown.
			for(int i = 1; i < iCount; i++){
				string strText = "Text_Text"+i;
				transform.FindChild(strText).GetComponent<ExText>().SetText(m_arrNoticeText[i].ToString());
			}
		}
	}
}
