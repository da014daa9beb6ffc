/*
 * Supplies the Xamarin.Forms Color for the main layout background, so each platform can pick its
 * own.
 */
using Xamarin.Forms;

namespace Domain.BL.Layout
{
    public interface ILayoutSetting
    {
        /// <summary>
        /// ユーザー情報を引き継いだ画面での背景色.
        /// </summary>
        /// <returns>The pretection layout background color.</returns>
        Color GetMainLayoutBackgroundColor();
    }
}
