// Stand-in for Prime31's Etcetera plug-in for Android (EtceteraAndroid): native alerts, e-mail
// composer, web view, gallery and progress dialogs. Nothing is shown; the calls are logged, and an
// alert answers at once through EtceteraAndroidManager.alertButtonClickedEvent.
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>
	/// The button label the next alerts answer with, set by the host or a test; null answers with
	/// the alert's first (positive) button.
	/// </summary>
	public static string NextAlertButton = null;

	// The message of the last alert asked for.
	public static string LastAlertMessage;

	public static void showAlert( string title, string message, string positiveButton )
	{
		showAlert( title, message, positiveButton, null );
	}

	public static void showAlert( string title, string message, string positiveButton, string negativeButton )
	{
		LastAlertMessage = message;
		string button = NextAlertButton != null ? NextAlertButton : positiveButton;
		Debug.Log( "EtceteraAndroid.showAlert: " + title + " / " + message + " -> " + button );
		EtceteraAndroidManager.RaiseAlertButtonClicked( button );
	}

	public static void showEmailComposer( string toAddress, string subject, string text, bool isHTML )
	{
		Debug.Log( "EtceteraAndroid.showEmailComposer: " + toAddress + " / " + subject );
	}

	public static void showWebView( string url )
	{
		Debug.Log( "EtceteraAndroid.showWebView: " + url );
	}

	/// <summary>
	/// There is no photo gallery here, so nothing is saved.
	/// </summary>
	public static bool saveImageToGallery( string pathToPhoto, string title )
	{
		Debug.Log( "EtceteraAndroid.saveImageToGallery: " + pathToPhoto + " (no gallery)" );
		return false;
	}

	public static void showProgressDialog( string title, string message )
	{
		Debug.Log( "EtceteraAndroid.showProgressDialog: " + title + " / " + message );
	}

	public static void hideProgressDialog()
	{
		Debug.Log( "EtceteraAndroid.hideProgressDialog" );
	}
}
