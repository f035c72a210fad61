// Stand-in for Prime31's GameCenterManager: the events the Game Center plug-in raises when its data
// is loaded. Nothing raises them here (no player is signed in).
using System;
using System.Collections.Generic;

public static class GameCenterManager
{
	// Fired with the leaderboards of the game
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;

	// Fired with the achievements of the game
	public static event Action<List<GameCenterAchievementMetadata>> achievementMetadataLoaded;
}
