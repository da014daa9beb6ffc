// Stand-in for Mono.Android's Android.OS: bundles, binders, the build, the process and storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public bool IsEmpty => map.Count == 0;

        public bool ContainsKey(string key) => map.ContainsKey(key);

        public object Get(string key) => map.GetValueOrDefault(key);

        public string GetString(string key) => Get(key) as string;

        public object GetParcelable(string key) => Get(key);

        public IList<string> GetStringArrayList(string key) => Get(key) as IList<string>;

        public void PutString(string key, string value) => map[key] = value;

        public void PutStringArrayList(string key, IList<string> value) => map[key] = value;

        internal void PutInt(string key, int value) => map[key] = new Java.Lang.Integer(value);

        internal void Put(string key, object value) => map[key] = value;

        internal Dictionary<string, string> Strings() => map.Where(e => e.Value is string).ToDictionary(e => e.Key, e => (string)e.Value);
    }

    public interface IBinder
    {
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
    }

    public static class Build
    {
        /// <summary>
        /// These are fixed values whatever machine runs the program. Android reports the device's
        /// own model and OS release.
        /// </summary>
        public static string Model => "Nexus 5";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Kitkat;
            public static string Release => "4.4.4";
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>
        /// The pid is ignored here and this process always exits. Android kills the process with
        /// the given pid.
        /// </summary>
        public static void KillProcess(int pid)
        {
            Console.WriteLine("[app] exit");
            System.Environment.Exit(0);
        }
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        /// <summary>
        /// The shared storage is the "sdcard" folder in the device's data folder.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var path = StandIn.DataPath(Path.Combine("sdcard", type));
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }
}
