// Stands in for Firebase Analytics (Firebase.Analytics): keeps the events it was sent.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<(string name, string parameter, object value)> Events = new List<(string, string, object)>();

        static FirebaseAnalytics()
        {
            UnityStandIn.Host.Resetting += () => Events.Clear();
        }

        /// <summary>
        /// Only appends to Events, while Firebase's LogEvent reports the event to Analytics.
        /// </summary>
        public static void LogEvent(string name, string parameterName, string parameterValue) { Events.Add((name, parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, int parameterValue) { Events.Add((name, parameterName, parameterValue)); }
    }
}
