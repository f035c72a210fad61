/*
 * Pistol variant of the base gun that also animates a bolt. Each shot snaps the gun to its recoil
 * pose, shows the muzzle flash and slides the bolt back by m_vecMoveBolt. CloseAniFire then fades
 * the flash and eases both gun and bolt back to rest. CompleteFire puts the bolt straight back at
 * its rest position.
 */
using UnityEngine;
using System;

public class SimGunPistolScript : SimGunScript {
	public GameObject m_objBolt;
	public Vector3    m_vecMoveBolt;
	public float	  m_fSpeedBolt = 0;
	Vector3			  m_vecBaseBolt;
	bool			  m_bMoveBlot;
	
	public override void Init () {
		
		base.Init ();
		m_bMoveBlot = false;
		// Rest position of the bolt, captured once so that every shot and every reset is measured
		// from it.
		m_vecBaseBolt	= m_objBolt.transform.localPosition;
	}
	
	
	//shoot
	protected override void Fire() {
		
		//total shell 0
		if ( 1 > arrShell.Count ) {
			// With no shells left, nothing happens: no flash, no smoke and no bolt movement.
			return;
		}

		
		m_fTimeReFire	 		= 0;			
		
		//fire 
		
		m_bFireAniStart 		= true;
		m_fFireTime 			= 0.0f;
		
		Vector3 tmpPos 			= m_vecBasePos + m_vecBound;
		this.transform.position	= tmpPos ;
		this.transform.rotation	= m_qTargetQut;
		
		objGunFire.renderer.enabled				= true;
		objFire.renderer.enabled					= true;
		objFire.animation.Stop();
		objFire.animation.Play("Fire_02");
		
		CreateSmoke();
		
		DecreaseShell();
		
		m_iFireCount++;
		
		m_bMoveBlot							= true;
		m_objBolt.transform.localPosition	= m_vecBaseBolt + m_vecMoveBolt;
		FireShellExplosition();
	}
	
	public override void CompleteFire() {
		base.CompleteFire ();
		m_objBolt.transform.localPosition	= m_vecBaseBolt;
	}
	
	public override void CloseAniFire() {
		if (m_bFireAniStart ) 
		{
			m_fFireTime 			+= Time.deltaTime;	
			if (objGunFire.renderer.enabled) {
					if (TIME_FIRE < m_fFireTime) {
					m_fFireTime 		= TIME_FIRE;	
					objGunFire.renderer.enabled = false;
				}
				
				// The flash tint fades linearly to black: halfway through TIME_FIRE, each channel
				// is half of m_cFireColorFirst.
				float colorValue		= m_fFireTime/TIME_FIRE;
				m_cGunColor.r			= m_cFireColorFirst.r - (m_cFireColorFirst.r*colorValue);
				m_cGunColor.g			= m_cFireColorFirst.g - (m_cFireColorFirst.g*colorValue);
				m_cGunColor.b			= m_cFireColorFirst.b - (m_cFireColorFirst.b*colorValue);
				objGunFire.renderer.material.SetColor("_TintColor", m_cGunColor);
			}
			this.transform.position		= Vector3.Lerp(this.transform.position , m_vecBasePos, Time.deltaTime * fSpeed);
			this.transform.rotation		= Quaternion.Lerp(this.transform.rotation , m_qBaseQut, Time.deltaTime * fSpeed);	
			// The bolt eases back only while shells remain, so after the last shell it stays back
			// until CompleteFire resets it.
			if (0 < arrShell.Count && m_bMoveBlot) {
				m_objBolt.transform.localPosition	= Vector3.Lerp(m_objBolt.transform.localPosition , m_vecBaseBolt, Time.deltaTime * m_fSpeedBolt);	
				if ( m_objBolt.transform.localPosition == m_vecBaseBolt ) {
					m_bMoveBlot						= false;
				}
			}
			// Lerp only approaches its target, so ending the animation relies on Unity's
			// approximate Vector3 equality; the gun then snaps exactly to rest.
			if ( m_vecBasePos == this.transform.position) {
				this.transform.position			= m_vecBasePos;
				this.transform.rotation			= m_qBaseQut;
				m_bFireAniStart					= false;
			}
		}
	}
}
