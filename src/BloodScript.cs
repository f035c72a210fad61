/*
 * Damage overlay: EffDamage shows the renderer and restarts a timer, and Update fades it out over
 * m_fWaitTime, then hides it and clears the parent's damage effect.
 */
using UnityEngine;

public class BloodScript : MonoBehaviour
{
	public float						m_fWaitTime;

	private float						m_fTime;
	private bool						m_bDamage;

	private FpsManagerScript			m_sFpsScript;

	// Use this for initialization
	void Start ()
	{
		m_bDamage = false;

		renderer.enabled = false;
		m_sFpsScript = (FpsManagerScript)this.transform.parent.GetComponent<FpsManagerScript>();
	}
	public void EffDamage()
	{
		m_bDamage = true;
		m_fTime = 0f;
		renderer.enabled = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (true == m_bDamage)
		{
			m_fTime += Time.deltaTime;

			if (m_fWaitTime > m_fTime)
			{
				Color rColor = renderer.material.color;
				// Alpha falls linearly; with m_fWaitTime 2, alpha is 0.75 after 0.5 seconds.
				rColor.a = 1 - (m_fTime / m_fWaitTime);
				renderer.material.color = rColor;
			}
			else
			{
				m_bDamage = false;
				renderer.enabled = false;
				m_sFpsScript.SetEffectDamage(false);
			}
		}
	}
}
