/*
 * Android subclass of AppConfigBase that returns fixed platform strings and selects the Production
 * environment in its constructor.
 */
using Domain;
using Domain.Config;
using Domain.Config.ExecutionEnvironment;

namespace Service.Droid.Config
{
    /// <summary>
    /// Android app config; it runs against the production environment from its creation.
    /// </summary>
    public class AppConfig : AppConfigBase<AppConfig>
    {
        public AppConfig()
        {
            InitializeEnvironment(Environment.Production);
        }

        public override string OsPlatFormIdentifier => "Android";

        public override string TorritiaWebRequestPath => "app";

        public override string OsPlatFormStore => "market://details?id=" + AppSettings.ProductId;

        public override string PlatFormIdJa => "1";

        public override string PlatFormIdEn => "2";

        public override string OsXamarinInsightsAPIKey => "YOUR_INSIGHTS_API_KEY";

        public override string ServiceCheckRegType => "2";
    }
}
