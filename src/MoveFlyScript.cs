/*
 * Lifts an object straight up to a fly height and then moves it down z to END_ZOMBIE_LINE, where
 * it pins z, disables itself and sends SetMoveEnd. OnStart must run before SetFlyHeight and
 * SetSpeed, because they read the spawn position and the end line that OnStart stores.
 */
using UnityEngine;

public class MoveFlyScript : MonoBehaviour
{
    bool m_bFly;
    float m_fSpeed; //이동속도
    float m_fUpY;
    Vector3 m_vecFirstPos;
    float m_fEndLine;


    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        m_vecFirstPos = transform.position;
        m_bFly = true;

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
    }

    void SetScript(bool bOn)
    {
        MoveFlyScript tScript = GetComponent("MoveFlyScript") as MoveFlyScript;
        tScript.enabled = bOn;
    }

    void SetFlyHeight(float fHeight)
    {
        // A height of 0 falls back to 0.36 above the spawn y.
        if(fHeight == 0)
            fHeight = 0.36f;
        m_fUpY = m_vecFirstPos.y + fHeight;
    }

    void SetSpeed(float fSpeed)
    {
        m_fSpeed = (transform.position.z - m_fEndLine) / fSpeed;
    }

    void Fly()
    {
        Vector3 vec = transform.position;
        // It climbs at the same rate used for forward travel. On passing m_fUpY it snaps to that
        // height, and forward travel starts on the next frame.
        vec.y += m_fSpeed * Time.deltaTime;
        if (m_fUpY < vec.y)
        {
            m_bFly = false;
            vec.y = m_fUpY;
        }
        transform.position = vec;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bFly)
        {
            Fly();
            return;
        }

        Vector3 vecMoveToPos = transform.position;
        vecMoveToPos.z -= m_fSpeed * Time.deltaTime;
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
