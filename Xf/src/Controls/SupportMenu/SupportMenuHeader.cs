/*
 * Horizontal row of four image buttons, each forwarding its tap to one event with this row as the
 * sender. AddButton also builds SupportMenuDetail's buttons, appending them in call order, which
 * is the on-screen order.
 */
using System;
using Domain.Config.Support;
using Xamarin.Forms;

namespace Xf.Controls.SupportMenu
{
    /// <summary>
    /// Support menu's top row: movie, reload, cache clear and the how-to-play page.
    /// </summary>
    public class SupportMenuHeader : StackLayout
    {
        public event EventHandler OnTapMovieButton;

        public event EventHandler OnTapReload;

        public event EventHandler OnTapCacheClear;

        public event EventHandler<Uri> OnTapLoadUrlButton;

        public SupportMenuHeader()
        {
            Orientation = StackOrientation.Horizontal;
            AddButton(this, "btn_support_movie.png", () => OnTapMovieButton?.Invoke(this, EventArgs.Empty));
            AddButton(this, "btn_support_reload.png", () => OnTapReload?.Invoke(this, EventArgs.Empty));
            AddButton(this, "btn_support_cache_clear.png", () => OnTapCacheClear?.Invoke(this, EventArgs.Empty));
            // HowToPlayUrl is read at tap time here, unlike the detail list, which reads its URLs
            // at construction.
            AddButton(this, "btn_support_how_to_play.png", () => OnTapLoadUrlButton?.Invoke(this, SupportConfig.HowToPlayUrl));
        }

        internal static void AddButton(StackLayout layout, string image, Action tap)
        {
            var button = new ImageButton(image);
            button.Tap += (s, e) => tap();
            layout.Children.Add(button);
        }
    }
}
