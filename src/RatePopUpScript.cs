/*
 * Runs a rate-the-app prompt that plays its sound on Start. The Rate button sets
 * GameManager.RateReview and asks for a review, while Cancel or Escape closes the prompt. When the
 * app resumes with that flag set, the prompt tells its controller to close the popup and report
 * the rate click, then destroys itself.
 */
using UnityEngine;

public class RatePopUpScript : MonoBehaviour {

    GameObject m_objControl;

    public AudioClip m_sndRate;
    public AudioClip m_sndSelect;

	// Use this for initialization
	void Start () {
        audio.clip = m_sndRate;
        audio.Play();
	}
    //=======================================================================
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
    //=======================================================================
    void SetScript(bool bOn)
    {
        RatePopUpScript script = GetComponent("RatePopUpScript") as RatePopUpScript;
        script.enabled = bOn;
    }
    //=======================================================================
    void Quit()
    {
        // Destroy is deferred until after the current frame's update, so the lines below still run
        // on this object.
        Destroy(gameObject);
        m_objControl.SendMessage("SetPopUp");
        audio.clip = m_sndSelect;
        audio.Play();
    }
    //=======================================================================
    void OnApplicationPause(bool pause)
    {
        // Reacts only on resume (pause is false) and only after the Rate button has set
        // RateReview. Both messages need m_objControl to have been set through SetControl.
        if ((!pause) && (GameManager.instance.RateReview))
        {
            SetScript(false);
            m_objControl.SendMessage("SetPopUp");
            m_objControl.SendMessage("RateButtonClicked");

            Destroy(gameObject);
        }
    }
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(0);
            if (TouchPhase.Ended == pos.phase)
            {
                RaycastHit rayHit;

                Vector3 vec = (Vector3)pos.position;
                Ray pRay = Camera.main.ScreenPointToRay(vec);

                if (Physics.Raycast(pRay, out rayHit) == true)
                {
                    if (rayHit.collider.gameObject.name == "Rate")
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // Set before AskForReview so that OnApplicationPause can recognise the
                        // resume that follows.
                        GameManager.instance.RateReview = true;

                        GameSetting.instance.AskForReview();
                    }
                    if (rayHit.collider.gameObject.name == "Cancel")
                    {
                        Quit();
                    }
                }
            }
        }
	}
}
