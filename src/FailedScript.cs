/*
 * Shows the mission-failure result, then leaves the scene. OnStart creates a result prefab chosen
 * by game mode, at most once per component.
 */
using UnityEngine;

public class FailedScript : MonoBehaviour
{
	private GameObject					m_objResult;

	private bool						m_bEnd;
	private bool						m_bUpgrade;

	// Use this for initialization
	void Start ()
	{
	}
	public void OnStart()
	{
		m_bEnd = true;

		if (null == m_objResult)
		{
			if (GAMEMODE.GAME_HELLGATE == ZombieManagerScript.GameMode)
			{
				m_objResult = (GameObject)Instantiate(Resources.Load("Game/HellGateOver"));
			}
			else
			{
				m_objResult = (GameObject)Instantiate(Resources.Load("Game/Failed/Failed"));
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// m_bEnd is set only by OnStart, and the check short-circuits, so m_objResult is read only
		// after OnStart; the rest runs once, when the result animation stops.
		if (true == m_bEnd && false == m_objResult.animation.isPlaying)
		{
			m_bEnd = false;
			GameManager.instance.MissionPlayCount++;
			if (GAMEMODE.GAME_HELLWAVE == ZombieManagerScript.GameMode)
			{
				Application.LoadLevel("ResultBossRush");
				GameManager.instance.m_bBossRushFailed = true;
			}
			else if (GAMEMODE.GAME_HELLGATE == ZombieManagerScript.GameMode)
			{
			}
			else
			{
				GameManager.instance.m_bMissionFailed = true;
				Application.LoadLevel("store");
			}
		}
	}
}
