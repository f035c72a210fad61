// Stand-in for Prime31's GameCenterLeaderboard: one Game Center leaderboard (the game reads none of it).
public class GameCenterLeaderboard
{
}
