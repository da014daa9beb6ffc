/*
 * Groups string constants for the app: its login cookie key, deep-link scheme, titles, store ids
 * and bundle details. Other code uses these names instead of repeating the literals.
 */
namespace Domain
{
    public static class AppSettings
    {
        // ログインCookieキー
        public const string TorritiaLoginKey = "JSG_LOGIN_SESSION";

        public const string VolAdUrlString = "http://adv.romance-apps.example/app/getCookie.php";

        public const string AndroidScheme = "torritiaouji2";

        public const string AppFullTitle = "王子様のプロポーズ Eternal Kiss";

        public const string AppShortTitle = "王子様EK";

        public const string ProductId = "com.voltage.j.ouji2";

        public const string ContentsId = "132";

        public const string AppleID = "1125346704";

        /// <summary>
        /// This is a const, so its value is compiled into the assemblies that use it. Those callers
        /// must be rebuilt to pick up a change.
        /// </summary>
        public const string BundleVersion = "2.9";

        public const string BundleId = "com.voltage.j.ouji2";
    }
}
