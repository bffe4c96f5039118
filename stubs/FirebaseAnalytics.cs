// Stand-in for Firebase Analytics: a plain one that sends nothing and prints one line a call.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Console.WriteLine("FirebaseAnalytics.LogEvent " + name); }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Console.WriteLine("FirebaseAnalytics.SetCurrentScreen " + screenName + " " + screenClass);
        }
    }
}
