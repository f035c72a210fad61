using UnityEngine;

public class GunAnimationScript : MonoBehaviour
{
	private CommonGunsScript		m_sGunScript;

	// Use this for initialization
	void Start ()
	{
		m_sGunScript = (CommonGunsScript)this.transform.parent.GetComponent<CommonGunsScript>();
	}

	private void DefaultAnimation()
	{
		m_sGunScript.DefaultAnimation();
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
