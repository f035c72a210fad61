/*
 * Hides the target's renderer on Awake; SetView with a nonzero value shows it again, and
 * SetView(0) hides it.
 */
using UnityEngine;

public class RenderScript : MonoBehaviour {

    public GameObject target;
	void Awake()
    {
	    target.renderer.enabled = false;
    }

    void SetView(int iRender)
    {
        target.renderer.enabled = System.Convert.ToBoolean(iRender);
    }
}
