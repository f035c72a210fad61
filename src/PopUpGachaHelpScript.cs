/*
 * Gacha help popup that closes on Escape or on a tap on "Ok". Quit notifies the control object,
 * queues destruction and plays the select sound. Unity delays destruction to the end of the frame,
 * so the calls after Destroy still run.
 */
using UnityEngine;

public class PopUpGachaHelpScript : MonoBehaviour 
{
    private GameObject m_objControl = null; // 제어 오브젝트
    public AudioClip m_sndSelect = null;

    private void Quit()
    {
        m_objControl.SendMessage("SetPopUp");
        Destroy(gameObject);
        audio.clip = m_sndSelect;
        audio.Play();
    }

    void Update()
    {
        // 종료.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Quit();
            return;
        }
        if(0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
            
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                // This ray uses the touch's own position, through Camera.main.
                Vector3 vPosition = (Vector3)touch.position;
                Ray ray = Camera.main.ScreenPointToRay(vPosition);

                if (Physics.Raycast(ray, out hit))
                {
                    if ("Ok" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }
                }
            }
        }
    }

    private void SetControl(GameObject objControl)
    {
        // Set by the opener; Quit sends SetPopUp to this object.
        m_objControl = objControl;
    }
}
