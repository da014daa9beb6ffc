// Stand-in for Google Play's in-app billing service (Com.Android.Vending.Billing, API 3). It answers
// "not bought": nothing is owned and the buy screen ends user-cancelled. Only a test's own call to
// BillingStandIn.SetBought makes it answer bought.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Android.Vending.Billing
{
    public interface IInAppBillingService
    {
        int IsBillingSupported(int apiVersion, string packageName, string type);

        Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle);

        Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload);

        Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken);

        int ConsumePurchase(int apiVersion, string packageName, string purchaseToken);
    }

    public static class IInAppBillingServiceStub
    {
        public static IInAppBillingService AsInterface(IBinder obj) => obj as IInAppBillingService;
    }

    public class BillingStandIn : Java.Lang.Object, IBinder, IInAppBillingService
    {
        internal static readonly BillingStandIn Instance = new BillingStandIn();

        static string purchaseJson;
        static string signature;

        /// <summary>
        /// For tests only: the next buy screen answers bought with this purchase, which stays owned
        /// until it is consumed.
        /// </summary>
        public static void SetBought(string purchaseJson, string signature)
        {
            BillingStandIn.purchaseJson = purchaseJson;
            BillingStandIn.signature = signature;
        }

        internal static Intent BuyResult(out Result result)
        {
            var data = new Intent();
            data.Extras.PutInt("RESPONSE_CODE", purchaseJson == null ? 1 : 0);
            if (purchaseJson != null)
            {
                data.PutExtra("INAPP_PURCHASE_DATA", purchaseJson).PutExtra("INAPP_DATA_SIGNATURE", signature);
            }
            result = purchaseJson == null ? Result.Canceled : Result.Ok;
            return data;
        }

        static Bundle Answer(int code)
        {
            var bundle = new Bundle();
            bundle.PutInt("RESPONSE_CODE", code);
            return bundle;
        }

        /// <summary>
        /// Every API version and type gets 0 (supported) here, while the Play billing service can
        /// say a version or type is not supported.
        /// </summary>
        public int IsBillingSupported(int apiVersion, string packageName, string type) => 0;

        public Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle)
        {
            var bundle = Answer(0);
            // Each requested id gets itself as title and the same fixed price of ¥120 in JPY, not
            // the details set up for that product.
            bundle.PutStringArrayList("DETAILS_LIST", skusBundle.GetStringArrayList("ITEM_ID_LIST").Select(id => JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["productId"] = id,
                ["type"] = type,
                ["title"] = id,
                ["price"] = "¥120",
                ["price_currency_code"] = "JPY",
                ["price_amount_micros"] = 120000000,
            })).ToList());
            return bundle;
        }

        public Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload)
        {
            var bundle = Answer(0);
            bundle.Put("BUY_INTENT", new PendingIntent(0, new Intent().PutExtra("productId", sku).PutExtra("developerPayload", developerPayload)));
            return bundle;
        }

        public Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken)
        {
            var owned = purchaseJson == null ? new string[0] : new[] { purchaseJson };
            var bundle = Answer(0);
            bundle.PutStringArrayList("INAPP_PURCHASE_ITEM_LIST", owned.Select(p => JsonDocument.Parse(p).RootElement.GetProperty("productId").GetString()).ToList());
            bundle.PutStringArrayList("INAPP_PURCHASE_DATA_LIST", owned.ToList());
            bundle.PutStringArrayList("INAPP_DATA_SIGNATURE_LIST", owned.Select(p => signature).ToList());
            return bundle;
        }

        /// <summary>
        /// Any token clears the one owned purchase and gets 0, while the Play billing service
        /// answers an error for a token it does not own.
        /// </summary>
        public int ConsumePurchase(int apiVersion, string packageName, string purchaseToken)
        {
            purchaseJson = null;
            signature = null;
            return 0;
        }
    }
}
