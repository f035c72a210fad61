// Stand-in for Prime31's EtceteraAndroidManager: the events the Etcetera plug-in raises when a
// native alert is answered. EtceteraAndroid.showAlert fires alertButtonClickedEvent; no alert here
// closes without a button.
using System;

public static class EtceteraAndroidManager
{
	// Fired with the label of the button that closed an alert
	public static event Action<string> alertButtonClickedEvent;

	// Fired when an alert is closed without a button
	public static event Action alertCancelledEvent;

	public static void RaiseAlertButtonClicked( string positiveButton )
	{
		if( alertButtonClickedEvent != null )
			alertButtonClickedEvent( positiveButton );
	}
}
