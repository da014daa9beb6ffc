using Android.Media;
using Android.OS;
using Android.Webkit;
using Domain;
using Domain.BL.User;

namespace Service.Droid.User
{
    /// <summary>
    /// The phone's facts: build, locale, SIM operator, screen size in dp, ringer mode and the
    /// VLink keys.
    /// </summary>
    public class DeviceService : DeviceServiceBase
    {
        protected override string SimOperator => App.TelephonyManager.SimOperator;

        public override string OSVersion => $"Android {Build.VERSION.Release}";

        public override string Locale => Java.Util.Locale.Default.ToString();

        public override string CountryCode => Java.Util.Locale.Default.Country;

        public override string Name => Build.Model;

        public override string VID => Resolver.VLinkService.GetVIDForVlinkKey();

        public override string VIDforAdjust => Resolver.VLinkService.GetVIDForAdjust();

        public override string IdentifierKey => App.IdentifierKey;

        public override int ScreenWidth => App.ScreenWidth;

        public override int ScreenHeight => App.ScreenHeight;

        public override string DefaultUserAgent => WebSettings.GetDefaultUserAgent(App.Instance);

        /// <summary>
        /// Silent and vibrate modes both count as silent.
        /// </summary>
        public override bool IsSilent => App.GetAudioManager().RingerMode != RingerMode.Normal;

        public override bool IsHeadsetPlug { get; set; }

        public override double WebViewDownSize => 0;

        public override double MovieUpSize => 0;
    }
}
