// Stand-in for Prime31's Twitter plug-in for Android (TwitterAndroid). No one is signed in: a log-in
// ends in TwitterManager.loginFailedEvent and a post in TwitterManager.requestDidFailEvent.
using UnityEngine;

public static class TwitterAndroid
{
	public static bool isLoggedIn()
	{
		return false;
	}

	public static void showLoginDialog()
	{
		Debug.Log( "TwitterAndroid.showLoginDialog: not signed in" );
		TwitterManager.RaiseLoginFailed( "Twitter login is not available" );
	}

	public static void postStatusUpdate( string status )
	{
		Debug.Log( "TwitterAndroid.postStatusUpdate: " + status );
		TwitterManager.RaiseRequestDidFail( "Twitter user is not logged in" );
	}
}
