using UnityEngine;

/// <summary>
/// End of a cleared mission, on the game manager object: disabled while the mission runs;
/// FpsManagerScript enables it and calls OnStart when the last zombie falls. It counts the play and,
/// once the clear screen has shown for m_fEndTime seconds, loads the result scene.
/// </summary>
public class EndScript : MonoBehaviour
{
	public float	m_fEndTime = 3.0f;		// 클리어 화면을 보여주는 시간

	private float	m_fTime;

	public void OnStart()
	{
		m_fTime = 0.0f;
	}

	void Update()
	{
		m_fTime += Time.deltaTime;
		if(m_fEndTime <= m_fTime)
		{
			enabled = false;
			// A failed mission is counted by FailedScript; a cleared one is counted here.
			GameManager.instance.MissionPlayCount++;
			Application.LoadLevel("Result");
		}
	}
}
