// Stand-in helper shared by the Android stand-ins: the device's data folder and the main loop.
using System;
using System.IO;
using System.Threading;

namespace Android
{
    static class StandIn
    {
        /// <summary>
        /// A path in the device's data folder: $DEVICE_DATA_DIR, default device-data under the current directory.
        /// </summary>
        internal static string DataPath(string name)
        {
            var dir = System.Environment.GetEnvironmentVariable("DEVICE_DATA_DIR");
            dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "device-data" : dir);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// A value made once on the device and kept in its data folder.
        /// </summary>
        internal static string Kept(string name, Func<string> make)
        {
            var path = DataPath(name);
            if (!File.Exists(path))
            {
                File.WriteAllText(path, make());
            }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Runs the action on the given loop, or at once when there is none.
        /// </summary>
        internal static void Post(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Post(_ => action(), null);
            }
        }
    }
}
