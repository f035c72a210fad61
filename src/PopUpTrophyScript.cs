/*
 * Shows a trophy popup with the trophy image and the current hell gate score, and lets the player
 * post the result to Facebook or Twitter or close it. The opener calls SetTrophy to pick the image
 * and SetScript to find the buttons, register them with GameManager and play the social sound.
 * Update acts only when touch 0 ends, and Escape or the Ok button goes through Quit, which
 * notifies the control object and destroys the popup. The Facebook and Twitter button fields and
 * the social sound come from the CommonSocialFeedScript base.
 */
using UnityEngine;
using System.Security.Cryptography;

public class PopUpTrophyScript : CommonSocialFeedScript {
	
	GameObject m_objControl;
	public AudioClip m_sndSelect;
	
	GameObject m_objBtnOk;
	
	int m_iTrophy;
	//===============================================================================================================
	void Start(){
		m_objBtnOk = transform.FindChild("Ok").gameObject;
		
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookTrophy").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterTrophy").gameObject;
	}
	
	void SetTrophy(int iTrophy){
		m_iTrophy = iTrophy;
		// SetTitle runs right away, so calling SetTrophy again swaps the image.
		SetTitle();
	}
	//===============================================================================================================
	void SetControl(GameObject objControl){
		m_objControl = objControl;
	}
	
	void SetScript(bool bOn){
		PopUpTrophyScript tScript = GetComponent("PopUpTrophyScript") as PopUpTrophyScript;
		tScript.enabled = bOn;
		
		// The buttons are looked up here as well as in Start, so they are set even when the opener
		// calls this before Start runs.
		m_objBtnOk = transform.FindChild("Ok").gameObject;
		
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("FacebookTrophy").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("TwitterTrophy").gameObject;
		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter,false);
		
		if(bOn){
			audio.clip = m_sndSns;
			audio.Play();
		}
	}
	
	void SetTitle(){
		// The texture index is one more than the trophy number, so trophy 0 loads Trophy_1 and
		// trophy 2 loads Trophy_3.
		transform.FindChild("Trophy").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Trophy/Trophy_"+(m_iTrophy+1));
		transform.FindChild("Text_HellGateOver").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore);
	}
	
	void Quit(){
		audio.clip = m_sndSelect;
		audio.Play();
		// The control object is optional; without one the popup just closes.
		if(m_objControl)m_objControl.SendMessage("SetPopUp");
		Destroy(gameObject);
	}
	
	void LateUpdate(){
		Vector3 vP;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape closes the popup before any touch is read in the same frame.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Quit(); return;
		}
		
		if(0 < iPhoneToMouse.touchCount){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if(TouchPhase.Began == touch.phase){
			}else{
				if(TouchPhase.Ended == touch.phase){
					Vector3 tap = touch.position;
					Ray ray = Camera.main.ScreenPointToRay(tap);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						
						if("Ok" == hit.collider.gameObject.name){
							Quit();
						}
					
						if("FacebookTrophy" == hit.collider.gameObject.name){
							audio.clip = m_sndSelect;
							audio.Play();
							string strTitle = "Achieved Trophy";
							// The description is built from five localized pieces around the kill
							// count and the comma formatted score, and the caption is the score
							// name for the same score.
							string strDescription = Language.Get("popup_trophy_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + Language.Get("popup_trophy_feed2") + GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore) + Language.Get("popup_trophy_feed3") + Language.Get("popup_trophy_feed4") +  GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore) + Language.Get("popup_trophy_feed5");
							string strCaption = GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore);
							GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_TROPHY,strTitle,strDescription,string.Empty,strCaption);
							// 에디터상에서는 이메세지 이벤트가 발생하지 않아 에디터상에서 실행때만..테스트 코드
							if(GameManager.instance.Test())CompleteFaceBookFeed(string.Empty);
						}
						
						if("TwitterTrophy" == hit.collider.gameObject.name){
							audio.clip = m_sndSelect;
							audio.Play();
							string strDescription = Language.Get("popup_trophy_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + Language.Get("popup_trophy_feed2") + GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore) + Language.Get("popup_trophy_feed3") + Language.Get("popup_trophy_feed4") +  GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore) + Language.Get("popup_trophy_feed5");
							string strCaption = GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore);
							// Twitter gets the same description as Facebook, but is sent as
							// FEED_MEDAL with no title.
							GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_MEDAL,string.Empty,strDescription,string.Empty,strCaption);
							// 에디터상에서는 이메세지 이벤트가 발생하지 않아 에디터상에서 실행때만..테스트 코드
							if(GameManager.instance.Test())CompleteTwitterFeed(true);
						}
					}
				}	
			}
		}
	}
}
