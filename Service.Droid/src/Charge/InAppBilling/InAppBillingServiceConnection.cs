/*
 * Binds the activity to the billing service and builds an InAppBillingHandler once the service
 * confirms in-app billing is supported. Connect returns a task that OnServiceConnected completes
 * with this connection or faults with the error. OnServiceDisconnected clears the service and
 * handler and raises OnDisconnected.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Com.Android.Vending.Billing;
using System;
using System.Threading.Tasks;

namespace Service.Droid.Charge.InAppBilling
{
    /// <summary>
    /// アプリ内課金の接続処理を行うクラス.
    /// </summary>
    internal class InAppBillingServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public event EventHandler OnDisconnected;

        public bool Connected { get; private set; }

        public IInAppBillingService Service { get; private set; }

        public IInAppBillingHandler BillingHandler { get; private set; }

        private TaskCompletionSource<InAppBillingServiceConnection> connectTcs;

        private readonly Activity activity;
        private readonly string publicKey;

        public InAppBillingServiceConnection(Activity activity, string publicKey)
        {
            this.activity = activity;
            this.publicKey = publicKey;
        }

        /// <summary>
        /// 接続処理.
        /// 課金サービスが必要なければ即時解決.
        /// 必要ならサービスのインテントを投げて完了を待ち受ける.
        /// </summary>
        /// <returns></returns>
        public Task<InAppBillingServiceConnection> Connect()
        {
            // Each Connect replaces the pending task, so the callbacks complete the most recent
            // one.
            this.connectTcs = new TaskCompletionSource<InAppBillingServiceConnection>();

            var intent = new Intent("com.android.vending.billing.InAppBillingService.BIND");
            var count = this.activity.PackageManager.QueryIntentServices(intent, 0).Count;
            // If no service answers the bind intent, the task completes at once with Connected
            // still false, and the bind is still attempted below.
            if (count == 0)
            {
                this.connectTcs.SetResult(this);
            }

            this.activity.BindService(intent, this, Bind.AutoCreate);
            return this.connectTcs.Task;
        }

        /// <summary>
        /// 課金サービス接続完了時にコールされます.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="service"></param>
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // AsInterface wraps the binder as the billing interface before any call is made on it.
            this.Service = IInAppBillingServiceStub.AsInterface(service);
            try
            {
                var billingResponse = this.Service.IsBillingSupported(3, this.activity.PackageName, "inapp");
                if (!BillingResultUtility.IsSuccess(billingResponse))
                {
                    // A non-OK reply for "inapp" is thrown here so the catch below faults the
                    // task.
                    throw new Exception("Failed to billing service!");
                }

                this.BillingHandler = new InAppBillingHandler(this.activity, this.Service, this.publicKey);
                this.Connected = true;
                // TrySetResult and TrySetException tolerate a task that Connect has already
                // completed.
                this.connectTcs.TrySetResult(this);
            }
            catch (Exception e)
            {
                this.connectTcs.TrySetException(e);
            }
        }

        /// <summary>
        /// Called by Android when the bound service goes away; after this, Service and
        /// BillingHandler read null.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
            this.Connected = false;
            this.Service = null;
            this.BillingHandler = null;
            this.OnDisconnected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Releases the binding that Connect made.
        /// </summary>
        public void Disconnect()
        {
            this.activity.UnbindService(this);
        }
    }
}
