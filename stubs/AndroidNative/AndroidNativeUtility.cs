// Stand-in for Android Native's AndroidNativeUtility: reports installed packages through
// OnFoundPackage. Nothing is installed here, so only a test raises it (RaiseFoundPackage).
using System;

public class AndroidNativeUtility : SA_Singleton<AndroidNativeUtility>
{
	// Fired with the name of a package found on the device
	public event Action<string> OnFoundPackage;

	public void RaiseFoundPackage( string packageName )
	{
		if( OnFoundPackage != null )
			OnFoundPackage( packageName );
	}
}
