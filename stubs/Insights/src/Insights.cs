// Stand-in for the Xamarin.Insights crash reporting SDK: it prints what it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin
{
    public static class Insights
    {
        public enum Severity { Warning, Error, Critical }

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// This only marks the SDK as initialized and prints the key, ignoring the context and
        /// blockOnStartupCrashes, which the real SDK uses.
        /// </summary>
        public static void Initialize(string apiKey, object appContext, bool blockOnStartupCrashes)
        {
            IsInitialized = true;
            Console.WriteLine($"[insights] initialize {apiKey}");
        }

        public static void Identify(string uid, IDictionary<string, string> table)
        {
            Console.WriteLine($"[insights] identify {uid} {string.Join(" ", table.Select(kv => kv.Key + "=" + kv.Value))}");
        }

        public static void Report(Exception exception, Severity severity)
        {
            Console.WriteLine($"[insights] report {severity}: {exception.GetType().Name}: {exception.Message.Split('\n')[0]}");
        }
    }
}
