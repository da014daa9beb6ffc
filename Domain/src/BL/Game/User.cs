/*
 * Stored user preference with the SNS id, the app start time and a membership flag. It also builds
 * the User-Agent string: the device's default agent, then the OS version, then a list of
 * Key/Value; pairs in parentheses, where any pair with a null or empty value is left out.
 */
using System.Linq;
using Core.Extensions;
using Domain.BL.Member;
using Domain.BL.Preference;
using Domain.Config;
using Xamarin.Forms;

namespace Domain.BL.Game
{
    [Preference("UserBaseInfo")]
    public class User : IPreference<User>
    {
        public string SnsId { get; set; } = "";
        public string AppStartTime { get; set; } = string.Empty;

        /// <summary>
        /// True until SetMemberStatus is called.
        /// </summary>
        public bool IsMember { get; private set; } = true;

        public void SetMemberStatus(MemberStatus memberStatus)
        {
            IsMember = memberStatus.IsMember;
        }

        public string GetUserAgent()
        {
            var userAgent = Resolver.Device.DefaultUserAgent;
            IAppConfig appConfig = Resolver.AppConfig;

            // Device.OnPlatform picks per platform (iOS, Android, Windows Phone): version 2.3.1
            // gives "2.3.1" on iOS, "2" on Android, and an empty value elsewhere, which the filter
            // drops.
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {appConfig.OsPlatFormIdentifier, Xamarin.Forms.Device.OnPlatform(Resolver.AppliInfo.Version.ToString(), Resolver.AppliInfo.Version.Major.ToString(), string.Empty)},
                {"DeviceName", Resolver.Device.Name},
                {"DeviceType", Xamarin.Forms.Device.Idiom == TargetIdiom.Tablet ? "Tablet" : "Mobile"},
                {"TelService", Resolver.Device.TelephoneService},
                {"OpensocialOwnerId", SnsId},
                {"AppId", appConfig.AppId},
                {"Locale", Resolver.Device.Locale},
                {"CountryCode", Resolver.Device.CountryCode},
            }.Where(x => !string.IsNullOrEmpty(x.Value)).Select(x => string.Format(" {0}/{1};", x.Key, x.Value)).JoinString(" ");

            // For example, agent UA, OS 11 and two pairs give "UA 11 ( DeviceName/X;  AppId/Y;)",
            // because each pair carries a leading space and the pairs are joined with another
            // space.
            return string.Format("{0} {1} ({2})", userAgent, Resolver.Device.OSVersion, headers);
        }
    }
}
