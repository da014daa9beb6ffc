/*
 * Result of the version check: latest app version, update mode and browser version. Both versions
 * go through VersionJsonConverter, and update_type goes through VersionUpdateModeJsonConverter,
 * which maps unknown values to NoUpdate.
 */
using Core.Json;
using Newtonsoft.Json;
using System;

namespace Domain.BL.AppliVersion
{
    public class UpdateInfo
    {
        /// <summary>
        /// 最新のバージョン
        /// </summary>
        [JsonConverter(typeof(VersionJsonConverter))]
        [JsonProperty("version")]
        public Version LatestVersion { get; set; }

        /// <summary>
        /// バージョン更新のモード
        /// </summary>
        [JsonProperty("update_type")]
        [JsonConverter(typeof(VersionUpdateModeJsonConverter))]
        public VersionUpdateMode Mode { get; set; }

        /// <summary>
        /// 推奨ブラウザバージョン
        /// </summary>
        [JsonProperty("browser_version")]
        [JsonConverter(typeof(VersionJsonConverter))]
        public Version BrowserVersion { get; set; }
    }
}
