/*
 * Moves an object down z in a series of hops. Gravity pulls it back to its spawn height, each
 * landing waits m_fJumpWaitTime in JumpUp before launching again, and forward travel runs only
 * while a hop is airborne. On passing END_ZOMBIE_LINE it sends SetMoveEnd and stops advancing. The
 * next landing then disables the script, or, if ZombieScript reports death, freezes all motion.
 */
using UnityEngine;
using System.Collections;

public class MoveJumpScript : MonoBehaviour
{
    float m_fVerticalSpeed;
    float m_fSpeed; //이동속도
    float GRAVITY = 4f;
    bool m_bJump;
    public float m_fJumpWaitTime = 1.0f;
    Vector3 m_vecFirstPos;
    bool m_bMoveFront;
    bool m_bMoveDownStart;
    bool m_bMoveDownEnd;
    float m_fEndLine;

    ZombieScript tScript;

    // Use this for initialization
    void Start()
    {
        m_bMoveFront = false;
        m_bMoveDownStart = false;
        m_bMoveDownEnd = false;
        m_bJump = true;

    }

    void OnStart()
    {
        m_vecFirstPos = transform.position;
        tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
        // Vertical speed starts at 0, so the first Update drops below spawn height, lands at once
        // and waits out the first delay before any hop.
        tScript.SetJumpAni(0);
        m_bJump = true;
       
    }

    void SetSpeed(float fSpeed)
    {
        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
    }

    void SetScript(bool bOn)
    {
        if (!tScript.GetDead())
        {
            // This local hides the tScript field, but only within this block.
            MoveJumpScript tScript = GetComponent("MoveJumpScript") as MoveJumpScript;
            tScript.enabled = bOn;
        }
        else
        {
            StopMove();
        }
    }

    void ApplyGravity()
    {
    }

    void StopMove()
    {

        m_bMoveFront = true;
        m_bMoveDownEnd = false;
        m_bMoveDownStart = true;
    }

    public IEnumerator JumpUp()
    {

        yield return new WaitForSeconds(m_fJumpWaitTime);

        // A launch speed of 2 against GRAVITY of 4 gives a half-second rise, a 0.5 unit peak and
        // one second in the air.
        m_fVerticalSpeed = 2;

        if (!tScript.GetDead())
        {
            m_bJump = true;
            tScript.SetJumpAni(1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (m_bMoveDownEnd) return;
        if (!m_bJump) return;
        m_fVerticalSpeed -= GRAVITY * Time.deltaTime;
        transform.Translate(new Vector3(0, m_fVerticalSpeed) * Time.deltaTime);

        if (m_vecFirstPos.y > transform.position.y)
        {
            Vector3 vect = transform.position;
            vect.y = m_vecFirstPos.y;
            transform.position = vect;

            if (m_bMoveDownStart)
            {
                // This is set after a death through StopMove, and it makes Update return for good.
                m_bMoveDownEnd = true;
            }

            if (m_bMoveFront)
            {
                SetScript(false);
            }
            else
            {
                m_bJump = false;
                tScript.SetJumpAni(0);
                StartCoroutine(JumpUp());
            }
        }

        if (m_bMoveFront)
            return;

        Vector3 vecMoveToPos = transform.position;
        vecMoveToPos.z -= m_fSpeed * Time.deltaTime;
        vecMoveToPos.x = m_vecFirstPos.x;

        if (m_fEndLine > vecMoveToPos.z)
        {
            SendMessage("SetMoveEnd");
            m_bMoveFront = true;
            vecMoveToPos.z = m_fEndLine;
        }

        transform.position = vecMoveToPos;
    }

}
