// Stand-in for Prime31's GameCenterManager: the events the Game Center plug-in raises when its data
// is loaded. Only a test raises them (no player is signed in).
using System;
using System.Collections.Generic;

public static class GameCenterManager
{
	// Fired with the leaderboards of the game
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;

	// Fired with the achievements of the game
	public static event Action<List<GameCenterAchievementMetadata>> achievementMetadataLoaded;

	public static void RaiseCategoriesLoaded( List<GameCenterLeaderboard> leaderboards )
	{
		if( categoriesLoaded != null )
			categoriesLoaded( leaderboards );
	}

	public static void RaiseAchievementMetadataLoaded( List<GameCenterAchievementMetadata> achievementMetadata )
	{
		if( achievementMetadataLoaded != null )
			achievementMetadataLoaded( achievementMetadata );
	}
}
