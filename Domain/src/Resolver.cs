/*
 * Static access point to platform services. Initialize stores one IServiceResolver, and every
 * service property and factory forwards to it on each call, except Logging, which is cached after
 * its first read. The class also relays lifecycle, movie, cache-clear and image-save events:
 * platform code calls an On method, and that method raises the matching event. Reading a service
 * before Initialize dereferences a null resolver and throws.
 */
using System;
using System.Threading;
using Domain.BL.Api.Torritia;
using Domain.BL.Charge;
using Domain.Config;
using Domain.BL.Log;
using Domain.BL.Net;
using Domain.BL.Image;
using Domain.BL.User;
using Domain.BL.Sound;
using Domain.BL.Notification;
using Domain.BL.Notification.Remote;
using Domain.BL.Notification.Local;
using Domain.Config.Charge;
using Domain.BL.Ad;
using Domain.Config.Ad;
using Domain.BL.Terminal;
using Domain.BL.UserDialogs;
using Domain.BL.Layout;

namespace Domain
{
  public static class Resolver
  {
    private static IServiceResolver resolver;
    private static ILogging logging;

    /// <summary>
    /// Public mutable field written by the movie On methods and read by isPlayable to block sound
    /// while a movie plays.
    /// </summary>
    public static bool IsMoviePlay;

    /// <summary>
    /// A second call with a resolver already stored throws InvalidOperationException. Passing null
    /// leaves the class uninitialized, so a later call still succeeds.
    /// </summary>
    public static void Initialize(IServiceResolver resolver)
    {
      if (Resolver.resolver != null)
      {
        throw new InvalidOperationException(string.Format("{0} has initialized!", "Resolver"));
      }
      Resolver.resolver = resolver;
    }

    public static event EventHandler Resume;
    public static void OnResume(object sender, EventArgs e)
    {
      // BgmPlayer subscribes here to resume playback through ActionExecutor.
      Resume?.Invoke(sender, e);
    }
    public static event EventHandler Sleep;
    public static void OnSleep(object sender, EventArgs e)
    {
      // Handlers run in subscription order; BgmPlayer pauses, and GameRegistry saves the user
      // option.
      Sleep?.Invoke(sender, e);
    }

    public static IAppConfig AppConfig { get { return resolver.AppConfig; } }
    public static ITorritiaHttpClientResultGetter CreateTorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct = default(CancellationToken))
    {
        return resolver.CreateTorritiaHttpClientResultGetter(client, ct);
    }
    public static IAppliInfoService AppliInfo { get { return resolver.AppliInfoService; } }
    public static IDeviceService Device { get { return resolver.DeviceInfoService; } }
    public static IWebViewCookieService WebViewCookieService { get { return resolver.CookieService; } }
    public static IProductGetService ProductGetService { get { return resolver.ProductGetService; } }
    public static IDeviceTokenService DeviceTokenService { get { return resolver.DeviceTokenService; } }
    public static IChargeConfig ChargeConfig { get { return resolver.ChargeConfig; } }
    public static IChargeRequestService ChargeRequestService { get { return resolver.ChargeRequestService; } }
    public static IChargeRepository ChargeRepository { get { return resolver.ChargeRepository; } }
    public static ILogging Logging
    {
      get
      {
        // When the resolver returns null, the lookup is repeated on the next read.
        if (logging == null)
        {
          logging = resolver.Logging;
        }
        return logging;
      }
    }
    public static IAudioPlayer AudioPlayer { get { return resolver.AudioPlayer; } }
    public static ISoundStatus SoundStatus { get { return resolver.SoundStatus; } }
    public static event EventHandler MoviePlay;
    public static void OnMoviePlay(object sender, EventArgs e)
    {
      // Set before the event is raised, so isPlayable already returns false while the handlers
      // run.
      IsMoviePlay = true;
      MoviePlay?.Invoke(sender, e);
    }

    public static event EventHandler MovieFinished;
    public static void OnMovieFinished(object sender, EventArgs e)
    {
      // Cleared before the event is raised, so the BgmPlayer resume triggered by this event sees
      // that no movie is playing.
      IsMoviePlay = false;
      MovieFinished?.Invoke(sender, e);
    }
    public static event EventHandler CacheCleared;
    public static void OnCacheCleared(object sender, EventArgs e)
    {
      CacheCleared?.Invoke(sender, e);
    }
    public static INotificationField NotificationField { get { return resolver.NotificationField; } }
    internal static ILocalNotification LocalNotification { get { return resolver.LocalNotification; } }
    public static IImageSave ImageSave { get { return resolver.ImageSave; } }
    public static event EventHandler<HandleImageEventArgs> ImageSaveFinish;
    public static void OnImageSaveFinish(object sender, HandleImageEventArgs e)
    {
      ImageSaveFinish?.Invoke(sender, e);
    }
    internal static IAdjustProvider Adjust { get { return resolver.AdjustProvider; } }
    internal static IAdjustTokenConfig AdjustTokenConfig { get { return resolver.AdjustTokenConfig; } }
    internal static IAdjustEventProvider CreateAdjustEventProvider(string tokenId)
    { return resolver.CreateAdjustEventProvider(tokenId); }
    public static IVLinkService VLinkService { get { return resolver.VLinkService; } }
    public static IAppTerminal AppTerminal { get { return resolver.AppTerminal; } }
    public static IUserDialogExtension UserDialogExtension { get { return resolver.UserDialogExtension; } }
    public static ILayoutSetting LayoutSetting { get { return resolver.LayoutSetting; } }
  }
}
