/*
 * Shows the shared XGifImage element on Android as a GifImageView. When the renderer first gets an
 * element, it creates the native view and gives the element its Start method. The element then
 * calls Start with raw GIF bytes to load them and begin the animation.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Felipecsl.GifImageViewLibrary;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xf.Controls.Images.XGifImage), typeof(Xf.Droid.Controls.Images.GifImageViewRenderer))]

namespace Xf.Droid.Controls.Images
{
    class GifImageViewRenderer: ViewRenderer<Xf.Controls.Images.XGifImage, GifImageView>
    {
        public GifImageViewRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xf.Controls.Images.XGifImage> e)
        {
            base.OnElementChanged(e);

            // Only the first attach builds the view. An element that replaces an old one keeps the
            // existing view and is not given Start.
            if (e.OldElement == null && Element != null)
            {
                if (e != null)
                {
                    var gifImageView = new GifImageView(Xamarin.Forms.Forms.Context);

                    SetNativeControl(gifImageView);

                    Element.Start = Start;
                }
            }
        }

        public void Start(byte[] bytes)
        {
            Control?.SetBytes(bytes);
            Control?.StartAnimation();
        }
    }
}
