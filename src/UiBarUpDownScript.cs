/*
 * Slides this object up by m_fUp or back to its start height, each frame, depending on the
 * direction last given to SetMove.
 */
using UnityEngine;

public class UiBarUpDownScript : MonoBehaviour {
	Vector3 m_vecFirstPos;
	
	GameObject m_objAdmob;
	
	public float m_fUp = 72.0f;
	public float m_fMoveSpeed = 400;
	
	bool m_bMoveUp;
	
	void Awake(){
		m_vecFirstPos = transform.localPosition;
	}
	
	void Update(){
		if(m_bMoveUp)MoveUp();
		else MoveDown();
	}
	
	void SetMove(bool bUp){
		m_bMoveUp = bUp;
	}
	
	void MoveUp(){
		if(m_vecFirstPos.y+m_fUp >= transform.localPosition.y){
			
			Vector3 vecPos = transform.localPosition;
			// At speed 400 and a 0.02 second frame the bar moves 8 units, so the 72 unit rise
			// takes 9 frames.
			vecPos.y += Time.deltaTime * m_fMoveSpeed;
			
			if(m_vecFirstPos.y+m_fUp < vecPos.y){
				vecPos.y = m_vecFirstPos.y+m_fUp;
			}
			
			transform.localPosition = vecPos;
		}
	}
	
	void MoveDown(){
		if(m_vecFirstPos.y <= transform.localPosition.y){
			
			Vector3 vecPos = transform.localPosition;
			vecPos.y -= Time.deltaTime * m_fMoveSpeed;
			
			if(m_vecFirstPos.y > vecPos.y){
				vecPos.y = m_vecFirstPos.y;
			}
			
			transform.localPosition = vecPos;
		}
	}
}
