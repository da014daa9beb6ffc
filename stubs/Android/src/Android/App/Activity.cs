// Stand-in for Mono.Android's Android.App.Activity: a screen of the app. The store's buy screen it
// starts is the billing stand-in's, which answers "user cancelled" unless a test set it to "bought".
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using Com.Android.Vending.Billing;

namespace Android.App
{
    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        public Intent Intent { get; set; } = new Intent();

        public void Finish()
        {
            Console.WriteLine("[app] finish");
            // Calls OnDestroy directly in this stub; Android calls it later, through the activity
            // lifecycle.
            OnDestroy();
        }

        protected virtual void OnDestroy()
        {
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags)
        {
            Console.WriteLine($"[billing] buy {intent.Intent.GetStringExtra("productId")}");
            var data = BillingStandIn.BuyResult(out var result);
            Console.WriteLine(result == Result.Ok ? "[billing] bought" : "[billing] cancelled");
            StandIn.Post(SynchronizationContext.Current, () => OnActivityResult(requestCode, result, data));
        }

        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            conn.OnServiceConnected(new ComponentName(), BillingStandIn.Instance);
            return true;
        }

        public void UnbindService(IServiceConnection conn)
        {
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }
}
