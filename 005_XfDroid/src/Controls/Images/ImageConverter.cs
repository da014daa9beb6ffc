using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Xf.Droid.Controls.Images
{
    /// <summary>
    /// Holds no members and is referenced nowhere in these files.
    /// </summary>
    internal class ImageConverter
    {
    }
}
