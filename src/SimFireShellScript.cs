/*
 * Moves an ejected shell along a falling arc with a random spin and launch speed. Once it drops
 * below DOWN_END, it reports to its manager and destroys itself. SetControl must have supplied the
 * manager before that point, because the report is sent to it.
 */
using System;
using UnityEngine;

public class SimFireShellScript : MonoBehaviour {

	GameObject	m_objSimManager;
	float 		m_fVerticalSpeed;
	float		m_fSpeed;
	float		m_fSpeedRotate;
	public	float	GRAVITY				= 30f;
	public	float	SPEED_VALUE			= 0.3f;
	float			DOWN_END			= -330f;
	public	float	LEFT				= 50f;
	public	float	RIGHT				= 400f;
	public	float	UP					= 200f;
	public	float	DOWN				= 50f;
	public	float	MIN_ROTATE			= -1000;
	public	float	MAX_ROTATE			= 2000;

	void Start () {
		m_fSpeedRotate					= UnityEngine.Random.Range(MIN_ROTATE,MAX_ROTATE);
		
		float tmpRight					= UnityEngine.Random.Range(LEFT, RIGHT);
		float tmpUp						= UnityEngine.Random.Range(UP, DOWN);
		
		// Dividing by SPEED_VALUE scales the random picks: 50 / 0.3 gives about 167 units per
		// second.
		m_fSpeed						= tmpRight/SPEED_VALUE;	
		m_fVerticalSpeed				= tmpUp/SPEED_VALUE;
	}

	
	void SetControl(GameObject objManager) {
		m_objSimManager		= objManager;
	}

	void Update () {
		m_fVerticalSpeed	-= GRAVITY;
		Vector3 pos = this.transform.position;
		this.transform.Rotate(new Vector3(0, 0, m_fSpeedRotate)*Time.deltaTime);
		pos.y		+= m_fVerticalSpeed*Time.deltaTime;
		pos.x		+= m_fSpeed*Time.deltaTime;
		this.transform.position = pos;
		if (DOWN_END > this.transform.position.y) {
			m_objSimManager.SendMessage("DecreaseShellComplete");
			Destroy(this.gameObject);
		}
	}
}
