/*
 * Show and Hide switch the renderer of this object and of every active descendant that has one, so
 * a whole UI branch appears or disappears while its objects stay active.
 */
using UnityEngine;

public class SimUiScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Show()
	{	
		Transform[] trChildren = gameObject.GetComponentsInChildren<Transform>();

		foreach( Transform Child in trChildren )
		{
			if(( null != Child.gameObject.renderer ))
			{
				Child.gameObject.renderer.enabled = true;
			}
		}
	}
	
	void Hide()
	{
		Transform[] trChildren = gameObject.GetComponentsInChildren<Transform>();

		foreach( Transform Child in trChildren )
		{
			if(( null != Child.gameObject.renderer ))
			{
				Child.gameObject.renderer.enabled = false;
			}
		}
	}
}
