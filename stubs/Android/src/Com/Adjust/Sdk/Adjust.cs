// Stand-in for the Adjust SDK (Com.Adjust.Sdk): it prints each call, and each event with its
// callback parameters and revenue.
using System;
using System.Collections.Generic;

namespace Com.Adjust.Sdk
{
    public class AdjustConfig : Java.Lang.Object
    {
        public const string EnvironmentProduction = "production";

        /// <summary>
        /// The context is ignored in this stub, while the Adjust SDK keeps it to reach the app.
        /// </summary>
        public AdjustConfig(global::Android.Content.Context context, string appToken, string environment)
        {
            AppToken = appToken;
            Environment = environment;
        }

        internal string AppToken { get; }
        internal string Environment { get; }
    }

    public class AdjustEvent : Java.Lang.Object
    {
        readonly string token;
        readonly List<string> parameters = new List<string>();
        string revenue = string.Empty;

        public AdjustEvent(string eventToken)
        {
            token = eventToken;
        }

        public void AddCallbackParameter(string key, string value) => parameters.Add($"{key}={value}");

        public void SetRevenue(double revenue, string currency) => this.revenue = $" revenue={revenue} {currency}";

        public override string ToString() => $"{token} {string.Join(" ", parameters)}{revenue}";
    }

    public static class Adjust
    {
        public static void OnCreate(AdjustConfig config) => Console.WriteLine($"[adjust] start {config.AppToken} {config.Environment}");

        public static void TrackEvent(AdjustEvent adjustEvent) => Console.WriteLine($"[adjust] event {adjustEvent}");

        public static void OnResume() => Console.WriteLine("[adjust] resume");

        public static void OnPause() => Console.WriteLine("[adjust] pause");

        public static void AppWillOpenUrl(global::Android.Net.Uri url) => Console.WriteLine($"[adjust] open url {url}");
    }
}
