// Stand-in for the part of Android that drives the app's activity: launch, pause, resume and back.
using Android.Content;

namespace Android.App
{
    public static class ActivityThread
    {
        static Activity current;

        public static void Launch(Activity activity, Intent intent)
        {
            current = activity;
            activity.Intent = intent;
            activity.OnCreate(null);
            activity.OnResume();
        }

        public static void Pause() => current.OnPause();

        public static void Resume() => current.OnResume();

        public static void BackPressed() => current.OnBackPressed();
    }
}
