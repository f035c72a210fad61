/*
 * Shows an advertisement popup for another game with its own camera. A tap on the close button
 * plays the select sound and closes the popup, while a tap on the advert opens a web page. Escape
 * also closes it, and every close sends SetPopUp to the control object.
 */
using UnityEngine;

public class PopUpZooZooBubbleADScript : MonoBehaviour {
	
	GameObject m_objControl;
	public AudioClip m_sndSelect;
	
	//===============================================================================================================
	
	Camera m_cCamera;
	void Start(){
		// The object is renamed at Start, so other code looking it up by name finds UI_AppAD.
		name = "UI_AppAD";
		m_cCamera = transform.FindChild("Camera").camera;
	}	
	
	public void SetControl(GameObject objControl){
		m_objControl = objControl;
	}
	
	//===============================================================================================================
	
	void Quit(){
		Destroy(gameObject);
		m_objControl.SendMessage("SetPopUp");
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Quit(); return;
		}
		
		if(0 < iPhoneToMouse.touchCount){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if(TouchPhase.Began == touch.phase){
			}else{
				if(TouchPhase.Ended == touch.phase){
					Vector3 tap = Input.mousePosition;
					// Rays go through the popup's child camera rather than the main camera.
					Ray ray = m_cCamera.ScreenPointToRay(tap);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						
						string strName = hit.collider.gameObject.name;
						
						if("UI_ADClose" == strName){
							audio.clip=m_sndSelect;
							audio.Play();
							Quit();
						}else if("TextureAppAD" == strName){
							Application.OpenURL("http://www.games.example/game_ZooZooBubble.htm");
						}
					}
				}	
			}
		}
	}
}
