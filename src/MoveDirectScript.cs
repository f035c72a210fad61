/*
 * Walks an object straight down z at a rate set so it reaches END_ZOMBIE_LINE in the given
 * seconds, holding x at the spawn value. Arriving pins z to the line, disables the script and
 * sends SetMoveEnd. SetPause(true) freezes it until the pause is cleared or OnStart runs.
 */
using UnityEngine;

public class MoveDirectScript : MonoBehaviour
{
    float m_fSpeed; //이동속도
    Vector3 m_vecFirstPos;
    float m_fEndLine;


    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        m_vecFirstPos = transform.position;
        m_bPause = false;
    }

    void SetSpeed(float fSpeed)
    {
        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;

        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
    }

    bool m_bPause;
    void SetPause(bool bOn)
    {
        m_bPause = bOn;
    }

    void SetScript(bool bOn)
    {
        MoveDirectScript tScript = GetComponent("MoveDirectScript") as MoveDirectScript;
        tScript.enabled = bOn;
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

    // Update is called once per frame
    void Update()
    {
        if (m_bPause) return;
        
        Vector3 vecMoveToPos = transform.position;
        vecMoveToPos.z -= Speed * Time.deltaTime;
        vecMoveToPos.x = m_vecFirstPos.x;

        // Any overshoot past the line is clamped back onto it.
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
