/*
 * Supplies the Android implementation of each Domain service behind IServiceResolver. Get-only
 * auto-properties are built once, together with the resolver, and return the same object on every
 * read. Expression-bodied ones run on every read, either forwarding to a shared static Instance
 * or, for AudioPlayer, constructing a new object. The Create methods likewise make a fresh object
 * per call, and an exception in any property initializer propagates out of the resolver's
 * constructor.
 */
using System.Threading;
using Domain;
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
using Service.Droid.Ad;
using Service.Droid.Charge;
using Service.Droid.Image;
using Service.Droid.Layout;
using Service.Droid.Log;
using Service.Droid.Net;
using Service.Droid.Notification;
using Service.Droid.Notification.Remote;
using Service.Droid.Sound;
using Service.Droid.Terminal;
using Service.Droid.Torritia;
using Service.Droid.User;
using Service.Droid.UserDialogs;

namespace Service.Droid
{
    /// <summary>
    /// The Android services behind Domain.Resolver. Services that keep state, handlers or events
    /// are one instance each; every AudioPlayer read gives a new player.
    /// </summary>
    public class ServiceResolver : IServiceResolver
    {
        /// <summary>
        /// Written as Config.AppConfig because inside this class the bare name AppConfig means this
        /// property.
        /// </summary>
        public IAppConfig AppConfig => Config.AppConfig.Instance;

        public IAppliInfoService AppliInfoService { get; } = new AppliInfoService();

        public IDeviceService DeviceInfoService { get; } = new DeviceService();

        /// <summary>
        /// The default token never cancels.
        /// </summary>
        public ITorritiaHttpClientResultGetter CreateTorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct = default(CancellationToken))
        {
            return new TorritiaHttpClientResultGetter(client, ct);
        }

        public IWebViewCookieService CookieService { get; } = new WebViewCookieService();

        public IDeviceTokenService DeviceTokenService { get; } = new DeviceTokenService();

        public IProductGetService ProductGetService { get; } = new ProductGetService();

        /// <summary>
        /// Made on first read, when the player's settings are loaded.
        /// </summary>
        public IChargeConfig ChargeConfig => Config.ChargeConfig.Instance;

        public IChargeRequestService ChargeRequestService { get; } = new ChargeRequestService();

        public IChargeRepository ChargeRepository { get; } = new ChargeRepository();

        public ILogging Logging { get; } = new Logging();

        /// <summary>
        /// Callers that need to stop or change a sound must keep the player they got; a second read
        /// returns a different one.
        /// </summary>
        public IAudioPlayer AudioPlayer => new AudioPlayer();

        public ISoundStatus SoundStatus { get; } = new SoundStatus();

        public INotificationField NotificationField { get; } = new NotificationField();

        public IImageSave ImageSave { get; } = new ImageSave();

        /// <summary>
        /// Qualified as Ad.AdjustProvider for the same reason as Config.AppConfig; all resolvers
        /// share the static Instance.
        /// </summary>
        public IAdjustProvider AdjustProvider => Ad.AdjustProvider.Instance;

        /// <summary>
        /// Config.AdjustTokenConfig is the Android subclass, whose product map is built once here.
        /// </summary>
        public IAdjustTokenConfig AdjustTokenConfig { get; } = new Config.AdjustTokenConfig();

        /// <summary>
        /// Nothing is cached per token, so two calls with the same id give two providers.
        /// </summary>
        public IAdjustEventProvider CreateAdjustEventProvider(string tokenId)
        {
            return new AdjustEventProvider(tokenId);
        }

        public ILocalNotification LocalNotification { get; } = new LocalNotification();

        public IVLinkService VLinkService { get; } = new VLinkService();

        public IAppTerminal AppTerminal { get; } = new AppTerminal();

        public IUserDialogExtension UserDialogExtension { get; } = new UserDialogExtension();

        public ILayoutSetting LayoutSetting { get; } = new LayoutSetting();
    }
}
