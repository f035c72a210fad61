/*
 * Hands the first supply entry to the supply popup, then makes this object its control and enables
 * that popup's script, in that order.
 */
using UnityEngine;
using System.Collections;

public class PopUpTutorialScript : MonoBehaviour {
	
	public GameObject m_objPopUpSupply;
	
	void Start () {
		ArrayList arrSupply = GameManager.instance.GetArrSupply();
		SupplyData sData = (SupplyData)arrSupply[0];
		m_objPopUpSupply.SendMessage("SetSupply",sData);
		m_objPopUpSupply.SendMessage("SetControl",this.gameObject);
		m_objPopUpSupply.SendMessage("SetScript",true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
