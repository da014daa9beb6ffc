// Stand-in for the GifImageView library (Felipecsl.GifImageViewLibrary): it shows nothing.
using Android.Content;
using Android.Views;

namespace Felipecsl.GifImageViewLibrary
{
    public class GifImageView : View
    {
        public GifImageView(Context context) : base(context)
        {
        }

        public void SetBytes(byte[] bytes)
        {
        }

        public void StartAnimation()
        {
        }
    }
}
