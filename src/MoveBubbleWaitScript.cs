/*
 * Holds an object at its spawn x and leaves z as it finds it. When z is already past
 * END_ZOMBIE_LINE, z is pinned there, the script disables itself and SetMoveEnd goes out to the
 * object's other components. SetPause(true) skips whole frames until it is cleared, and OnStart
 * clears it.
 */
using UnityEngine;

public class MoveBubbleWaitScript : MonoBehaviour
{
    float m_fSpeed;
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
        // The end line is read here rather than in OnStart, so SetSpeed works whether or not
        // OnStart has run.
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
        MoveBubbleWaitScript tScript = GetComponent("MoveBubbleWaitScript") as MoveBubbleWaitScript;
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
        // x is restored to the spawn value each frame, which undoes any sideways drift.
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
