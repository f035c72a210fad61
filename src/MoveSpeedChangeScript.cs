/*
 * Moves an object straight down z toward END_ZOMBIE_LINE at spawn x, with a one-time 3.5 times
 * boost that ChangeSpeed applies along with a red SetColor message. On crossing the line it pins z
 * there, disables itself and sends SetMoveEnd. OnStart must come before SetSpeed, which measures
 * the distance to the end line stored in OnStart.
 */
using UnityEngine;

public class MoveSpeedChangeScript : MonoBehaviour
{
    float m_fSpeed; //이동속도
    Vector3 m_vecFirstPos;

    bool m_bSpeedChange;
    float m_fEndLine;
    // Use this for initialization
    void Start()
    {
        // Starts with the speed change armed; OnStart arms it again on reuse.
        m_bSpeedChange = false;
    }

    void OnStart()
    {
        m_vecFirstPos = transform.position;
        m_bSpeedChange = false;

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
    }

    void SetSpeed(float fSpeed)
    {
        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
    }

    
    void ChangeSpeed()
    {
        // The flag guards this block, so repeat calls neither stack the boost nor resend the
        // color.
        if (!m_bSpeedChange)
        {
            SendMessage("SetColor", Color.red);

            m_fSpeed *= 3.5f;

            m_bSpeedChange = true;
        }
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
        MoveSpeedChangeScript tScript = GetComponent("MoveSpeedChangeScript") as MoveSpeedChangeScript;
        tScript.enabled = bOn;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vecMoveToPos = transform.position;
        vecMoveToPos.z -= Speed * Time.deltaTime;
        vecMoveToPos.x = m_vecFirstPos.x;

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
