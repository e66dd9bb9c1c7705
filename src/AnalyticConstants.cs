/*
 * Analytics for the challenge map: its opening and each challenge level played.
 */
public class AnalyticConstants
{
	public static void InitalCalls()
	{
		GameAnalyticsManager.SendCustomEvent("challenge:map:" + GameConstants.getUnlockChallange());
	}

	public static void UpdateAnalytics()
	{
		GameAnalyticsManager.SendCustomEvent("challenge:level", string.Empty + GameConstants.MapLevelNo);
	}
}
