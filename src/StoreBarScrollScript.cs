/*
 * Finds fifteen numbered text and bar children at start; SetNum then shows only the pair at one
 * index and hides the rest, like a single-position indicator.
 */
using UnityEngine;

public class StoreBarScrollScript : MonoBehaviour 
{
	
	const int MAX_BARSCROLL = 15; 
	
	GameObject[] m_arrTextScroll = new GameObject[MAX_BARSCROLL];
	
	GameObject[] m_arrOnBarScroll = new GameObject[MAX_BARSCROLL];
		
	// Use this for initialization
	void Start () 
	{
		for(int i = 0; i < MAX_BARSCROLL; i++)
		{
			m_arrTextScroll[i] = transform.FindChild("Text_NumMp" + i.ToString()).gameObject;
			m_arrOnBarScroll[i] = transform.FindChild("UI_bar_scroll" + i.ToString()).gameObject;
		}
	}

	void SetNum(int iSet)
	{
		// Out-of-range values clamp: -3 shows index 0 and 20 shows index 14.
		if(0 >= iSet)
			iSet = 0;
	
		if( m_arrTextScroll.Length <= iSet )
			iSet = m_arrTextScroll.Length - 1;
		
		// Each loop leaves exactly one renderer enabled in its array.
		for(int i = 0; i < m_arrTextScroll.Length; i++)
		{
			if( i == iSet )
			{
				m_arrTextScroll[i].renderer.enabled = true;
			}
			else
			{
				m_arrTextScroll[i].renderer.enabled = false;
			}
		}
		
		for(int i = 0; i < m_arrOnBarScroll.Length; i++)
		{
			if( i == iSet )
			{
				m_arrOnBarScroll[i].renderer.enabled = true;
			}
			else
			{
				m_arrOnBarScroll[i].renderer.enabled = false;
			}
		}
	}
}
