// Stand-in for Firebase Analytics (Firebase.Analytics): events are printed, not sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Debug.Log("[Firebase] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
