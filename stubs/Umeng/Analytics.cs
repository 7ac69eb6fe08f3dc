// Stand-in for the Umeng analytics SDK (Umeng.Analytics): nothing is sent anywhere; each call is
// recorded in Analytics.Recorded for the host and the tests to read (and clear).
//
// Recorded format, one string per call: the method name, then each argument, separated by single
// spaces; numbers in the invariant culture, booleans as "true"/"false". Calls on Umeng.GA are
// recorded in the same list. For example:
//   "StartWithAppKeyAndChannelId YOUR_ANDROID_UMENG_APP_KEY googleplay"
//   "SetLogEnabled false"
//   "Event AddVideo"
//   "StartLevel 3"   "FinishLevel 3"   "FailLevel 3"   "SetUserLevel 12"
//   "Pay 4.99 AppStore item02 1 0"
// The last argument may itself hold spaces (the iOS channel is "App Store").
using System.Collections.Generic;
using System.Globalization;

namespace Umeng
{
    public static class Analytics
    {
        /// <summary>Host part, not Umeng API: every call made on Analytics and GA, oldest first.</summary>
        public static readonly List<string> Recorded = new List<string>();

        /// <summary>Host part: clears Recorded.</summary>
        public static void Reset() => Recorded.Clear();

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Record("StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Record("SetLogEnabled", value);
        }

        public static void Event(string eventId)
        {
            Record("Event", eventId);
        }

        internal static void Record(string method, params object[] args)
        {
            var parts = new List<string> { method };
            foreach (var arg in args)
                parts.Add(Format(arg));
            Recorded.Add(string.Join(" ", parts));
        }

        private static string Format(object arg)
        {
            if (arg == null)
                return "null";
            if (arg is bool b)
                return b ? "true" : "false";
            if (arg is double d)
                return d.ToString(CultureInfo.InvariantCulture);
            if (arg is int i)
                return i.ToString(CultureInfo.InvariantCulture);
            return arg.ToString();
        }
    }
}
