// Stand-in for Prime31's Game Center plug-in (GameCenterBinding). No player is signed in, so nothing
// is loaded or shown; the calls are logged.
using UnityEngine;

public static class GameCenterBinding
{
	public static void retrieveAchievementMetadata()
	{
		Debug.Log( "GameCenterBinding.retrieveAchievementMetadata: not signed in" );
	}

	public static void showLeaderboardWithTimeScope( GameCenterLeaderboardTimeScope timeScope )
	{
		Debug.Log( "GameCenterBinding.showLeaderboardWithTimeScope: " + timeScope + " (not signed in)" );
	}
}
