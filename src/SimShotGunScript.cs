/*
 * Drives a shotgun that uses one shell per shot and then cycles its bolt before it can fire again.
 * StartFire resets the pose and fires once. Fire uses up the last shell and sets the bolt flag,
 * which blocks further shots. CloseAniFire then advances with Time.deltaTime to open the bolt,
 * eject the shell and close the bolt again. AutoFire repeats shots in the non-single modes, and
 * Reload and CompleteReload hold the bolt open or closed.
 */
using UnityEngine;

public class SimShotGunScript : SimGunScript 
{
	public GameObject m_objBolt;
	
	public Vector3 m_vecMoveBolt;
	
	public float m_fSpeedBolt;
	
	public float m_fSpeedBolt2;
	
	/// <summary>
	/// Bolt rest position captured in Init; every bolt target is relative to it.
	/// </summary>
	Vector3 m_vecBaseBolt;
	
	/// <summary>
	/// Set by each shot and cleared when the bolt cycle ends; Fire refuses to shoot while it is
	/// set.
	/// </summary>
	bool m_bMoveBlot;
	/// <summary>
	/// Second bolt phase, in which the bolt eases back toward rest.
	/// </summary>
	bool m_bMoveBlot2;
	
	float m_fTimeBlot;
	
	public float BlotReloadTime;
	public float BlotReloadTime2;
	
	public override void Init()
	{
		base.Init();
		m_bMoveBlot = false;
		m_vecBaseBolt = m_objBolt.transform.localPosition;
		
		
	}
	
	public override void FireSound()
	{
		// Stay silent when empty, and in single-shot mode while the bolt is still cycling.
		if( 1 > arrShell.Count )
			return;
		
		if( true == m_bMoveBlot && FireRateMode.ONE_SHOT == m_eFireMode )
			return;
		
		audio.clip = fire;
		audio.Play();
		
	}
	
	
	public override void DecreaseShell()
	{
		// Takes the last shell, so the list must be non-empty, as Fire checks; the last removal
		// marks firing complete.
		GameObject go = (GameObject)arrShell[arrShell.Count - 1];
		arrShell.RemoveAt(arrShell.Count - 1);
		Destroy(go);
		
		if( 0 == arrShell.Count )
		{
			m_bFireComplete = true;
		}
	}
	
	#region Fire
	protected override void Fire()
	{
		if( 1 > arrShell.Count )
			return;
		
		if( true == m_bMoveBlot )
			return;
		
		m_fTimeReFire = 0.0f;
		m_bFireAniStart = true;
		
		m_fFireTime = 0.0f;
		
		// Snap to the recoil pose; CloseAniFire lerps the gun back to base.
		Vector3 v3_Fire = m_vecBasePos + m_vecBound;
		transform.position = v3_Fire;
		transform.rotation = m_qTargetQut;
		
		objGunFire.renderer.enabled = true;
		objFire.renderer.enabled = true;
		
		objFire.animation.Stop();
		objFire.animation.Play("Fire_02");
		
		FireSound();
		CreateSmoke();
		DecreaseShell();
		
		m_iFireCount++;
		
		m_bMoveBlot = true;
		
	}
	#endregion
	
	public override void StartFire( FireRateMode eFireMode )
	{
		MoveTrigger();
		
		// The trigger moves even when empty, but only a click plays.
		if( 1 > arrShell.Count )
		{
			Camera.main.audio.PlayOneShot(m_sndTrigger);
			return;
		}
		
		m_eFireMode	= eFireMode;
		
		m_bFire = true;
		
		transform.position	= m_vecBasePos;
		transform.rotation	= m_qBaseQut;
				
		m_bFireAniStart	= false;
		m_iFireCount	= 0;

		Fire();
	}
	
