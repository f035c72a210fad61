/*
 * Adds belt ejection to the base gun. Every Fire spawns the gun's belt prefab at
 * m_vecFireShellBelt relative to the gun and gives it the shell material. It then unparents the
 * belt so it no longer follows the gun.
 */
using UnityEngine;
using System;

public class SimGunMachineScript : SimGunScript {
	protected	GameObject	m_objFireShellBelt;
	
	public 		Vector3		m_vecFireShellBelt = new Vector3( 240, -120, 5);	
	
	public override void Init () {
		
		base.Init ();
		// For a gun named X, the prefab path is "Sim_FireShell/XFireShellBelt".
		String filePath 		= "Sim_FireShell/" + GameManager.instance.strGun + "FireShellBelt";
		m_objFireShellBelt	= (GameObject)Resources.Load( filePath );
	}
    protected override void Fire()
    {
        base.Fire();
        FireShellBeltExplosition();
    }
    protected void FireShellBeltExplosition()
    { //약실에 있는 총알 배출 
        GameObject _objInstance = (GameObject)GameObject.Instantiate(m_objFireShellBelt);
        _objInstance.transform.parent = this.transform;
        _objInstance.transform.localPosition = m_vecFireShellBelt;
        _objInstance.renderer.sharedMaterial = m_matGunShell;
        _objInstance.transform.parent = null;
    }
}
