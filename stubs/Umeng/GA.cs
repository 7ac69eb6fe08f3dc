// Stand-in for the Umeng game analytics SDK (Umeng.GA): nothing is sent anywhere; each call is
// recorded in Umeng.Analytics.Recorded, in the format described in Analytics.cs.
namespace Umeng
{
    public static class GA
    {
        /// <summary>Where a payment came from. src only uses AppStore.</summary>
        public enum PaySource
        {
            AppStore,
        }

        public static void StartLevel(string level)
        {
            Analytics.Record("StartLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Analytics.Record("FinishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Analytics.Record("FailLevel", level);
        }

        public static void SetUserLevel(int level)
        {
            Analytics.Record("SetUserLevel", level);
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Analytics.Record("Pay", cash, source, item, amount, price);
        }
    }
}
