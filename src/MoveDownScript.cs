using UnityEngine;

public class MoveDownScript : MonoBehaviour
{
    bool m_bDown;
    float m_fSpeed; //이동속도
    float m_fHeight; //높이
    bool m_bAttack; //공격방향
    float m_fWaitTime; //기다리는 시간
    float m_fTime;
    float m_fVerticalSpeed;
    float m_fEndLine;

    // Use this for initialization
    void Start()
    {
    }

    void OnStart()
    {
        m_bDown = false;
        m_bAttack = false;

        Vector3 vec = transform.position;
        // Remembers the landing height, then lifts the object 2 units above it, placed straight
        // onto the end line.
        m_fHeight = vec.y;

        ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
        m_fEndLine = tScript.END_ZOMBIE_LINE;
        vec.z = m_fEndLine;
        vec.y = m_fHeight + 2;
        transform.position = vec;
        m_fTime = 0;
        m_fVerticalSpeed = 0;
    }

    void SetScript(bool bOn)
    {
        MoveDownScript tScript = GetComponent("MoveDownScript") as MoveDownScript;
        tScript.enabled = bOn;
    }

    void SetSpeed(float fSpeed)
    {
        // The value passed in is used as a wait time, not as a speed.
        m_fWaitTime = fSpeed;
    }

    void Down()
    {
        // Acceleration of 3 units per second squared, pulling downward.
        m_fVerticalSpeed -= Time.deltaTime * 3f;
        transform.Translate(new Vector3(0, m_fVerticalSpeed) * Time.deltaTime);
        if (transform.position.y < m_fHeight)
        {
            // Snaps back to the landing height where it fell, in world space as the check above.
            Vector3 vec = transform.position;
            vec.y = m_fHeight;
            transform.position = vec;
            m_bDown = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_bDown)
        {
            Down();
            return;
        }

        // The timer starts only after landing.
        m_fTime += Time.deltaTime;
        if (m_fWaitTime < m_fTime)
        {
        }
    }

}
