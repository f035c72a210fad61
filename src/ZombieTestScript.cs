/*
 * A variant whose Start and Update replace the base ones: each frame it reapplies every listed
 * sprite's own color and attacks after arrival, skipping the base hidden, active and fade checks.
 */
using UnityEngine;

public class ZombieTestScript : ZombieScript
{
	public Sprite[]	m_arrColorTransFrom;
	public override void Start () 
	{
		m_bMoveEnd			= false;
		m_fTime				= 0.0f;

		m_bAppearance		= true;
			
		SItem item = GameManager.instance.ItemData[(int)ITEM_INFO.ITEM_INFO_BULLET];
		m_bIronBullet 		= item.Equip;
			
		m_fWaitTimeAttack	= 0.0f;
	}
	
	public override void Update()
	{
		m_fTime += Time.deltaTime;
		for ( int i = 0; i < m_arrColorTransFrom.Length; ++i )
		{
			m_arrColorTransFrom[i].SetColor(m_arrColorTransFrom[i].color);
		}
		
		if(m_bMoveEnd)
		{
			Attack();
		}
	}
}
