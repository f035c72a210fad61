/*
 * Moves a carrier sideways at one unit per second, bouncing between x -0.75 and 0.75. The first
 * Damage call, or a Destroy message, plays a random death clip, detaches m_gItem at this position,
 * enables its script through SetScript, and removes this object after one second.
 */
using UnityEngine;

public class ZombieSupplyScript : MonoBehaviour {
	int m_iDir;
	public string[]	m_strAniDie;
	bool m_bDamage;
	public GameObject m_gItem;
	
	void Start () 
	{
		m_bDamage		= false;
		m_iDir			= -1;
		
		animation.Play("Zombie_bat_item");
	}
	
	void Destroy()
	{
		Damage();
	}
	
	void Damage()
	{
		if(m_bDamage)
			return;
		
		m_bDamage		= true;
		
		int iRand		= Random.Range(0, m_strAniDie.Length);
		string strRand	= m_strAniDie[iRand];
		animation.Play(strRand);	
		
		m_gItem.transform.parent	= null;
		m_gItem.transform.position	= transform.position;
		m_gItem.SendMessage("SetScript", true);
		
		Destroy(gameObject, 1.0f);
	}
	
	void SideMove()
	{
		Vector3 vPos	= transform.position;
		vPos.x			+= m_iDir * Time.deltaTime;
		
		if(vPos.x < -0.75f)
		{
			vPos.x	= -0.75f;
			m_iDir	*= -1;
		}
		else if(vPos.x > 0.75f)
		{
			vPos.x	= 0.75f;
			m_iDir	*= -1;
		}
		
		transform.position = vPos;
	}
	// Update is called once per frame
	void Update () 
	{
		if(m_bDamage)
			return;
		
		SideMove();
	}
}
