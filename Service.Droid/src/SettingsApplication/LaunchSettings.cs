/*
 * Opens this app's Android application-details settings screen, and always reports that settings
 * can be launched.
 */
using Android.Content;
using Android.Net;
using Domain.BL.SettingsApplication;
using Xamarin.Forms;

namespace Service.Droid.SettingsApplication
{
    public class LaunchSettings : ILaunchSettings
    {
        public bool CanLaunchSettings()
        {
            return true;
        }

        public void OpenSettings()
        {
            // The package URI names this app, so the details page shown is its own.
            Uri appSettingsUri = Uri.Parse($"package:{Forms.Context.ApplicationContext.PackageName}");
            var intent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", appSettingsUri);
            // NewTask lets the screen start even when the context is not an activity.
            intent.AddFlags(ActivityFlags.NewTask);

            Forms.Context.StartActivity(intent);
        }
    }
}
