using Core.Extensions;
using Xamarin.Forms;
using Xf.Controls;

namespace Xf.Extensions
{
    public static class LayoutExtensions
    {
        /// <summary>
        /// Adds the image filling the layout; call it before adding the layout's other children
        /// so the image stays behind them.
        /// </summary>
        public static void SetBackGroundImage(this RelativeLayout layout, string fileName)
        {
            layout.AddFilledChild(new FillImage(fileName));
        }
    }
}
