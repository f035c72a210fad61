/*
 * Grows a target object's x and y scale to 1.5 over about one second, then loads the "Sim" scene.
 */
using UnityEngine;

public class SelectEndScript : MonoBehaviour {

	private GameObject m_objTargetGun;

    private bool m_bScale;
    private float m_fSpeed;

	// Use this for initialization
	void Start ()
    {
	}

    private void SetGun(GameObject objTargetGun)
    {
        m_objTargetGun = objTargetGun;
        
    }

    public void OnStart()
    {
        m_bScale = true;
        // The gap to 1.5 is covered in one second: x 0.5 gives speed 1.0. The target must be set
        // through SetGun first.
        float fSub = 1.5f - m_objTargetGun.transform.localScale.x;
        m_fSpeed = fSub / 1f;        
    }

    private void EndComplete()
    {
        Application.LoadLevel("Sim");
    }

	// Update is called once per frame
	void Update ()
    {
        if(m_bScale)
        {
            Vector3 vScale = m_objTargetGun.transform.localScale;
            vScale.x += m_fSpeed * Time.deltaTime;
            vScale.y += m_fSpeed * Time.deltaTime;
            // Once x passes 1.5, both axes clamp to 1.5 and growth stops, so the scene load runs
            // once.
            if(1.5f < vScale.x)//스케일이 커졌따면
            {
                vScale.x = 1.5f;
                vScale.y = 1.5f;
                m_bScale = false;
                EndComplete();//완료되었다면,
            }
            m_objTargetGun.transform.localScale = vScale;
        }
	}
}
