/*
 * Homing projectile: each frame it steps toward a target object and, once within 2 units, makes
 * the target's FpsManagerScript take damage, shake and play a bomb sound, then tears itself down.
 * It can also be shot down, since each Damage call spends one point of m_iEnergy and the call that
 * reaches zero runs the same teardown. SetTarget must arrive before Start, because Start's
 * SetSpeed reads the target's position.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour
{
    GameObject m_objTarget; //타겟
    FpsManagerScript m_sFpsManager;
    float m_fSpeed; //이동속도
    public float m_fMissileTime = 2;
    float m_fDistanceUp; //위로 날라가는거리
    bool m_bUp;
    float m_fUpY;
    float m_fUpSpeed;
    float m_fSideSpeed;
    Vector3 m_vecFirstPos;
    public AudioClip m_sndDestroy;
    float m_fAttack;
    public int m_iEnergy;
    ParticleEmitter m_pMissionExplosion;

	// Use this for initialization
    void Start()
    {
        m_fDistanceUp = 0.1f;
        if (animation)
            animation.Play();

        m_bUp = false;
        SetSpeed(m_fMissileTime);

        m_pMissionExplosion = transform.FindChild("MissileExplosion").gameObject.GetComponent<ParticleEmitter>();
        m_pMissionExplosion.emit = false;
        
    }
    void SetAttack(float fAttack)
    {
        m_fAttack = fAttack;
    }

    void SetTarget(GameObject objTarget)
    {
        m_objTarget = objTarget;
        m_sFpsManager = m_objTarget.GetComponent<FpsManagerScript>();

        m_fUpY = m_objTarget.transform.position.y + m_fDistanceUp;
    }
    void SetSpeed(float fSpeed)
    {
        // These are rates that cover the gap in the given seconds; for example, missile z 10,
        // target z 2 and time 2 give 4 units per second.
        m_fSpeed = (transform.position.z - m_objTarget.transform.position.z) / fSpeed;

        m_fSideSpeed = transform.position.x / fSpeed;
        m_fUpSpeed = m_fDistanceUp * 2 / fSpeed;
    }

    void SetScript(bool bOn)
    {
        MissileScript tScript = GetComponent("MissileScript") as MissileScript;
        tScript.enabled = bOn;
    }

    void Damage()
    {
        m_iEnergy--;

        audio.clip = m_sndDestroy;
        audio.Play();
        if (0 >= m_iEnergy)
            Destroy();
    }

    void Destroy()
    {
        if (m_pMissionExplosion)
            m_pMissionExplosion.emit = true;
        SetScript(false);
        renderer.enabled = false;
        gameObject.layer = 2;
        // This two-argument call goes to UnityEngine.Object.Destroy. The 1 second delay lets the
        // explosion play while the missile is already hidden and on the Ignore Raycast layer.
        Destroy(gameObject, 1); //1초후에 파괴..
    }

	// Update is called once per frame
    void Update()
    {
        Vector3 vec = m_objTarget.transform.position;
        // The step is a fixed 0.2 units per frame and is not scaled by Time.deltaTime.
        transform.position = Vector3.MoveTowards(transform.position, vec, 5 * 0.04f);

        // Destroy disables this script, so the hit is reported only once.
        if (2 > Vector3.Magnitude(transform.position - m_objTarget.transform.position))
        {
            m_sFpsManager.Damage(m_fAttack, transform.position, ZOMBIEGROUP.ZOMBIE_BASE);
            m_sFpsManager.BombShake();
            m_sFpsManager.SoundBomb();
            Destroy();
        }


    }
	
}
