// Stand-in for Android Native's Google Analytics bridge (AndroidGoogleAnalytics): the views sent
// are logged.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void SendView( string appScreen )
	{
		Debug.Log( "AndroidGoogleAnalytics.SendView: " + appScreen );
	}
}
