/*
 * Shows objective and achievement notices one after another by sliding a banner down, holding it,
 * then sliding it back. Notification methods queue a message and enable the script; Update takes
 * the next message whenever none is showing, and disables the script once the queue is empty.
 * NotiUpdate steps through MoveDown, MoveWait and MoveUp, and MoveUp clears m_bMessage so the next
 * message can start.
 */
using UnityEngine;
using System.Collections;

public class UiObjectiveScript : MonoBehaviour {
	
	public float m_fMoveSpeed;
	public float m_fUp;
	
	Vector3 m_vFirst;
	
	ExText m_tMessage;
	
	float m_fTime;
	
	GameObject m_objObjective;
	GameObject m_objAchievement;
	
	public AudioClip m_sndClear;
	
	delegate void UpdateNotification ();
	UpdateNotification NotiUpdate;
	
	bool m_bMessage; 
	
	enum OBJECTIVE_MESSAGE{
		MESSAGE_OBJECTIVE,
		MESSAGE_ACHIEVEMENT,
	}
	
	struct SMESSAGE{
		public string strMessage;
		public OBJECTIVE_MESSAGE eType;
		
		public SMESSAGE(string sMessage, OBJECTIVE_MESSAGE oType){
			strMessage = sMessage;
			eType = oType;
		}
	}
	
	ArrayList m_arrMessage = new ArrayList();
	
	//===============================================================================================================
	void Awake(){
		m_vFirst = transform.localPosition;
		m_tMessage = transform.FindChild("txtObjective").GetComponent<ExText>();
		m_objObjective = transform.FindChild("IconObjective").gameObject;
		m_objAchievement = transform.FindChild("IconGameCenter").gameObject;
		// The script starts disabled so Update runs only after a notice is queued.
		SetScript(false);
		m_bMessage = false;
	}
	//=============================================================================================================== 메세지 함수
	public void NotificationObjective(string strMessage){
		// Only objective notices set this flag; achievement notices do not.
		GameSetting.instance.OBJECTIVE_CLEAR = true;
		SetScript(true);
		m_arrMessage.Add(new SMESSAGE(strMessage, OBJECTIVE_MESSAGE.MESSAGE_OBJECTIVE));
	}
	
	void SetMessage(string strMessage, OBJECTIVE_MESSAGE oType){
		m_tMessage.SetText(strMessage);
		m_fTime = 0.0f;
		
		// NotiUpdate is only called while m_bMessage is true, and it is set here first, so it is
		// never called empty.
		NotiUpdate = MoveDown;
		
		m_bMessage = true;
		
		if(oType == OBJECTIVE_MESSAGE.MESSAGE_ACHIEVEMENT){
			m_objObjective.renderer.enabled = false;
			m_objAchievement.renderer.enabled = true;
		}else{
			m_objObjective.renderer.enabled = true;
			m_objAchievement.renderer.enabled = false;
		}
		
		audio.clip = m_sndClear;
		audio.Play();
	}
	
	public void NotificationAchievement(string strMessage){
		SetScript(true);
		m_arrMessage.Add(new SMESSAGE(strMessage, OBJECTIVE_MESSAGE.MESSAGE_ACHIEVEMENT));
	}
	//=============================================================================================================== 
	void SetScript(bool bOn){
		UiObjectiveScript tScript = GetComponent("UiObjectiveScript") as UiObjectiveScript;
		tScript.enabled = bOn;
	}
	
	void MoveUp(){
		if(m_vFirst.y >= transform.localPosition.y){
			
			Vector3 vecPos = transform.localPosition;
			vecPos.y += Time.deltaTime * m_fMoveSpeed;
			
			// Reaching the start height ends the message, which lets Update take the next one from
			// the queue.
			if(m_vFirst.y <= vecPos.y){
				vecPos.y = m_vFirst.y;
				m_bMessage = false;
			}
			
			transform.localPosition = vecPos;
		}
	}
	
	void MoveWait(){
		m_fTime+=Time.deltaTime;
		// The banner stays down for 1.5 seconds before sliding back up.
		if(1.5f < m_fTime)NotiUpdate = MoveUp;
	}
	
	void MoveDown(){
		if(m_vFirst.y-m_fUp < transform.localPosition.y){
			
			Vector3 vecPos = transform.localPosition;
			vecPos.y -= Time.deltaTime * m_fMoveSpeed;
			
			// Once the banner is m_fUp below its start it snaps to that height and the wait timer
			// restarts.
			if(m_vFirst.y-m_fUp >= vecPos.y){
				vecPos.y = m_vFirst.y-m_fUp;
				NotiUpdate = MoveWait;
				m_fTime = 0.0f;
			}
			
			transform.localPosition = vecPos;
		}
	}
	
	void Update(){
		if(m_bMessage){
			NotiUpdate();
		}else{
			if(0 < m_arrMessage.Count){
				// Messages are shown in the order they were queued, and each is removed once it
				// starts showing.
				SMESSAGE sMessage = (SMESSAGE)m_arrMessage[0];
				SetMessage(sMessage.strMessage, sMessage.eType);
				m_arrMessage.RemoveAt(0);
			}else{
				SetScript(false);
			}
		}
	}
}
