/*
 * Shows a popup with the GP amount read once from GameManager at Start, and destroys it when a
 * touch ends on the object named Cancel. The caller must hand in a camera through SetCamera,
 * because touch rays are cast through that camera.
 */
using UnityEngine;

public class BuyPopUpScript : MonoBehaviour {
	
	Camera m_cCamera;
	GameObject m_objControl;
	
	TextMesh m_tGp;
	
	// Use this for initialization
	void Start () {
		SetObject();
		m_tGp.text = GameManager.instance.ViewGp.ToString();
	}
	
	void SetObject(){
		// The text is looked up under Gp/Text_NumGp, so renaming either child breaks Start.
		m_tGp = transform.FindChild("Gp").transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
	}
	
	void SetCamera(Camera cam){
		m_cCamera = cam;
	}
	
	void SetControl(GameObject gControl){
		m_objControl = gControl;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(0 < iPhoneToMouse.touchCount){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			// Began is ignored, so a tap only counts when the touch ends.
			if(TouchPhase.Began == touch.phase){
			}else{
				if(TouchPhase.Ended == touch.phase){
					Vector3 tap = Input.mousePosition;
					Ray ray = m_cCamera.ScreenPointToRay(tap);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						if("Cancel" == hit.collider.gameObject.name){
							Destroy(gameObject);
						}
					}
				}
			}
		}
	}
}
