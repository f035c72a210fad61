/*
 * Places and scales this object for different screens with inspector values. SetInformationSize
 * and SetUpgradeSize multiply the current scale, so repeated calls compound, such as 1.5 twice
 * giving 2.25. The other setters overwrite position and scale, keeping z scale at 1, so they give
 * the same result however often they run.
 */
using UnityEngine;

public class SelectSmallGunScript : MonoBehaviour {
	public float m_fWeaponInformationSize			= 1.5f;
	public float m_fWeaponUpgradeSize				= 0.5f;
	public float m_fMissionTitleSize				= 0.300f;
	public Vector3 m_vMissionTitlePos				= new Vector3( 50, 0,   0);
	public float m_fMissionSize						= 0.300f;
	public Vector3 m_vMissionPos					= new Vector3(  0, 0, -30);
	public float m_fStoreInfoSize					= 0.400f;
	public Vector3 m_vStoreInfoPos					= new Vector3(-45, 0, -30);
	public float m_fShotgunSelectInfoSize			= 0.500f;
	public Vector3 m_vShogunSelectinfoPos			= new Vector3(-45, 0, -30);

	void SetInformationSize ()
	{
		transform.localScale *= m_fWeaponInformationSize;
	}
	
	void SetMissionSelectTitle ()
	{
		transform.localPosition = m_vMissionTitlePos;
		transform.localScale = new Vector3( m_fMissionTitleSize, m_fMissionTitleSize, 1 );
	}
	
	void SetMissionSelect ()
	{
		transform.localPosition = m_vMissionPos;
		transform.localScale = new Vector3( m_fMissionSize, m_fMissionSize, 1 );
	}

	void SetUpgradeSize ()
	{
		transform.localScale *= m_fWeaponUpgradeSize;
	}
	
	void SetStoreInfo (){
		transform.localPosition = m_vStoreInfoPos;
		transform.localScale = new Vector3( m_fStoreInfoSize, m_fStoreInfoSize, 1 );
	}
	
	void SetSelectShotGunInfo (){
		transform.localPosition = m_vShogunSelectinfoPos;
		transform.localScale = new Vector3( m_fShotgunSelectInfoSize, m_fShotgunSelectInfoSize, 1 );
	}
}
