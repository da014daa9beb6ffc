// Stand-in for Mono.Android's Android.Util.Log: log lines are printed as "[log] E/tag: message".
using System;

namespace Android.Util
{
    public static class Log
    {
        public static void Error(string tag, string msg) => Console.WriteLine($"[log] E/{tag}: {msg}");

        public static void Info(string tag, string msg) => Console.WriteLine($"[log] I/{tag}: {msg}");

        public static void Warn(string tag, string msg) => Console.WriteLine($"[log] W/{tag}: {msg}");
    }
}
