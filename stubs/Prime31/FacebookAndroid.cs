// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid). There is no session: a
// log-in ends in FacebookManager.loginFailedEvent and a dialog in dialogFailedWithErrorEvent.
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	public static bool isSessionValid()
	{
		return false;
	}

	public static void login()
	{
		Debug.Log( "FacebookAndroid.login: not signed in" );
		FacebookManager.RaiseLoginFailed( "Facebook login is not available" );
	}

	public static void showDialog( string dialogType, Dictionary<string, string> options )
	{
		Debug.Log( "FacebookAndroid.showDialog: " + dialogType );
		FacebookManager.RaiseDialogFailedWithError( "Facebook session is not valid" );
	}
}
