/*
 * Melee weapon that plays a ready animation and, on fire, plays a swing and head-shots every
 * zombie under the ZombieManager object that is within reach and not hidden. Start must run before
 * fire or damage, since it caches the parent FpsManagerScript and the ZombieManager object. The
 * first damage fails the mission, notifying both managers and starting an added FailedScript.
 */
using UnityEngine;

public class ArmyKnifeScript : CommonGunsScript
{
	private const string				STR_ANI_READY = "FPS_Army Knife_ready";
	private const string				STR_ANI_SWORD1 = "FPS_Army Knife_shot1";

	/// <summary>
	/// Reach along world z: a zombie at z = 5.5 is hit, one at z = 6 is not.
	/// </summary>
	private const float					KNIFE_ARRANGE = 6f;

	public GameObject					m_objAnimation;
	public Animation					m_aniSwordEffect;

	private FpsManagerScript			m_sFpsManager;
	private GameObject					m_objZombieManager;

	private bool						m_bDead;

	// Use this for initialization
	public override void Start ()
	{
		m_objAnimation.animation.Play(STR_ANI_READY);
		m_sFpsManager = (FpsManagerScript)this.transform.parent.GetComponent<FpsManagerScript>();
		m_objZombieManager = GameObject.Find("ZombieManager").gameObject;

		IninData();
	}
	private void IninData()
	{
		m_bDead = false;
	}

	// Update is called once per frame
	public override void Update ()
	{
	}
	public override  void DefaultAnimation()
	{
		m_objAnimation.animation.Stop();
		m_objAnimation.animation.Play(STR_ANI_READY);
	}
	public override void StartFire(FireRateMode eFireMode)
	{
		m_objAnimation.animation.Stop();
		m_objAnimation.animation.Play(STR_ANI_SWORD1);

		CutZombie();
	}

	private void CutZombie()
	{
		for (int i=0; i<m_objZombieManager.transform.childCount; ++i)
		{
			GameObject obj = (GameObject)m_objZombieManager.transform.GetChild(i).gameObject;
			ZombieScript script = obj.GetComponent("ZombieScript") as ZombieScript;

			if (KNIFE_ARRANGE > script.transform.position.z && false == script.OnHide())
				script.HeadShot(500.0f);
		}
	}
	public override void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
	{
		// Damage ignores its arguments, so any hit ends the mission, and m_bDead makes later hits
		// do nothing.
		if (true == m_bDead)
			return;

		m_sFpsManager.SendMessage("MissionFail");
		m_objZombieManager.SendMessage("MissionFailed");

		gameObject.AddComponent("FailedScript");
		FailedScript script = gameObject.GetComponent("FailedScript") as FailedScript;
		script.enabled = true;
		script.OnStart();

		m_bDead = true;
	}
}
