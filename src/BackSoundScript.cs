using UnityEngine;

public class BackSoundScript : MonoBehaviour {
	
	public AudioClip m_sndBack;				// 배경 루프 운드 page.27
	public AudioClip m_sndHellWaveBack;		// 지옥 모드 루프 운드 page.27
	public AudioClip m_sndHellGateBack;		// 지옥문 루프 운드 page.27
	
	public AudioSource m_sAlert;			// _Sound_FieldAlert
	
	// Use this for initialization
	void Start () {
		// Stages 10, 20 and 30 leave the loop setting as the AudioSource has it, while 31 and 32
		// force looping; other stages play no music.
		if(GameManager.instance.Stage == 10 || GameManager.instance.Stage == 20 || GameManager.instance.Stage == 30)
		{
			audio.clip=m_sndBack;
			audio.Play();
		}else if(GameManager.instance.Stage == 31){		// 지옥 곰모드
			audio.loop = true;
			audio.clip=m_sndHellWaveBack;
			audio.Play();
		}else if(GameManager.instance.Stage == 32){		// 지옥문
			audio.loop = true;
			audio.clip=m_sndHellGateBack;
			audio.Play();
		}
	}
	
	//===============================================================================================================
	void SetAlertSound(){
		// The alert uses its own source so that it does not stop the music.
		m_sAlert.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
