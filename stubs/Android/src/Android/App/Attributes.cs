// Stand-in for Mono.Android's manifest attributes in Android.App.
using System;
using Android.Content.PM;

namespace Android.App
{
    public class ApplicationAttribute : Attribute
    {
    }

    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    public class IntentFilterAttribute : Attribute
    {
        /// <summary>
        /// The actions are dropped in this stub; Xamarin.Android writes them into the manifest's
        /// intent filter at build time.
        /// </summary>
        public IntentFilterAttribute(string[] actions)
        {
        }

        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataScheme { get; set; }
    }

    public class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    public class BroadcastReceiverAttribute : Attribute
    {
    }
}
