/*
 * A pickup that starts inert: Start switches off this component and its collider until
 * SetScript(true) turns them on. After that, Update drops it one unit per second and stops it at y
 * = -0.5, and Damage removes it and sends UpHp to the hitter.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour 
{
    bool m_bDown = false;
    float m_fHeight = -0.5f;

	void Start () 
    {
        SetScript(false);
	}

	void SetScript( bool bOn )
    {
        ItemScript _script = GetComponent("ItemScript") as ItemScript;
        _script.enabled = bOn;
        m_bDown         = bOn;

        collider.enabled = bOn;
    }

    void Damage( GameObject objTarget )
    {
        Destroy(gameObject);
        objTarget.SendMessage("UpHp");
    }

    void DownMove()
    {
        if (m_bDown == true)
        {
            Vector3 pos = transform.position;

            pos.y -= Time.deltaTime;

            if (m_fHeight > pos.y)
            {
                pos.y = m_fHeight;
                m_bDown = false;
            }

            transform.position = pos;
        }
    }
	
	void Update () 
    {
        DownMove();
	}


}
