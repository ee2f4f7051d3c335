// Stand-in for UnityEngine.Analytics: custom events are written to the log.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // stand-in: filled in later
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return AnalyticsResult.Ok;
        }
    }

    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled
    }
}
