/*
 * Advances a hidden position down z toward END_ZOMBIE_LINE while the visible object blinks from
 * one warp point to the next on a 1.5 second cycle. Warp fades the object in at the last stored
 * point, puts it on layer 10, fades it out, and at the end of each cycle moves the warp point to
 * the hidden position. On reaching the line, the object is shown and put on layer 10, the script
 * stops, and SetMoveEnd is sent.
 */
using UnityEngine;

public class MoveWarpScript : MonoBehaviour
{
    bool bEnd;
    float m_fTargetWarpTime = 1.5f;
    float m_fSpeed; //이동속도
    bool m_bAttack; //공경할 타입
    float m_fWarpTime; //워프한 시간
    Vector3 m_vecWarp;
    Vector3 m_vecPosition;
    Vector3 m_vecFirstPos;
    GameObject m_objHeadShot;
    float m_fEndLine;

    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        SendMessage("SetAlpha", 0f);
        m_bAttack = false;
        m_vecFirstPos = transform.position;

        bEnd = false;
        m_fWarpTime = 0;
        m_vecWarp = transform.position;

        m_vecPosition = transform.position;

        // The Animation child is looked up only when children exist, and its layer follows the
        // object's layer.
        if (0 < transform.GetChildCount())
        {
            m_objHeadShot = transform.FindChild("Animation").gameObject;
        }

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
        SetDamage(false);
    }

    void SetSpeed(float fSpeed)
    {
        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
    }

    void SetDamage(bool bDamage)
    {
        // Layer 2 is Unity's Ignore Raycast layer, so raycasts pass through; layer 10 takes the
        // object out of it.
        if (!bDamage)
        {
            if (m_objHeadShot)
                m_objHeadShot.gameObject.layer = 2;
            gameObject.layer = 2;
        }
        else
        {
            if (m_objHeadShot)
                m_objHeadShot.gameObject.layer = 10;
            gameObject.layer = 10;
        }
    }

    void Warp()
    {
        // The 1.5 s cycle has four phases: 0 to 0.375 fades in, 0.375 to 0.75 is fully shown on
        // layer 10, 0.75 to 1.125 fades out, and 1.125 to 1.5 is hidden. For example, at 0.1875
        // alpha is 0.5, and at 0.9375 it is 1 - 0.1875/0.375 = 0.5.
        if (m_fTargetWarpTime < m_fWarpTime)
        {
            m_fWarpTime = 0;
            m_vecWarp = m_vecPosition;
            SendMessage("SetAlpha", 0f);
            SetDamage(false);
        }
        else if (m_fTargetWarpTime * 0.25 > m_fWarpTime) //워프3
        {
            transform.position = m_vecWarp;

            SendMessage("SetAlpha", m_fWarpTime / (m_fTargetWarpTime * 0.25f));
        }
        else if (m_fTargetWarpTime * 0.5 > m_fWarpTime) //워프2
        {
            transform.position = m_vecWarp;

            SetDamage(true);
            SendMessage("SetAlpha", 255f);
        }
        else if (m_fTargetWarpTime * 0.75 > m_fWarpTime) //워프1
        {
            SetDamage(false);
            transform.position = m_vecWarp;

            SendMessage("SetAlpha", 1 - (m_fWarpTime - m_fTargetWarpTime * 0.5f) / (m_fTargetWarpTime * 0.25f));
        }
        else if (m_fTargetWarpTime > m_fWarpTime) //나타남..
        {
            SendMessage("SetAlpha", 0f);
        }
    }

    void SetScript(bool bOn)
    {
        MoveWarpScript tScript;
        tScript = GetComponent("MoveWarpScript") as MoveWarpScript;
        tScript.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        m_fWarpTime += Time.deltaTime;

        m_vecPosition.z -= m_fSpeed * Time.deltaTime;
        m_vecPosition.x = m_vecFirstPos.x;

        if (m_fEndLine > m_vecPosition.z)
        {
            m_vecPosition.z = m_fEndLine;
            transform.position = m_vecPosition;
            SendMessage("SetAlpha", 255);
            SetDamage(true);
            SetScript(false);
            SendMessage("SetMoveEnd");
        }
        else
        {
            Warp();
        }


    }

}
