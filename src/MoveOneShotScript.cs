/*
 * Makes an object wait, then cover the whole distance to END_ZOMBIE_LINE in one jump. It rises at
 * m_fUpSpeed to 1.5 above its spawn y, then falls back while advancing in z. On landing it snaps
 * to the line and runs JumpEnd, which plays jump animation 2, waits 0.25 s, disables the script
 * and sends SetMoveEnd. OnStart must run before SetSpeed, which uses the jump height and end line
 * that OnStart sets.
 */
using UnityEngine;
using System.Collections;

public class MoveOneShotScript : MonoBehaviour
{
    float m_fSpeed; //이동속도
    float m_fUpSpeed; //이동속도
    float m_fUpY;
    bool m_bUp;
    float m_fDistanceUp;
    bool m_bJumpEnd;
    Vector3 m_vecFirstPos;
    float m_fWaitTime;
    float m_fTime;
    bool m_bDown;
    bool m_bWait;
    float m_fEndLine;

    ZombieScript tScript;
    // Use this for initialization
    void Start()
    {
    }
    
    void OnStart()
    {
        m_fDistanceUp = 1.5f;

        m_vecFirstPos = transform.position;
        m_fUpY = m_vecFirstPos.y + m_fDistanceUp;
        m_bUp = false;

        m_bJumpEnd = false;
        m_bDown = false;
        m_bWait = false;
        m_fTime = 0;

        tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;

        tScript.SetJumpAni(0);
    }

    void SetSpeed(float fSpeed)
    {
        // 80% of the time goes to waiting. For example, 5 s gives 4 s of wait, and from z 12 to a
        // line at 2 the jump moves 10 units per second and climbs at 3, taking 0.5 s up and 0.5 s
        // down.
        m_fWaitTime = fSpeed * 0.8f;
        m_fSpeed = (transform.position.z - m_fEndLine) / (fSpeed - m_fWaitTime);
        m_fUpSpeed = m_fDistanceUp * 2 / (fSpeed - m_fWaitTime);
    }

    void SetWaitTime(float fTime)
    {
        // When called after SetSpeed, this changes only the wait and leaves the jump rates as they
        // are.
        m_fWaitTime = fTime;
    }

    void SetScript(bool bOn)
    {
        if (!tScript.GetDead())
        {
            MoveOneShotScript tScript = GetComponent("MoveOneShotScript") as MoveOneShotScript;
            tScript.enabled = bOn;
        }
        else
        {
            StopMove();
        }
    }

    void StopMove()
    {

        // After a death the object stops advancing and falls. Landing with m_bDown set just holds
        // the spawn height instead of ending the jump.
        m_bDown = true;
        m_bUp = true;
        
    }

    public IEnumerator JumpEnd()
    {
        m_bJumpEnd = true;
        tScript.SetJumpAni(2);
        yield return new WaitForSeconds(0.25f);
        
        SetScript(false);
        SendMessage("SetMoveEnd");
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bJumpEnd) return;

        m_fTime += Time.deltaTime;
        if (m_fWaitTime > m_fTime)
        {
            return;
        }
        
        if (!m_bJumpEnd)
        {
            Vector3 vec = transform.position;

            if (!m_bUp)
            {
                tScript.SetJumpAni(1);
                vec.y += m_fUpSpeed * Time.deltaTime;
                
                if (m_fUpY < vec.y)
                {
                    m_bUp = true;
                }
            }
            else
            {
                vec.y -= m_fUpSpeed * Time.deltaTime;

                if (m_vecFirstPos.y > vec.y)
                {
                   

                    if (!m_bDown)
                    {
                        vec.y = m_vecFirstPos.y;

                        vec.z = m_fEndLine;

                        transform.position = vec;

                        StartCoroutine(JumpEnd());

                        return;
                    }

                    vec.y = m_vecFirstPos.y;
                }
            }

            if (!m_bDown)
            {
                vec.z -= m_fSpeed * Time.deltaTime;
            }

            if (m_fEndLine > vec.z) vec.z = m_fEndLine;

            transform.position = vec;
        }
    }

}