	public override void AutoFire()
	{
		if( FireRateMode.ONE_SHOT != m_eFireMode )
		{
			
			if( FireRateMode.THREE_SHOT == m_eFireMode )
			{
				// A three-shot burst falls back to single mode after three shots, which stops
				// further AutoFire shots.
				if( 3 <= m_iFireCount )
				{
					m_iFireCount = 0;
					m_eFireMode = FireRateMode.ONE_SHOT;
				}
			}
			
			m_fTimeReFire += Time.deltaTime;
			if( m_dataGun.Speed < m_fTimeReFire )
			{			
				Fire();
			}
		}
	}
	
	public override void Reload()
	{
		base.Reload();
		
		
		m_objBolt.transform.localPosition = m_vecBaseBolt + m_vecMoveBolt;

	}
	
	public override void CompleteReload()
	{
		base.CompleteReload();
		
		m_objBolt.transform.localPosition = m_vecBaseBolt;
		
		
	}
	
	public override void CompleteFire()
	{
		base.CompleteFire();
	}
	
	public override void CloseAniFire ()
	{
		if( m_bMoveBlot )
		{
			m_fTimeBlot += Time.deltaTime;
			
			// Phase one: after BlotReloadTime, ease the bolt open; past BlotReloadTime2, eject the
			// shell and start phase two.
			if( BlotReloadTime < m_fTimeBlot && false == m_bMoveBlot2 )
			{
				m_objBolt.transform.localPosition = Vector3.Lerp(m_objBolt.transform.localPosition, 
					m_vecBaseBolt + m_vecMoveBolt , Time.deltaTime * m_fSpeedBolt);
				
				if( BlotReloadTime2 < m_fTimeBlot )
				{
					m_bMoveBlot2 = true;
					
					FireShellExplosition();
				}
				
			}
			
			if( true == m_bMoveBlot2 )
			{
				// With no shells left, the bolt stays open.
				if( 0 != arrShell.Count )
				{
					m_objBolt.transform.localPosition = Vector3.Lerp(m_objBolt.transform.localPosition, 
						m_vecBaseBolt , Time.deltaTime * m_fSpeedBolt2);
				}
				
				// The cycle ends 0.4 s after BlotReloadTime2, e.g. 0.5 + 0.4 = 0.9 s, and then
				// Fire may shoot again.
				if( BlotReloadTime2 + 0.4f < m_fTimeBlot )
				{
					m_bMoveBlot		= false;
					m_bMoveBlot2	= false;
					m_fTimeBlot	= 0.0f;
				}
			}
			
		}
		
		
		if( true == m_bFireAniStart )
		{	
			
			m_fFireTime += Time.deltaTime;
			
			if( true == objGunFire.renderer.enabled )
			{
				if( m_fFireTime > TIME_FIRE )
				{
					m_fFireTime = TIME_FIRE;
					objGunFire.renderer.enabled = false;
				}
				
				// Elapsed fraction of the flash; the tint fades linearly toward black, e.g. at 0.5
				// each channel is half its first value.
				float fPerTime = m_fFireTime / TIME_FIRE;
				
				
				
				m_cGunColor.r = m_cFireColorFirst.r - (m_cFireColorFirst.r * fPerTime);
				m_cGunColor.g = m_cFireColorFirst.g - (m_cFireColorFirst.g * fPerTime);
				m_cGunColor.b = m_cFireColorFirst.b - (m_cFireColorFirst.b * fPerTime);
				
				objGunFire.renderer.material.SetColor("_TintColor" , m_cGunColor);
				
			}
				
			
			transform.position = Vector3.Lerp(transform.position, 
				m_vecBasePos , Time.deltaTime * fSpeed);
			
			transform.rotation = Quaternion.Lerp(transform.rotation, 
				m_qBaseQut , Time.deltaTime * fSpeed);
			
			// Exact equality ends the recoil return and snaps the rotation too.
			if ( m_vecBasePos == transform.position )
			{
				transform.position	= m_vecBasePos;
				transform.rotation	= m_qBaseQut;
				m_bFireAniStart	= false;
			}
			
		}
	}
}
