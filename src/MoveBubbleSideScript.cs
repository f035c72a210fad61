/*
 * Sways an object left and right along x within 0.75 of where it stood at OnStart, clamped to the
 * band -0.75 to 0.75. Once its z is behind the end line read from ZombieScript, it pins z there,
 * disables itself and sends SetMoveEnd. OnStart must come before SetSpeed, which divides the
 * distance to that end line.
 */
using UnityEngine;

public class MoveBubbleSideScript : MonoBehaviour
{
    float m_fSpeed; //이동속도
    float m_fSideSpeed; //이동속도
    float m_fRightx;
    float m_fLeftx;
    bool m_bLeft;
    Vector3 m_vecFirstPos;
    float m_fEndLine;

    void SetSpeed(float fSpeed)
    {
        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
        m_fSideSpeed = 3 / fSpeed;
    }

    protected float Speed
    {
        get
        {
            if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
            {
                return m_fSpeed * GameSetting.instance.HELLGATE_ADDSPEED;
            }

            return m_fSpeed;
        }
    }

    void SetScript(bool bOn)
    {
        MoveBubbleSideScript tScript = GetComponent("MoveBubbleSideScript") as MoveBubbleSideScript;
        tScript.enabled = bOn;
    }


    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        m_vecFirstPos = transform.position;
        // A spawn x of 0.5 gives bounds of -0.25 and 1.25, and the right one is clamped to 0.75.
        m_fLeftx = m_vecFirstPos.x - 0.75f;
        m_fRightx = m_vecFirstPos.x + 0.75f;
        if (-0.75f > m_fLeftx)
            m_fLeftx = -0.75f;
        if (0.75f < m_fRightx)
            m_fRightx = 0.75f;
        // Range(0, 50) yields 0 to 49, so each starting direction has even odds.
        m_bLeft = (Random.Range(0, 50) < 25) ? true : false;

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vecMoveToPos = transform.position;

        if (m_bLeft)
        {
            vecMoveToPos.x -= m_fSideSpeed * Time.deltaTime;
            // The flip happens only after the bound is crossed, so x can overshoot by one frame's
            // step.
            if (m_fLeftx > vecMoveToPos.x)
                m_bLeft = false;
        }
        else
        {
            vecMoveToPos.x += m_fSideSpeed * Time.deltaTime;
            if (m_fRightx < vecMoveToPos.x)
                m_bLeft = true;
        }

        if (m_fEndLine > vecMoveToPos.z)
        {
            vecMoveToPos.z = m_fEndLine;
            transform.position = vecMoveToPos;
            SetScript(false);
            SendMessage("SetMoveEnd");
        }
        else
        {
            transform.position = vecMoveToPos;
        }
    }

}
