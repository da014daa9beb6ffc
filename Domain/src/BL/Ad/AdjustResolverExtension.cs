/*
 * Extension methods on IAdjustProvider that look up per-product purchase info and build Adjust
 * events with the shared callback parameters.
 */
using Core.Extensions;

namespace Domain.BL.Ad
{
    /// <summary>
    /// Adjust用拡張メソッドです。
    /// </summary>
    public static class AdjustResolverExtension
    {
        /// <summary>
        /// ProductIdに対応する決済情報を設定から取得する
        /// </summary>
        /// <param name="productId">ProductId</param>
        public static AdProductInfo GetAdProductInfoFromProductId(this IAdjustProvider provider, string productId)
        {
            AdProductInfo info;
            if (Resolver.AdjustTokenConfig.ProductTokenDictionary.TryGetValue(productId, out info) == false)
            {
                // An unmapped product gets an empty token, zero price and "JPY"; AdMeasurement
                // then substitutes the generic purchase token.
                return new AdProductInfo("", .0, "JPY");
            }

            return info;
        }

        public static T CreateEvent<T>(this IAdjustProvider provider, string tokenId) where T : IAdjustEventProvider
        {
            // Each event carries five callback parameters: the VID for Adjust, contents ID, SnsId,
            // its own token and the Japanese platform ID.
            var adEvent = Resolver.CreateAdjustEventProvider(tokenId);

            // 共通で送信する情報はここでまとめて定義する
            adEvent.AddCallBack(Resolver.AdjustTokenConfig.ParameterVidKey, Resolver.Device.VIDforAdjust);
            adEvent.AddCallBack(Resolver.AdjustTokenConfig.ParameterContentsIdKey, AppSettings.ContentsId);
            adEvent.AddCallBack(Resolver.AdjustTokenConfig.ParameterSnsIdKey, GameRegistry.Player.SnsId);
            adEvent.AddCallBack(Resolver.AdjustTokenConfig.ParameterTokenKey, tokenId);
            adEvent.AddCallBack(Resolver.AdjustTokenConfig.ParameterPlatformIdKey, Resolver.AppConfig.PlatFormIdJa);

            // The cast throws InvalidCastException unless the event created by Resolver is of type
            // T.
            return (T)adEvent;
        }
    }
}
