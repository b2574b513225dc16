// Stand-in for the engine's analytics service (UnityEngine.Analytics): custom events are logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("Analytics.CustomEvent " + customEventName + " {" + data + "}");
        }
    }
}
