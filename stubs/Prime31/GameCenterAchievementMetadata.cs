// Stand-in for Prime31's GameCenterAchievementMetadata: one Game Center achievement's description
// (the game reads none of it).
public class GameCenterAchievementMetadata
{
}
