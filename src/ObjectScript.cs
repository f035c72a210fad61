/*
 * Moves the object along x between bounds that SetLeft and SetRight fix relative to its position
 * when each is called; SetMove turns the span into a speed, so it must follow both. E.g. x = 0,
 * SetLeft(2), SetRight(3), SetMove(2.5) gives bounds -2..3 and speed 2, moving left first.
 */
using UnityEngine;

public class ObjectScript : MonoBehaviour {

    float m_fLeftX = 0.0f;
    float m_fRightX = 0.0f;
    float m_fSpeed = 0.0f;
    int m_iDir = 0;

	void Start () 
    {
        m_iDir = -1;
	}

    void Update()
    {
        Vector3 pos = transform.position;

        pos.x += m_fSpeed * m_iDir * Time.deltaTime;

        if (m_fLeftX > pos.x)
        {
            pos.x = m_fLeftX;
            m_iDir *= -1;
        }
        else if (m_fRightX < pos.x)
        {
            pos.x = m_fRightX;
            m_iDir *= -1;
        }

        transform.position = pos;
    }

	void SetLeft( float fLeft )
    {
        m_fLeftX = transform.position.x - fLeft;
    }

    void SetRight( float fRight )
    {
        m_fRightX = transform.position.x + fRight;
    }

    void SetMove( float fTime )
    {
        float distance = (m_fRightX - m_fLeftX);
         m_fSpeed = distance/fTime;
    }
}
