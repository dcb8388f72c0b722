using Firebase.Analytics;

public static class MC_Firebase
{
    public static class MC_FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameter, string value)
        {
            FirebaseAnalytics.LogEvent(name, parameter, value);
        }

        public static void LogEvent(string name, string parameter, int value)
        {
            FirebaseAnalytics.LogEvent(name, parameter, value);
        }
    }
}
