/*
 * Declares an internal class that has no members of any kind.
 */
using Android.Content;
using Android.Graphics;

namespace Xf.Droid.Controls.Images
{
    internal class ImageConverter
    {
    }
}
