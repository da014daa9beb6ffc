/*
 * Turns raw billing response codes into BillingResult values, and those into domain
 * ChargeRequestStatus values. Bundles and intents from the billing service carry the code under
 * RESPONSE_CODE. GetResult reads it, Create checks it against the enum, and the IsSuccess
 * overloads compare the outcome with OK.
 */
using Android.Content;
using Android.OS;
using Domain.BL.Charge;
using Java.Lang;

namespace Service.Droid.Charge.InAppBilling
{
    internal static class BillingResultExtension
    {
        public static ChargeRequestStatus ConvertToChargeRequestStatus(this BillingResult result)
        {
            switch (result)
            {
                case BillingResult.OK:
                    return ChargeRequestStatus.OK;

                case BillingResult.UserCanceled:
                    return ChargeRequestStatus.Canceled;

                case BillingResult.ItemAlreadyOwned:
                    return ChargeRequestStatus.ItemAlreadyOwned;

                case BillingResult.ItemNotOwned:
                // Any other value, Error included, is reported as ItemNotOwned.
                default:
                    return ChargeRequestStatus.ItemNotOwned;
            }
        }
    }

    internal static class BillingResultUtility
    {
        public static BillingResult Create(int code)
        {
            // An int that is not a defined BillingResult member becomes Error rather than an
            // out-of-range enum value.
            if (!global::System.Enum.IsDefined(typeof(BillingResult), code))
            {
                return BillingResult.Error;
            }

            return (BillingResult)code;
        }

        public static bool IsSuccess(this BillingResult result)
        {
            return result == BillingResult.OK;
        }

        public static bool IsSuccess(int code)
        {
            return Create(code).IsSuccess();
        }
    }

    internal static class InAppBillingExtension
    {
        public static bool IsSuccess(this Bundle bundle)
        {
            var obj = bundle.Get("RESPONSE_CODE");
            return GetResult(obj) == BillingResult.OK;
        }

        public static bool IsSuccess(this Intent intent)
        {
            // Reads Extras directly, so the intent must carry extras.
            var obj = intent.Extras.Get("RESPONSE_CODE");
            return GetResult(obj) == BillingResult.OK;
        }

        public static BillingResult GetResultFromBundle(this Bundle bundle)
        {
            var obj = bundle.Get("RESPONSE_CODE");
            return GetResult(obj);
        }

        public static BillingResult GetResultFromIntent(this Intent intent)
        {
            var obj = intent.Extras.Get("RESPONSE_CODE");
            return GetResult(obj);
        }

        private static BillingResult GetResult(object response)
        {
            // A missing RESPONSE_CODE counts as success.
            if (response == null)
            {
                return BillingResult.OK;
            }

            // The value arrives as a Java object; only java.lang.Number values are decoded through
            // Create, and any other type becomes Error.
            var number = response as Number;
            if (number != null)
            {
                return BillingResultUtility.Create(number.IntValue());
            }

            return BillingResult.Error;
        }
    }
}
