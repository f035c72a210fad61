/*
 * Each time it is enabled, this object waits briefly, slides from m_fRightX to x 240, then sends
 * "StartMenu" and turns itself off. SetRightX must run before enabling, because OnEnable reads the
 * stored x.
 */
using UnityEngine;
using System.Collections;

public class SelectStartScript : MonoBehaviour
{
	private Vector3 m_vPosBase;
	private Vector3 m_vPosPageOne;
	public GameObject m_objPageOne;
	private bool m_bMovePageOne;
	private float m_fRightX;
	private Vector3 m_vTarget;
	private bool m_bMove;
	private float m_fMoveSpeed;
	private float m_fWaitTime;
	private float m_fTime;
	// Use this for initialization
	void Start () 
	{
	}
	
	private void SetRightX(float fPosX)
	{
		m_fRightX = fPosX;
	}
	
	private void OnEnable()
	{
		transform.position = new Vector3(m_fRightX, -160, -100);		
		 
		m_bMovePageOne = false;
		
		m_vPosBase = transform.position;
		m_vPosPageOne = m_objPageOne.transform.position;
		
		m_vTarget = new Vector3 (240, -140, -100);
		m_bMove = false;
		m_fWaitTime = 0.2f;
		
		float ti = 0.8f;
		m_fTime = 0;
		// The speed covers the distance to x 240 in 0.8 seconds, so a right x of 1200 gives 960 /
		// 0.8 = 1200 units per second. It is positive only when the start is right of 240.
		m_fMoveSpeed = ((m_fRightX - 240) / ti);
	}
	
	private void MovingUpdate()
	{
		if( false == m_bMovePageOne ) {
			if(transform.position.x > (m_vPosBase.x + 480) ) {
				m_bMovePageOne = true;

				Vector3 v = m_vPosPageOne;
				v.x = m_fRightX + 240;
				m_objPageOne.transform.position = v;
			}
		}
		
	}
	
	IEnumerator Complete()
	{
		SendMessage("StartMenu");

		SelectStartScript script = (SelectStartScript)GetComponent("SelectStartScript");
		script.enabled = false;
        yield return null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(false == m_bMove) {
			m_fTime += Time.deltaTime;
			// Movement begins once more than 0.2 seconds have passed.
			if( m_fTime > m_fWaitTime) {
				m_bMove = true;
			}
		}
		
		if(true == m_bMove) {
			
			Vector3 v = transform.position;
			
			v.x -= m_fMoveSpeed * Time.deltaTime;
			
			// Once a step passes the target, x is clamped to 240 and Complete runs. Complete
			// disables this component, which stops Update, so the slide happens once per enable.
			if(m_vTarget.x > v.x) {
				v.x = m_vTarget.x;
				m_bMove = false;
				
				StartCoroutine(Complete());
			}
			
			transform.position = v;
						
		}
	}
}
