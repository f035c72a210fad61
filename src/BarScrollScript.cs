using UnityEngine;

public class BarScrollScript : MonoBehaviour 
{ 	//0부터 시작
	public GameObject[] m_arrTextScroll;
	public GameObject[] m_arrOnBarScroll;

	//4가지 텍스쳐를 하고 있는지에 대해
	private void SetNum(int iSet)
	{
		// Clamps into range first, so any out-of-range value still lights exactly one entry: the
		// first or the last.
		if(0 >= iSet)		iSet = 0;
		if(m_arrTextScroll.Length <= iSet)		iSet = m_arrTextScroll.Length-1;

		//텍스트 보여주기, 보여줄것만 보여주고 나머진 렌더 false
		for(int i = 0; i < m_arrTextScroll.Length; ++i)
		{
			if(i == iSet)
			{
				// Only the clamped index is shown; every other entry is hidden each call.
				m_arrTextScroll[i].renderer.enabled = true;
			}
			else
			{
				m_arrTextScroll[i].renderer.enabled = false;
			}
		}

		//온바
		for(int i = 0; i < m_arrOnBarScroll.Length; ++i)
		{
			if(i == iSet)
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
