/*
 * Event notice popup that closes on Escape or on a tap on the object named "Ok"; only the tap
 * plays the select sound. Quit destroys the popup and sends SetPopUp to the object given through
 * SetControl, so SetControl must be called before the popup closes.
 */
using UnityEngine;

public class PopUpEventHottimeScript : MonoBehaviour 
{
    private GameObject m_objControl = null;
    public AudioClip m_sndSelect = null;

	void Start()
    {
	
	}

    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }


	void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true) {
            Quit();
            return;
        }
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
            
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                // The ray runs from Input.mousePosition through Camera.main.
                Vector3 vPosition = Input.mousePosition;
                Ray ray = Camera.main.ScreenPointToRay(vPosition);
                
                if (Physics.Raycast(ray, out hit))
                {
                    string Obj = hit.collider.gameObject.name;
                    if ("Ok" == Obj)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();
                        Quit();
                    }
                }
            }
        }
	}

    private void Quit()
    {
        // Unity delays destruction to the end of the frame, so the message after it still reaches
        // the control object.
        Destroy(gameObject);
        m_objControl.SendMessage("SetPopUp");
    }
}
