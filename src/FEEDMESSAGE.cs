/// <summary>
/// Kinds of social feed posts; the value is the type of a row in Scripts/FacebookMessage.
/// </summary>
public enum FEEDMESSAGE
{
	FEED_MISSION = 0,
	FEED_GRADE = 1,
	FEED_GUNLEVEL = 2,
	FEED_MEDAL = 3,
	FEED_TROPHY = 4,
	FEED_SUPPLY = 5,
	FEED_HELL = 6,
	FEED_HELLGATE = 7
}
