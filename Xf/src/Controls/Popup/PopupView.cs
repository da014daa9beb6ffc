/*
 * Overlay holding a web view and a close button, both sized as fractions of the parent. Show loads
 * the banner page for an id and makes the overlay visible.
 */
using System;
using Domain;
using Xamarin.Forms;
using Xf.Controls.Web;

namespace Xf.Controls.Popup
{
    /// <summary>
    /// Popup banner: the banner page from the contents server with a close button. Hidden until
    /// a banner is shown; closing hides it and calls TapClose.
    /// </summary>
    public class PopupView : RelativeLayout
    {
        public readonly XWebView webView = new XWebView();

        public Action TapClose;

        public PopupView()
        {
            var close = new ImageButton("btn_close.png");
            close.Tap += (s, e) =>
            {
                IsVisible = false;
                TapClose?.Invoke();
            };

            Children.Add(webView,
                Constraint.RelativeToParent(p => p.Width * 0.05), Constraint.RelativeToParent(p => p.Height * 0.1),
                Constraint.RelativeToParent(p => p.Width * 0.9), Constraint.RelativeToParent(p => p.Height * 0.7));
            // With a 400×800 parent, the web view sits at (20,80) sized 360×560, and the close
            // button sits at (332,32) sized 48×48. Both sides of the button use the width, so it
            // stays square. It is added last so it draws over the web view.
            Children.Add(close,
                Constraint.RelativeToParent(p => p.Width * 0.83), Constraint.RelativeToParent(p => p.Height * 0.04),
                Constraint.RelativeToParent(p => p.Width * 0.12), Constraint.RelativeToParent(p => p.Width * 0.12));
            IsVisible = false;
        }

        public void ShowStartUpPopupBanner(int id) => Show(id);

        public void ShowResumePopupBanner(int id) => Show(id);

        void Show(int id)
        {
            // ContentsUrl's text is joined directly, so it must end in a slash. For example, id 7
            // gives ...popup/banner?pop_up_id=7.
            webView.LoadUrl(new Uri($"{Resolver.AppConfig.ContentsUrl}popup/banner?pop_up_id={id}"));
            IsVisible = true;
        }
    }
}
