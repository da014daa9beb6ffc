/*
 * Stored preference with the top page URL and a login id. GetTopUrlWithAppliId resolves the stored
 * URL through the app config and appends app_id.
 */
using System;
using Core.Extensions;
using Domain.BL.Preference;

namespace Domain.BL.Game
{
    [Preference("GameSetting")]
    public class GameSetting : IPreference<GameSetting>
    {
        public Uri TopUrl { get; set; }

        /// <summary>
        /// LaunchingRepository stores the login session cookie value here.
        /// </summary>
        public string TorritiaLoginId { get; set; } = string.Empty;

        public Uri GetTopUrlWithAppliId()
        {
            return Resolver.AppConfig.ResolveTopUrl(TopUrl).AddQueryParameter("app_id", Resolver.AppConfig.AppId);
        }
    }
}
