// Stand-in for Android Native's Google Cloud Messaging service (GoogleCloudMessageService). There is
// no push service here: registration fails at once through the "cloud_message_service_registration_failed"
// event; only a test registers a device (RaiseRegistrationReceived).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	private const string REGISTRATION_FAILED = "cloud_message_service_registration_failed";
	private const string REGISTRATION_RECEIVED = "cloud_message_service_registration_recived";

	private Dictionary<string, List<Action>> m_listeners = new Dictionary<string, List<Action>>();

	// The id the push service gave this device; null until registered
	public string registrationId { get; private set; }

	public void addEventListener( string eventName, Action callback )
	{
		if( !m_listeners.ContainsKey( eventName ) )
			m_listeners.Add( eventName, new List<Action>() );
		m_listeners[eventName].Add( callback );
	}

	public void RgisterDevice()
	{
		Debug.Log( "GoogleCloudMessageService.RgisterDevice: no push service, registration failed" );
		dispatch( REGISTRATION_FAILED );
	}

	public void RaiseRegistrationReceived( string regId )
	{
		registrationId = regId;
		dispatch( REGISTRATION_RECEIVED );
	}

	private void dispatch( string eventName )
	{
		if( !m_listeners.ContainsKey( eventName ) )
			return;
		foreach( Action callback in m_listeners[eventName].ToArray() )
			callback();
	}
}
