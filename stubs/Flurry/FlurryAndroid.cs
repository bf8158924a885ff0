// Stand-in for FlurryAndroid (Flurry analytics plug-in): every call is logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    /// <summary>
    /// Only logs; no Flurry session is started and no event is sent anywhere.
    /// </summary>
    public static void onStartSession(string apiKey, bool enableTestAds, bool enableLogging) { Debug.Log("Flurry session " + apiKey); }

    public static void logEvent(string eventName, bool isTimed) { Debug.Log("Flurry event " + eventName + (isTimed ? " (timed)" : "")); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        Debug.Log("Flurry event " + eventName + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)) + (isTimed ? " (timed)" : ""));
    }

    public static void endTimedEvent(string eventName) { Debug.Log("Flurry end " + eventName); }
}
