/*
 * Fades the camera in from the start color over 1.5 s when the scene starts; StarNextLevel fades
 * back out over 0.3 s while it loads the named scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class StoreCameraScript : MonoBehaviour 
{
	void FadeIn()
	{
		CameraFade cameraFade = GetComponent<CameraFade>();
		cameraFade.SetScreenOverlayColor( GameSetting.instance.FADE_START );
		cameraFade.StartFade(GameSetting.instance.FADE_END, 1.5f);
	}
	
	void StarNextLevel( string strNextScene )
	{
		// Only the "Select" scene first calls ProgressLoad on the shared settings.
		if( strNextScene == "Select" )
		{
			GameSetting.instance.ProgressLoad();
		}
		
		StartCoroutine( NextLevel( strNextScene ) );
	}
	
	protected IEnumerator NextLevel( string strScene )
	{
		CameraFade m_sFade = GetComponent<CameraFade>();
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
		
		AsyncOperation async = Application.LoadLevelAsync(strScene);
		
		yield return async;
	}
	
	// Use this for initialization
	void Start () 
	{
		FadeIn();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
