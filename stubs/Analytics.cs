// Stand-in for UnityEngine.Cloud.Analytics (Unity Analytics SDK): nothing is sent anywhere; each call
// prints one event line and custom events are recorded so tests can read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        /// <summary>Every custom event so far, in order: name and a copy of its data.</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events =
            new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void StartSDK(string projectId)
        {
            Host.Log("analytics: sdk started " + projectId);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            IDictionary<string, object> copy = eventData == null
                ? new Dictionary<string, object>()
                : new Dictionary<string, object>(eventData);
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, copy));
            string fields = string.Join(", ", copy.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            Host.Log("analytics: " + customEventName + " {" + fields + "}");
        }

        /// <summary>Forgets the recorded events (the host calls this between tests).</summary>
        internal static void Reset()
        {
            Events.Clear();
        }
    }
}
