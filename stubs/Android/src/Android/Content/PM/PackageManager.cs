// Stand-in for Mono.Android's Android.Content.PM. The package's name and version come from the
// AndroidManifest.xml that ships beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        internal static string Package { get; private set; }

        readonly PackageInfo info = new PackageInfo();

        PackageManager()
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            Package = (string)manifest.Attribute("package");
            info.VersionCode = (int)manifest.Attribute(android + "versionCode");
            info.VersionName = (string)manifest.Attribute(android + "versionName");
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => info;

        /// <summary>
        /// Only the store's billing service answers a bind intent.
        /// </summary>
        public IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags)
        {
            var services = new List<ResolveInfo>();
            // Any other action gives an empty list here. Android lists every installed service
            // whose intent filter matches.
            if (intent.Action == "com.android.vending.billing.InAppBillingService.BIND")
            {
                services.Add(new ResolveInfo());
            }
            return services;
        }

        /// <summary>
        /// The package name is ignored here. Android returns null for a package that is not
        /// installed or has no launcher activity.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName) => new Intent("android.intent.action.MAIN");
    }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
    }

    public enum PackageInfoFlags
    {
        Activities = 1,
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int Icon => 0x7f020000;
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public enum LaunchMode
    {
        SingleTop = 1,
    }
}
