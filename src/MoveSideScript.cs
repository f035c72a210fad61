/*
 * Moves an object down z toward END_ZOMBIE_LINE while swaying along x within 0.75 of its spawn x,
 * clamped to -0.75 to 0.75, and turning at either bound. On crossing the line it pins z there,
 * disables itself and sends SetMoveEnd. OnStart must come before SetSpeed, which divides the
 * distance to the end line read in OnStart.
 */
using UnityEngine;

public class MoveSideScript : MonoBehaviour
{
    float m_fSpeed; //이동속도
    float m_fSideSpeed; //이동속도
    float m_fRightx;
    float m_fLeftx;
    bool m_bLeft;
    Vector3 m_vecFirstPos;
    float m_fEndLine;

    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        m_vecFirstPos = transform.position;
        m_fRightx = m_vecFirstPos.x + 0.75f;
        m_fLeftx = m_vecFirstPos.x - 0.75f;
        if (0.75f < m_fRightx)
            m_fRightx = 0.75f;
        if (-0.75f > m_fLeftx)
            m_fLeftx = -0.75f;
        // Each starting direction has even odds, since Range(0, 50) yields 0 to 49.
        m_bLeft = (Random.Range(0, 50) < 25) ? true : false;

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
    }

    void SetDir(bool bLeft)
    {
    }

    void SetSpeed(float fSpeed)
    {
        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
        // The sway rate covers 3 units over the same time; for example, 6 s gives 0.5 units per
        // second. This rate is not scaled in GAME_HELLGATE mode.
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
        MoveSideScript tScript = GetComponent("MoveSideScript") as MoveSideScript;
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
