// Stand-in for Mono.Android's Android.Util.Log: each entry is printed as one line,
// "[log] E/tag: message", with only the first line of a longer message.
using System;

namespace Android.Util
{
    public static class Log
    {
        public static void Error(string tag, string msg) => Print("E", tag, msg);

        public static void Info(string tag, string msg) => Print("I", tag, msg);

        public static void Warn(string tag, string msg) => Print("W", tag, msg);

        static void Print(string level, string tag, string msg) => Console.WriteLine($"[log] {level}/{tag}: {msg?.Split('\n')[0].TrimEnd()}");
    }
}
