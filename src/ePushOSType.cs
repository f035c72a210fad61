/// <summary>
/// Push OS kinds: Invalid is -1, IOS is 0, Android is 1, Both is 2 and Count is 3.
/// </summary>
public enum ePushOSType
{
	ePushOSType_Invalid = -1,
	ePushOSType_IOS,
	ePushOSType_Android,
	ePushOSType_Both,
	ePushOSType_Count
}
