/*
 * A variant that plays m_sndDog one-shot on top of the base Show and skips the ZOMBIE_DEFENSE2
 * bullet rule in Damage. Any fatal body hit counts as a headshot, and death plays a random
 * m_arrSndDogDie clip and passes true as the combo flag to DeadZombie.
 */
using UnityEngine;

public class ZombieSmallScript : ZombieScript {
	public AudioClip	m_sndDog;
	public AudioClip[]	m_arrSndDogDie;
	
	public override void Show()
	{
		base.Show();
		
		audio.PlayOneShot(m_sndDog);
	}
	
	public override bool Damage(float fDamage)
	{
		if(m_bDie)
			return false;
		
		if(m_bHide)
			return false;
		
		if(m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE)
			SendMessage("ChangeSpeed");
		
		//hp 계산
		Energy		-= fDamage;
		if(0 > Energy)
		{
			ProcessDie(true);
		}
		else
		{
			StartDamage();	
			audio.clip		= sndHitBody;
			audio.Play();
		}
		return true;
	}
	
	public override void ProcessDie(bool bHead)
	{
		//이미 죽은 상태라면 패스~~
		if(0 > Energy && !m_bDie)
		{
			m_bDie = true;
			int iRand			= Random.Range(0, m_arrSndDogDie.Length);
			audio.clip			= m_arrSndDogDie[iRand];
			audio.Play();
	
			EndDamageView();
			
			StartCoroutine(DeadZombie(bHead, true));
		}	
			
	}
}
