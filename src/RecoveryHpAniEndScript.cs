/*
 * Keeps this object's renderer hidden at start and whenever RecoveryHpAniEnd is called.
 */
using UnityEngine;

public class RecoveryHpAniEndScript : MonoBehaviour{

	void Start () {
		transform.renderer.enabled = false;
	}
	
	public void RecoveryHpAniEnd(){
		transform.renderer.enabled = false;
	}
}
