/*
 * Marches an object down z toward END_ZOMBIE_LINE while swaying along x within 0.75 of its spawn
 * x, clamped to -0.75 to 0.75. It also has a one-time boost: ChangeSpeed tints it red through
 * SetColor and multiplies both the forward and sway rates by 3.5. Arrival pins z to the line,
 * disables the script and sends SetMoveEnd. OnStart must run before SetSpeed, and it clears the
 * boost flag for reuse.
 */
using UnityEngine;

public class MoveSideSpeedChangeScript : MonoBehaviour
{
    float m_fSpeed; //이동속도
    float m_fSideSpeed; //이동속도
    float m_fRightx;
    float m_fLeftx;
    bool m_bLeft;
    Vector3 m_vecFirstPos;

    bool m_bSpeedChange;
    float m_fEndLine;

    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        m_bSpeedChange = false;

        m_vecFirstPos = transform.position;
        m_fRightx = m_vecFirstPos.x + 0.75f;
        m_fLeftx = m_vecFirstPos.x - 0.75f;
        if (0.75f < m_fRightx)
            m_fRightx = 0.75f;
        if (-0.75f > m_fLeftx)
            m_fLeftx = -0.75f;
        m_bLeft = (Random.Range(0, 50) < 25) ? true : false;

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
    }

    void SetDir(bool bLeft)
    {
    }

    void ChangeSpeed()
    {
        // Later calls do nothing, so the boost cannot stack. For example, a forward rate of 3
        // becomes 10.5, and in GAME_HELLGATE mode Speed multiplies that again.
        if (!m_bSpeedChange)
        {
            SendMessage("SetColor", Color.red);

            m_fSpeed *= 3.5f;
            m_fSideSpeed *= 3.5f;

            m_bSpeedChange = true;
        }
    }

    void SetSpeed(float fSpeed)
    {
        // Calling this after a boost sets the base rates back but leaves m_bSpeedChange set, so no
        // second boost follows.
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
        MoveSideSpeedChangeScript tScript = GetComponent("MoveSideSpeedChangeScript") as MoveSideSpeedChangeScript;
        tScript.enabled = bOn;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vecMoveToPos = transform.position;
        vecMoveToPos.z -= Speed * Time.deltaTime;

        if (m_bLeft)
        {
            vecMoveToPos.x -= m_fSideSpeed * Time.deltaTime;
            // The flip waits until the bound is crossed, so x can overshoot it by one frame's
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
