/*
 * Forwards every activity result to App.NotifyActivityResult after the base handling runs, with
 * the result code cast to int, so each activity deriving from this shares that path.
 */
using Service.Droid;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

namespace Xf.Droid
{
    [Android.App.Activity]
    public class ActivityBase : FormsApplicationActivity
    {
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            App.NotifyActivityResult(this, requestCode, (int)resultCode, data);
        }
    }
}
