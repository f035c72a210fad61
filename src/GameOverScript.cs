/*
 * On a left click, casts a ray from the main camera through the mouse and loads the mission scene
 * for Button_Quit or the configured game scene for Button_Retry.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			RaycastHit hit;
			Vector3 currentPos = Input.mousePosition;
			Ray ray = Camera.mainCamera.ScreenPointToRay (currentPos);
			if (Physics.Raycast (ray, out hit))
			{
				if ("Button_Quit" == hit.collider.gameObject.name)
				{
					Application.LoadLevel("mission");
				}
				if ("Button_Retry" == hit.collider.gameObject.name)
				{
					Application.LoadLevel(GameSetting.instance.SCENE_GAME);
				}
			}
		}
	
	}
}
