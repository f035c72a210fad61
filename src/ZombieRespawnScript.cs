/*
 * Runs a zombie that, the first time its z drops below m_fRespawnZ, pauses itself and spawns
 * m_iCount copies of m_objRespawnZombie around its position, one per frame. Each copy gets the
 * same manager, movement, organic value and user, starts at half energy, and the manager is then
 * told how many were added.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieRespawnScript : ZombieScript
{
	public GameObject m_objRespawnZombie;

	public AudioClip m_sndRespawn;

	public int m_iCount;

	public float m_fRespawnZ;

	public string m_strTargetRespawn;

	public string m_strRespawn;

	private bool m_bRespawn;

	public override void Start()
	{
		// base.Start is not called; only these three fields are reset.
		this.m_bMoveEnd = false;
		this.m_fWaitTimeAttack = 0f;
		this.m_bRespawn = false;
	}

	protected IEnumerator Respawn()
	{
		// Pause is sent to this object's scripts for the whole spawn and lifted after the last
		// copy.
		base.SendMessage("SetPause", true);
		animation.Play(this.m_strRespawn);
		Vector3 vPos = transform.position;
		for (int i = 0; i < this.m_iCount; i++)
		{
			Vector3 vTemp = vPos;
			// Each copy lands within ±0.3 of the parent in x and z, with x kept inside ±0.75.
			vTemp.x += UnityEngine.Random.Range(-0.3f, 0.3f);
			vTemp.z += UnityEngine.Random.Range(-0.3f, 0.3f);
			if (0.75f < vTemp.x)
			{
				vTemp.x = 0.75f;
			}
			if (-0.75f > vTemp.x)
			{
				vTemp.x = -0.75f;
			}
			GameObject gTemp = (GameObject)UnityEngine.Object.Instantiate(this.m_objRespawnZombie, vTemp, this.m_objRespawnZombie.transform.rotation);
			gTemp.SendMessage("SetManager", this.m_objZombieManager);
			gTemp.SendMessage("SetiD", 1);
			gTemp.SendMessage("SetMove", this.m_zMove);
			gTemp.SendMessage("SetOrganic", this.m_iOrganic);
			gTemp.SendMessage("SetUser", this.m_objUser);
			gTemp.SendMessage("ViewTime", 0f);
			gTemp.SendMessage("ViewOrganic", this.m_iOrganic);
			gTemp.transform.parent = this.m_objZombieManager.transform;
			gTemp.animation.Play(this.m_strTargetRespawn);
			ZombieScript tScript = gTemp.GetComponent("ZombieScript") as ZombieScript;
			// Each copy keeps only half of its own starting energy.
			tScript.Energy /= 2f;
			// Yielding spreads the spawning over frames, one copy per frame.
			yield return null;
		}
		audio.clip = this.m_sndRespawn;
		audio.Play();
		this.m_objZombieManager.SendMessage("RespawnZombie", this.m_iCount);
		base.SendMessage("SetPause", false);
		yield break;
	}

	private void CompleteRespawn()
	{
		base.SendMessage("SetPause", false);
	}

	public override void Update()
	{
		if (!this.m_bOn)
		{
			return;
		}
		if (this.m_bHide)
		{
			if (this.m_objZombieManager.GetZombieTiem() > this.m_fViewTime)
			{
				this.Show();
			}
			return;
		}
		this.m_fTime += Time.deltaTime;
		this.Appearance();
		// m_bRespawn makes this fire only once for each zombie.
		if (!this.m_bRespawn && this.m_fRespawnZ > transform.position.z)
		{
			this.m_bRespawn = true;
			base.StartCoroutine(this.Respawn());
		}
		if (this.m_bMoveEnd)
		{
			this.Attack();
		}
	}
}
