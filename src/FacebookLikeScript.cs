using UnityEngine;

public class FacebookLikeScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The object is hidden at start unless the setting allows the INDICATE_FACEBOOKLIKE
		// indicator.
		if(!GameSetting.instance.CanIndicate("INDICATE_FACEBOOKLIKE"))		//체험판
		{
			GameManager.instance.SetView(gameObject, false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
