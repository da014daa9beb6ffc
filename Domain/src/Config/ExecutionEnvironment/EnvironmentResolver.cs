/*
 * Works out the app id and per-environment endpoints once, in the constructor, by switching on the
 * Environment value. The setters are private, so the results never change afterwards. Local starts
 * from the test settings and Dev from the production ones; each then replaces the contents URL.
 * Resource downloads always use the same host as contents. ResolveTopUrl later uses the stored
 * environment to decide whether a platform-supplied top URL is kept.
 */
using System;

namespace Domain.Config.ExecutionEnvironment
{
    internal class EnvironmentResolver
    {
        /// <summary>
        /// Environment here resolves to the type in this namespace, not System.Environment, even
        /// though System is imported.
        /// </summary>
        readonly Environment environment;

        public string AppId { get; private set; }

        public Uri ContentsUrl { get; private set; }

        public Uri TorritiaUrl { get; private set; }

        public Uri ResourceDownloadUrl { get; private set; }

        public Uri ServiceCheckUrl { get; private set; }
        
        /// <summary>
        /// Host labels interpolated into the URLs built below.
        /// </summary>
        const string ContentsKey = "ouji2";
        const string PfKey = "pf.gameplatform";

        public EnvironmentResolver(Environment environment)
        {
            this.environment = environment;
            switch (environment)
            {
                case Environment.Dev:
                    BuildForDev();
                    break;
                case Environment.Local:
                    BuildForLocal();
                    break;
                case Environment.Production:
                    BuildForProduction();
                    break;
				       // Any value other than Dev, Local or Production, including an undefined
				       // cast value, falls back to the test settings.
				       default:
					          BuildForTest();
					          break;
            }
        }

        void BuildForProduction()
        {
            AppId = "20";

            ContentsUrl = new Uri($"http://{ContentsKey}.ja.romance-apps.example/");
            TorritiaUrl = new Uri($"http://{PfKey}.example/");
            ResourceDownloadUrl = ContentsUrl;
            ServiceCheckUrl = new Uri("https://mainte.gameplatform.example/");
        }

        void BuildForTest()
        {
            AppId = "20160523";

            TorritiaUrl = new Uri($"http://{PfKey}.platform-test.example/");
            ContentsUrl = new Uri($"http://{ContentsKey}.ja.romance-apps-test.example/");
            ResourceDownloadUrl = ContentsUrl;
            ServiceCheckUrl = new Uri("https://mainte.gameplatform.platform-test.example/");
        }

        void BuildForLocal()
        {
            // Runs first so Local inherits the test AppId, TorritiaUrl and ServiceCheckUrl.
            // Placing it after the overrides would reset ContentsUrl to the test host.
            BuildForTest();

            ContentsUrl = new Uri($"http://{ContentsKey}.j.romance-apps-local.example/");
            // Reassigned because BuildForTest set ResourceDownloadUrl from its own ContentsUrl.
            ResourceDownloadUrl = ContentsUrl;
        }

        void BuildForDev()
        {
            // Runs first so Dev keeps the production TorritiaUrl and ServiceCheckUrl; AppId and
            // ContentsUrl are then replaced.
            BuildForProduction();

            AppId = "1004";
            ContentsUrl = new Uri($"http://{ContentsKey}.ja.dev.romance-apps.example/");
            ResourceDownloadUrl = ContentsUrl;
        }

        public Uri ResolveTopUrl(Uri topUrl)
        {
            // Local and Dev ignore the given URL and return their own ContentsUrl. Test and
            // Production return topUrl unchanged, even when it is null.
            if (environment == Environment.Local || environment == Environment.Dev)
            {
                return ContentsUrl;
            }

            return topUrl;
        }
    }
}
