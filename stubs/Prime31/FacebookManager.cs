// Stand-in for Prime31's FacebookManager: the events the Facebook plug-in raises. The Raise methods
// fire them (FacebookAndroid raises only the failures; a success comes only from a test).
using System;

public static class FacebookManager
{
	// Fired when a log-in fails, with the error
	public static event Action<string> loginFailedEvent;

	// Fired when a dialog (a feed post) completes, with the url it returned
	public static event Action<string> dialogCompletedWithUrlEvent;

	// Fired when a dialog fails, with the error
	public static event Action<string> dialogFailedWithErrorEvent;

	// Fired when the share composer closes, true when the post was made
	public static event Action<bool> facebookComposerCompletedEvent;

	public static void RaiseLoginFailed( string error )
	{
		if( loginFailedEvent != null )
			loginFailedEvent( error );
	}

	public static void RaiseDialogCompletedWithUrl( string url )
	{
		if( dialogCompletedWithUrlEvent != null )
			dialogCompletedWithUrlEvent( url );
	}

	public static void RaiseDialogFailedWithError( string error )
	{
		if( dialogFailedWithErrorEvent != null )
			dialogFailedWithErrorEvent( error );
	}

	public static void RaiseFacebookComposerCompleted( bool succeed )
	{
		if( facebookComposerCompletedEvent != null )
			facebookComposerCompletedEvent( succeed );
	}
}
