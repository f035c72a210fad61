using UnityEngine;

/// <summary>
/// Steps of the tutorial stage. ZombieManagerScript starts it with TUTORIAL_START when the first
/// zombies come and moves it one step on each time a group of zombies is cleared. The game scene
/// turns the player's controls (FpsManagerScript) off for the tutorial; they come back on once it
/// starts.
/// </summary>
public class TutorialScript : MonoBehaviour
{
	public TUTORIAL m_eState = TUTORIAL.TUTORIAL_NON;

	public void SetState(TUTORIAL eState)
	{
		m_eState = eState;
		if(TUTORIAL.TUTORIAL_NON != m_eState)
		{
			FpsManagerScript fpsManager = FindObjectOfType(typeof(FpsManagerScript)) as FpsManagerScript;
			fpsManager.enabled = true;
		}
	}

	/// <summary>
	/// Steps run from TUTORIAL_START to TUTORIAL_FIGHT and stay there; the reactions are not steps.
	/// </summary>
	public void NextState()
	{
		if(TUTORIAL.TUTORIAL_FIGHT > m_eState)
		{
			SetState(m_eState + 1);
		}
	}
}
