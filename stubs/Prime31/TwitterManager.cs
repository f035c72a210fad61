// Stand-in for Prime31's TwitterManager: the events the Twitter plug-in raises. The Raise methods
// fire them (TwitterAndroid raises only the failures; a success comes only from a test).
using System;

public static class TwitterManager
{
	// Fired when a log-in fails, with the error
	public static event Action<string> loginFailedEvent;

	// Fired when a request (a post) finishes, with the reply
	public static event Action<object> requestDidFinishEvent;

	// Fired when a request fails, with the error
	public static event Action<string> requestDidFailEvent;

	// Fired when the tweet sheet closes, true when the tweet was sent
	public static event Action<bool> tweetSheetCompletedEvent;

	public static void RaiseLoginFailed( string error )
	{
		if( loginFailedEvent != null )
			loginFailedEvent( error );
	}

	public static void RaiseRequestDidFinish( object result )
	{
		if( requestDidFinishEvent != null )
			requestDidFinishEvent( result );
	}

	public static void RaiseRequestDidFail( string error )
	{
		if( requestDidFailEvent != null )
			requestDidFailEvent( error );
	}
}
