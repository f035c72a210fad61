using UnityEngine;

public class ZombieSoulScript : MonoBehaviour
{
    private Vector3 vTarget;
	// Use this for initialization
    void Start() {
    }
    void SetTarget(Vector3 vPos)
    {
        vTarget = vPos;
    }
	
	// Update is called once per frame
	void Update () {

        // Steps up to 20.2 units a frame regardless of frame time, then removes itself once within
        // 2 units of the target.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, vTarget, 20.2f);
        if (2 > Vector3.Magnitude(transform.localPosition - vTarget))
        {
            Destroy(gameObject);
        }
	}
}
