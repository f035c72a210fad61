using UnityEngine;

/// <summary>
/// Holds one slot's 1-based stage number, which CreateStage sets through SendMessage.
/// </summary>
public class MissionScript : MonoBehaviour
{
	int	m_iStage;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void SetStage(int iStage)
	{
		m_iStage	= iStage;
	}

	/// <summary>
	/// Writes both the stage to play and the page restored on the next visit.
	/// </summary>
	public	void Pressed()
	{
		
		GameManager.instance.Stage		= m_iStage;
		GameManager.instance.LastStage	= m_iStage;
	}
	
	public int GetStage()
	{
		return m_iStage;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
