// Stand-in for the game's analytics plug-in (AnalyticsManager): it reports the ad-load state, the
// ad codes shown and rewarded-video outcomes as analytics events, which are logged here.
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager : GenericSingletonClass<AnalyticsManager>
{
#pragma warning disable CS8981 // the game names this enum in lower case
    public enum rewardedstate
    {
        DoubleCoins
    }
#pragma warning restore CS8981

    public void AdsLoadStatus(string status)
    {
        Analytics.CustomEvent("AdsLoadStatus", new Dictionary<string, object> { { "status", status } });
    }

    public void otherads(int adCode)
    {
        Analytics.CustomEvent("otherads", new Dictionary<string, object> { { "adCode", adCode } });
    }

    public void rewarded_watch(rewardedstate state, int level, int match)
    {
        Analytics.CustomEvent("rewarded_watch", new Dictionary<string, object>
        {
            { "state", state.ToString() },
            { "level", level },
            { "match", match }
        });
    }
}
