/*
 * Shows an app advertisement popup, may play an ad sound, and opens the advertised link when the
 * ad is tapped. Start renames the object, takes its child camera for hit tests, and starts a
 * coroutine that posts a category field to a server. A reply of exactly "true" plays m_sndAD.
 * Tapping the ad texture starts a second request whose JSON result supplies a URL and item
 * details; these are stored on GameManager before the URL is opened. Closing goes through Quit,
 * which messages the object set by SetControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;


public class PopUpAppADScript : MonoBehaviour 
{
    private GameObject m_objControl = null;
    public AudioClip m_sndSelect = null;
    public AudioClip m_sndAD = null;
    private Camera m_cCamera = null;

    void Start()
    {
        gameObject.name = "UI_AppAD";
        // Taps are ray cast through this child camera rather than Camera.main.
        m_cCamera = transform.FindChild("Camera").camera;

        GetSoundState();        
    }

    void GetSoundState()
    {
        StartCoroutine(ProcessSound());
    }


    IEnumerator ProcessSound()
    {
        string strMarket = string.Empty;
        string strAdress = "http://203.0.113.10/HellGateAppAD/";
        strMarket = "Google";

        WWWForm _form = new WWWForm();
        // The category value is a fixed prefix joined to the market name.
        _form.AddField("Category", "gunzombie." + strMarket);

        string strAddress = strAdress + "AppADSoundState.php";

        WWW www = new WWW(strAddress, _form);
        yield return www;
        // On a network error no sound plays and nothing else changes.
        if(www.error == null)
        {
            // Only the exact text "true" plays the sound; any other reply leaves the popup silent.
            if(www.text == "true")
            {
                audio.clip = m_sndAD;
                audio.Play();
            }
        }
    }
	

    public void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void Update()
    {
        if (Input.GetKeyDown (KeyCode.Escape) == true) {
            Quit();
            return;
        }
        if(0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
            
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                // The ray starts from Input.mousePosition, not from the touch's own position.
                Vector3 vPosition = Input.mousePosition;
                Ray ray = m_cCamera.ScreenPointToRay(vPosition);
                
                if (Physics.Raycast(ray, out hit))
                {
                    string strObjHit = hit.collider.gameObject.name;
                    // The two names are checked independently, not as an if/else chain.
                    if ("UI_ADClose" == strObjHit)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();
                        Quit();
                    }
                    if ("TextureAppAD" == strObjHit)
                    {
                        GetAppURL();
                    }
                }
            }
        }
    }

    void GetAppURL()
    {
        StartCoroutine(ProcessURL());
    }

    IEnumerator ProcessURL()
    {
        string strMarket = string.Empty;
        string strAdress = "http://203.0.113.10:8080/";

        strMarket = "Google";

        
        WWWForm _form = new WWWForm();
        _form.AddField("Category", "gunzombie." + strMarket);

        string strAddress = strAdress + "AppURL.aspx";
        
        WWW www = new WWW(strAddress, _form);
        yield return www;
        if (www.error == null)
        {
            Dictionary<string, object> _dic;
            // The expected reply is an object whose "Result" object holds url, item, itemName and
            // Id. Without "Result", no URL opens but the popup still closes.
            _dic = Json.Deserialize(www.text) as Dictionary<string, object>;

            if(_dic.ContainsKey("Result"))
            {                
                Dictionary<string, object> _data;
                _data = _dic["Result"] as Dictionary<string, object>;

                string strAddressURL = _data["url"].ToString();
				
                // An empty url closes the popup without touching GameManager.
                if (strAddressURL == string.Empty)
                {
                    Quit();
                    yield break;
                }

                GameManager.instance.strPopupItem = _data["item"].ToString();
                GameManager.instance.strPopupItemName = _data["itemName"].ToString();
                // The package is the text after the first '=' in the URL, up to any next '='; for
                // example "...?id=com.x.y" gives "com.x.y".
                GameManager.instance.strPopupPackage = strAddressURL.Split('=')[1];
                GameManager.instance.strPromotionId = _data["Id"].ToString();
			
                Application.OpenURL(strAddressURL);
            }
            // Reached whether or not "Result" was present; only a request error leaves the popup
            // open.
            Quit();
        }
    }

    private void Quit()
    {
        // Unity delays destruction until the end of the frame, so the SendMessage after it still
        // runs.
        Destroy(gameObject);
        m_objControl.SendMessage("SetPopUp");
    }
}
