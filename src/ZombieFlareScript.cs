/*
 * Makes a flare enemy explode on arrival: SetMoveEnd spawns the bomb effect, calls the user's
 * Flare, and removes the zombie at once through DeadZombie.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieFlareScript : ZombieScript
{
	public GameObject m_effBomb;

	public override void SetMoveEnd()
	{
		this.m_bMoveEnd = true;
		this.EffectBomb();
		base.StartCoroutine(this.DeadZombie(false, false));
	}

	private void EffectBomb()
	{
		Vector3 position = transform.position;
		// The effect appears at the fixed point (0, 0, 3.5), not at the zombie's position.
		position = new Vector3(0f, 0f, 3.5f);
		UnityEngine.Object.Instantiate(this.m_effBomb, position, transform.rotation);
		this.m_sUser.Flare();
	}

	public override IEnumerator DeadZombie(bool bHeadShot, bool bComboShot = false)
	{
		// Detached before destruction and reported with the combo flag always false.
		transform.parent = null;
		this.m_objZombieManager.ZombieDead(bHeadShot, false);
		UnityEngine.Object.Destroy(gameObject);
		yield return null;
	}
}
