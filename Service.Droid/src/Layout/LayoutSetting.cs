/*
 * Android layout settings: the main layout background uses the Xamarin.Forms default colour.
 */
using Domain.BL.Layout;
using Xamarin.Forms;

namespace Service.Droid.Layout
{
    public class LayoutSetting : ILayoutSetting
    {
        public Color GetMainLayoutBackgroundColor()
        {
            return Color.Default;
        }
    }
}
