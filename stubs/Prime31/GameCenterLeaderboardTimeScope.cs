// Stand-in for Prime31's GameCenterLeaderboardTimeScope: the period a leaderboard shows.
public enum GameCenterLeaderboardTimeScope
{
	AllTime
}
