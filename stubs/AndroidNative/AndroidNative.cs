// Stand-in for Android Native's AndroidNative bridge: toasts and message boxes. Nothing is shown;
// the calls are logged.
using UnityEngine;

public static class AndroidNative
{
	public static void ShowToastNotification( string text, int duration )
	{
		Debug.Log( "AndroidNative.ShowToastNotification: " + text );
	}

	public static void showMessage( string title, string message, string ok )
	{
		Debug.Log( "AndroidNative.showMessage: " + title + " / " + message + " [" + ok + "]" );
	}
}
