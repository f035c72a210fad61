/*
 * Tells the ZombieManager object to show or hide zombies through ZombieView, passing false from
 * View and true from NotView, except on stage 31.
 */
using UnityEngine;

public class BackGroundScript : MonoBehaviour {
	
	GameObject m_objControl;
	
	void Start () {
		m_objControl=GameObject.Find("ZombieManager").gameObject;
	}
	
	void View(){
		if(GameManager.instance.Stage != 31){
			m_objControl.SendMessage("ZombieView",false);
		}
	}
	
	void NotView(){
		if(GameManager.instance.Stage != 31){
			m_objControl.SendMessage("ZombieView",true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
