/*
 * Starts the app's launcher activity: it sets fullscreen, initializes Forms and the dialog and
 * image libraries, then loads MainApp. It hands App.Instance two actions that show or hide the
 * status bar on this window. A view intent's URI is passed to ad measurement.
 */
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Views;
using Domain.BL.Ad;
using Domain.BL.Error;
using FFImageLoading.Forms.Droid;

namespace Xf.Droid
{
    /// <summary>
    /// SingleTop with this intent filter lets a view link with the declared scheme and host open
    /// this activity.
    /// </summary>
    [Activity(Label = "王子様EK",
              Icon = "@drawable/icon",
              MainLauncher = true,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
              ScreenOrientation = ScreenOrientation.Portrait,
              Theme = "@style/MyTheme",
              LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new string[] { Intent.ActionView },
                  Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
                  DataHost = "logo",
                  DataScheme = "torritiaouji2")]
    public class MainActivity : ActivityBase
    {
        // Kept in a field so OnDestroy removes the same delegate it added.
        System.EventHandler launchBrowser;

        // Fullscreen is set before Forms loads so the first frame has no status bar; the flag is
        // toggled later through App.Instance.
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // Forms.Init must run before LoadApplication.
            Xamarin.Forms.Forms.Init(this, bundle);
            Acr.UserDialogs.UserDialogs.Init(this);
            CachedImageRenderer.Init();
            LoadApplication(new MainApp());

            // Any browser launch from ad measurement finishes this activity, until it is destroyed.
            launchBrowser = (s, e) => Finish();
            AdMeasurement.OnLaunchBrowser += launchBrowser;

            // These capture this activity's Window; the video and web renderers call them through
            // App.Instance.
            Service.Droid.App.Instance.ShowStatusBar = () =>
            {
                Window.ClearFlags(WindowManagerFlags.Fullscreen);
            };

            Service.Droid.App.Instance.HideStatusBar = () =>
            {
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            };

            var uri = this.Intent.Data;

            if (uri != null)
            {
                // A URI that System.Uri cannot parse is handled here, and startup continues.
                try
                {
                    var url = new System.Uri(uri.ToString());
                    AdMeasurement.OnAppWillOpenUrl(url);
                }
                catch (System.Exception ex)
                {
                    ErrorHandler.Handle(ex);
                }
            }
        }

        protected override void OnDestroy()
        {
            // Unsubscribing keeps the static event from holding a destroyed activity.
            AdMeasurement.OnLaunchBrowser -= launchBrowser;
            base.OnDestroy();
        }
    }
}
