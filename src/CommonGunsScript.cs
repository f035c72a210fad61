/*
 * Base for weapons: every member is an empty virtual method, so a subclass overrides only what it
 * needs and callers can drive any weapon through this type.
 */
using UnityEngine;

public class CommonGunsScript : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{
	}

	// Update is called once per frame
	public virtual void Update ()
	{
	}
	public virtual void StartFire(FireRateMode eFireMode)
	{
	}
	public virtual void EndFire()
	{
	}
	public virtual void Reload()
	{
	}
	public virtual void DefaultAnimation()
	{
	}
	public virtual void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
	{
	}
	public virtual void SetEffectDamage(bool bEffect)
	{
	}
	public virtual void SetBerserk(BERSERK_MODE eBerserk, float fDamage, float fRate)
	{
	}
}
