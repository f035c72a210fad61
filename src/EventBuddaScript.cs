/*
 * Closes a simple popup when Escape is pressed or a touch ends on the collider named Ok, then
 * sends SetPopUp to the owner given through SetControl.
 */
using UnityEngine;

public class EventBuddaScript : MonoBehaviour {

    private GameObject m_objControl;
	
	private void Start() {


	}

	private void SetControl(GameObject objControl) {
		
		m_objControl = objControl;
	}


	private void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}

		if(iPhoneToMouse.touchCount > 0) {
			iPhoneToMouse.pos click = iPhoneToMouse.GetTouch(0);
			if(click.phase == TouchPhase.Ended) {
				RaycastHit hit;
				Vector3 screenPos = Input.mousePosition;
				Ray ray = Camera.main.ScreenPointToRay(screenPos);
				if (Physics.Raycast(ray, out hit)) { 
					string strHit = hit.collider.gameObject.name;

					if("Ok" == strHit) {
						Quit();
					}
				}
			}//if
		}//if
	}

	private void Quit() {

		// Destroy is deferred to the end of the frame, so the message below still goes out.
		Destroy(gameObject);
		m_objControl.SendMessage("SetPopUp");

	}
}
