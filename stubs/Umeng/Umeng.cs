// Stand-in for the Umeng analytics SDK: prints each event it is given; nothing is sent.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Console.WriteLine("analytics: start " + channelId); }
        public static void Event(string eventId, string label) { Console.WriteLine("analytics: event " + eventId + " " + label); }
    }

    public static class GA
    {
        public enum PaySource { 电信 = 1 }
        /// <summary>
        /// Prints only cash and item; source, amount and price, which the SDK reports, are dropped.
        /// </summary>
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { Console.WriteLine("analytics: pay " + cash + " " + item); }
        public static void StartLevel(string level) { Console.WriteLine("analytics: start level " + level); }
        public static void FinishLevel(string level) { Console.WriteLine("analytics: finish level " + level); }
        public static void FailLevel(string level) { Console.WriteLine("analytics: fail level " + level); }
    }
}
