/*
 * Computes static layout sizes for the web view, footer and non-member top image from the device
 * screen and app configuration. Field initializers and the static constructor read Resolver.Device
 * and Resolver.AppConfig, so those must be ready before LayoutResolver is first touched. Screens
 * with an aspect below 1.5 get a narrower, centered web view and scaled footer.
 */
namespace Domain.BL.Layout
{
    public static class LayoutResolver
    {
        public static bool IsIntroductionMovie = true;
        public static bool IsFullScreen = false;
        public static bool IsBuildSupportMenu = true;
        public static bool NonmemberLayoutFromBottom = false;
        public static int WebViewXConstraint { get; private set; } = 0;

        public static double WebViewWidth { get; private set; } = Resolver.Device.ScreenWidth;
        public static double WebViewHeight { get; private set; } = Resolver.Device.ScreenHeight;

        public static int NonmemberTopXConstraint { get; private set; } = 0;
        public static double NonmemberTopWidth { get; private set; } = Resolver.Device.ScreenWidth;

        private static double NeedResolveRate = 1.5;
        public const double NonmemberLayoutFromBottomRatio = 1.05f;
        public const double NonmemberLayoutActionAreaYRatio = 0.734375;

        private const double FooterImageHeight = 100;

        public const double FooterImageWidth = 480;

        private const double FooterImageContentHeight = 85;

        private const double NonmemberTopImageHeight = 1280;
        private const double NonmemberTopImageWidth = 720;

        public static double DeviceAspect { get; }
        private static double ContentsAspect { get; }

        public static bool NeedResolve
        {
            get
            {
                // Height over width below 1.5 marks a screen wider than 2:3, such as 1024 by 768,
                // with aspect 1.333.
                return DeviceAspect < NeedResolveRate;
            }
        }

        public static double WebViewExtendHeight = 0;

        public static int FooterHeight { get; }

        public static int FooterContentHeight { get; }

        static LayoutResolver()
        {
            // Scales the 480-wide footer artwork to screen width; at 720 wide FooterHeight is 150
            // and FooterContentHeight 127, truncated.
            FooterHeight = (int)(FooterImageHeight * (Resolver.Device.ScreenWidth / FooterImageWidth));
            FooterContentHeight = (int)(FooterImageContentHeight * (Resolver.Device.ScreenWidth / FooterImageWidth));
            DeviceAspect = (double)Resolver.Device.ScreenHeight / Resolver.Device.ScreenWidth;
            ContentsAspect = (double)Resolver.AppConfig.ContentsViewBaseHeightPixel / Resolver.AppConfig.ContentsViewBaseWidthPixel;

            // DeviceAspect is assigned above, so this check must stay after it.
            if (NeedResolve)
            {
                // At 768 by 1024, FooterHeight 160 times 0.889 becomes 142, and
                // FooterContentHeight 136 becomes 120.
                FooterHeight = (int)(FooterHeight * (DeviceAspect / NeedResolveRate));
                FooterContentHeight = (int)(FooterContentHeight * (DeviceAspect / NeedResolveRate));
                // Width follows the content aspect at the height left above the footer; the
                // leftover is split equally on both sides.
                WebViewWidth = ((Resolver.Device.ScreenHeight - FooterContentHeight) / ContentsAspect);
                WebViewXConstraint = (int)((Resolver.Device.ScreenWidth - WebViewWidth) / 2);
                // Fits the 720 by 1280 image to screen height: 1024 tall gives width 576 and
                // offset (768 - 576) / 2 = 96.
                NonmemberTopWidth = (Resolver.Device.ScreenHeight / NonmemberTopImageHeight) * NonmemberTopImageWidth;
                NonmemberTopXConstraint = (int)((Resolver.Device.ScreenWidth - NonmemberTopWidth) / 2);
            }

            // Height is recomputed for every screen, using the possibly scaled footer content
            // height.
            WebViewHeight = Resolver.Device.ScreenHeight - FooterContentHeight - Resolver.Device.WebViewDownSize;
        }
    }
}
