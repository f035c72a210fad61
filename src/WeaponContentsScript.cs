/*
 * When this renderer leaves every camera's view, it tells an active scroll object to run
 * CompleteScroll.
 */
using UnityEngine;

public class WeaponContentsScript : MonoBehaviour {

	public GameObject m_objScroll;

	void OnBecameInvisible() {
		if (m_objScroll != null)
		if (m_objScroll.activeInHierarchy) {
			m_objScroll.SendMessage("CompleteScroll");	
		}
	}
}
