using UnityEngine;

public class CrossHairScript : MonoBehaviour
{
	public Material						m_matShared;

	// Use this for initialization
	void Start ()
	{
		for (int i=0; i<transform.childCount; ++i)
		{
			GameObject obj = (GameObject)transform.GetChild(i).gameObject;
			// Assigning sharedMaterial makes all parts use one material instance, so a change to
			// it shows on every part.
			obj.renderer.sharedMaterial = m_matShared;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
