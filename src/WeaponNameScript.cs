/*
 * When this renderer leaves every camera's view, it sends TouchDown to an active scroll object.
 */
using UnityEngine;

public class WeaponNameScript : MonoBehaviour {

	public	GameObject	m_objScroll;

	void OnBecameInvisible() {
		if (m_objScroll != null)
		if (m_objScroll.activeSelf) {
			m_objScroll.SendMessage("TouchDown");	
		}
	}
}
