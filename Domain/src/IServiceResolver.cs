/*
 * Single access point through which shared domain code gets the platform implementations. It
 * covers configuration, device and app info, cookies, purchases, logging, audio, notifications,
 * image saving, ad tracking, dialogs and layout. Most of these are properties. The Torritia result
 * getter and the ad event provider come from factory methods because they take per-call arguments:
 * an HTTP client with an optional cancellation token, or a token id.
 */
using System.Threading;
using Domain.BL.Ad;
using Domain.BL.Api.Torritia;
using Domain.BL.Charge;
using Domain.BL.Image;
using Domain.BL.Layout;
using Domain.BL.Log;
using Domain.BL.Net;
using Domain.BL.Notification;
using Domain.BL.Notification.Local;
using Domain.BL.Notification.Remote;
using Domain.BL.Sound;
using Domain.BL.Terminal;
using Domain.BL.User;
using Domain.BL.UserDialogs;
using Domain.Config;
using Domain.Config.Ad;
using Domain.Config.Charge;

namespace Domain
{
    /// <summary>
    /// 端末側で実装される各サービスの取得口
    /// </summary>
    public interface IServiceResolver
    {
        IAppConfig AppConfig { get; }

        IAppliInfoService AppliInfoService { get; }

        IDeviceService DeviceInfoService { get; }

        /// <summary>
        /// When ct is omitted it is default(CancellationToken), which equals CancellationToken.None
        /// and can never be cancelled.
        /// </summary>
        ITorritiaHttpClientResultGetter CreateTorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct = default(CancellationToken));

        IWebViewCookieService CookieService { get; }

        IDeviceTokenService DeviceTokenService { get; }

        IProductGetService ProductGetService { get; }

        IChargeConfig ChargeConfig { get; }

        IChargeRequestService ChargeRequestService { get; }

        IChargeRepository ChargeRepository { get; }

        ILogging Logging { get; }

        IAudioPlayer AudioPlayer { get; }

        ISoundStatus SoundStatus { get; }

        INotificationField NotificationField { get; }

        IImageSave ImageSave { get; }

        IAdjustProvider AdjustProvider { get; }

        IAdjustTokenConfig AdjustTokenConfig { get; }

        /// <summary>
        /// Creates an event provider for tokenId. Callback parameters are then added to it through
        /// AddCallBack.
        /// </summary>
        IAdjustEventProvider CreateAdjustEventProvider(string tokenId);

        ILocalNotification LocalNotification { get; }

        IVLinkService VLinkService { get; }

        IAppTerminal AppTerminal { get; }

        IUserDialogExtension UserDialogExtension { get; }

        ILayoutSetting LayoutSetting { get; }
    }
}
