/*
 * Sends install, wake-up, first-purchase and per-product purchase events to Adjust through
 * Resolver.Adjust. Install, wake-up and first-purchase tracking each run only while their token in
 * AdjustTokenConfig is non-blank. Whether install and first purchase were already sent is held in
 * two nullable flags that SetFlags loads lazily from AdvertisingPreference. The static constructor
 * hooks app resume and sleep, and on sleep the flags are written back to the preference store.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Preference;
using Domain.Config;

namespace Domain.BL.Ad
{
    public static class AdMeasurement
    {
        public static EventHandler OnLaunchBrowser;
        /// <summary>
        /// Null means not yet read from the preference store this session; SetFlags fills both at
        /// once.
        /// </summary>
        static bool? IsTrackInstalled { get; set; }
        static bool? IsTrackFirstPurchased { get; set; }

        /// <summary>
        /// Subscribes to the application's resume and sleep events.
        /// </summary>
        static AdMeasurement()
        {
            Resolver.Resume += (s, e) => OnResume();
            Resolver.Sleep += (s, e) => OnSleep();
        }

        static bool IsInstallTrackingEnabled()
        {
            return !Resolver.AdjustTokenConfig.InstallToken.IsNullOrWhiteSpace();
        }

        static bool IsWakeUpTrackingEnabled()
        {
            return !Resolver.AdjustTokenConfig.WakeUpToken.IsNullOrWhiteSpace();
        }

        static bool IsFirstPurchaseTrackingEnabled()
        {
            return !Resolver.AdjustTokenConfig.FirstPurchaseToken.IsNullOrWhiteSpace();
        }

        /// <summary>
        /// Calling this also runs the static constructor, so the resume and sleep hooks are in
        /// place from then on.
        /// </summary>
        public static void Initialize()
        {
            Resolver.Adjust.Initialize(Resolver.AdjustTokenConfig.AppToken);
        }

        /// <summary>
        /// 初回インストールと判断した場合にのみ実行してください
        /// </summary>
        public static async Task OnInstalled()
        {
            if (IsInstallTrackingEnabled())
            {
                // Once SetFlags has run both flags hold a value, so the install event is sent only
                // when the stored flag was false.
                if (IsTrackInstalled == null)
                {
                    await SetFlags();
                }

                if (IsTrackInstalled.HasValue)
                {
                    if (IsTrackInstalled.Value)
                    {
                        return;
                    }
                }

                Resolver.Adjust.TrackEvent(Resolver.AdjustTokenConfig.InstallToken);
                IsTrackInstalled = true;
            }
        }

        /// <summary>
        /// 購入時に実行してください
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        public static async Task OnPurchased(string productId)
        {
            if (IsFirstPurchaseTrackingEnabled())
            {
                if (!IsTrackFirstPurchased.HasValue)
                {
                    await SetFlags();
                }

                if (IsTrackFirstPurchased.HasValue)
                {
                    if (!IsTrackFirstPurchased.Value)
                    {
                        Resolver.Adjust.TrackEvent(Resolver.AdjustTokenConfig.FirstPurchaseToken);
                    }
                }
                // Set after the check whatever its outcome, so each later purchase this session
                // goes straight to the per-product event.
                IsTrackFirstPurchased = true;
            }

            // The per-product event is sent for every purchase, whether or not first-purchase
            // tracking is enabled.
            var product = await Resolver.ProductGetService.Get(productId);
            var adjustToken = GetAdProductInfo(product);
            Resolver.Adjust.TrackEvent(adjustToken);
        }

        public static void OnAppWillOpenUrl(Uri uri)
        {
            Resolver.Adjust.AppWillOpenUrl(uri);
        }

        static void OnResume()
        {
            Resolver.Adjust.OnResume();
            if (IsWakeUpTrackingEnabled())
            {
                Resolver.Adjust.TrackEvent(Resolver.AdjustTokenConfig.WakeUpToken);
            }
        }

        static async void OnSleep()
        {
            Resolver.Adjust.OnSleep();

            // Flags this session never loaded are read first, so the stored ones are kept.
            if (!IsTrackInstalled.HasValue || !IsTrackFirstPurchased.HasValue)
            {
                await SetFlags();
            }

            var preference = new AdvertisingPreference();
            if (IsInstallTrackingEnabled())
            {
                // A flag is stored only when its tracking is enabled; otherwise the new preference
                // keeps its default false.
                preference.IsTruckInstalled = IsTrackInstalled ?? false;
            }

            if (IsFirstPurchaseTrackingEnabled())
            {
                preference.IsTruckFirstPurchased = IsTrackFirstPurchased ?? false;
            }

            await preference.SaveAsync();
        }

        static async Task SetFlags()
        {
            var preference = await PreferenceIO.Instance.ResolveOrNewIfNotExist<AdvertisingPreference>();
            IsTrackInstalled = preference.IsTruckInstalled;
            IsTrackFirstPurchased = preference.IsTruckFirstPurchased;
        }

        private static AdProductInfo GetAdProductInfo(Charge.Product product)
        {
            var info = Resolver.Adjust.GetAdProductInfoFromProductId(product.ProductId);

            // Micro-units are divided by one million, e.g. 120000000 micros gives a price of
            // 120.0.
            double price = product.PriceAmountMicros / Math.Pow(1000, 2);
            string country = product.CurrencyCode;

            // Price and currency replace the configured values only when both are usable; a zero
            // price or blank currency leaves the configured ones.
            if (0 < price && ! country.IsNullOrWhiteSpace())
            {
                info.CountryCode = country;
                info.Price = price;
            }

            // A product missing from ProductTokenDictionary comes back with an empty token and
            // falls back to the generic purchase token.
            if (info.TokenId == string.Empty)
            {
                info.TokenId = Resolver.AdjustTokenConfig.PurchaseToken;
            }

            return info;
        }
    }
}
