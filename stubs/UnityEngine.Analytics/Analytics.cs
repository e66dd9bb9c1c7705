// Stand-in for UnityEngine.Analytics: CustomEvent checks the event as Unity's service would (a
// name, at most 10 parameters) and logs it instead of sending it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        TooManyItems,
        InvalidData
    }

    public static class Analytics
    {
        private const int MaxParameters = 10;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
            {
                return AnalyticsResult.InvalidData;
            }
            if (eventData != null && eventData.Count > MaxParameters)
            {
                return AnalyticsResult.TooManyItems;
            }
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics event '" + customEventName + "' {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
