/*
 * Base for pages built on a RelativeLayout: the web view is placed at fixed LayoutResolver sizes,
 * and the footer is pinned to the bottom edge. SetSupportMenu can lay a support menu over both.
 * Footer taps and support menu events are routed into the web view, PlayMovie and CacheClear.
 * TapSupport expects SetSupportMenu to have run, since only TapBack allows a null SupportMenu, and
 * the URL and script taps expect a FooterButton as the sender.
 */
using System;
using Domain;
using Domain.BL.Layout;
using Domain.BL.Sound;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls.Footer;
using Xf.Controls.UserDialogs;
using Xf.Controls.Web;
using Xf.Page.Contents;
using Xf.Page.Movie;

namespace Xf.Page
{
    /// <summary>
    /// Page with a web view on top, the footer below it and the support menu over them.
    /// </summary>
    public class WebViewPageBase : PageBase
    {
        protected readonly RelativeLayout mainLayout = new RelativeLayout();

        protected XWebView WebView { get; }

        protected Footer Footer { get; }

        protected SupportMenu SupportMenu { get; private set; }

        public WebViewPageBase()
        {
            mainLayout.BackgroundColor = Resolver.LayoutSetting.GetMainLayoutBackgroundColor();
            // BuildWebView is virtual and called from this constructor, so an override runs before
            // the subclass's constructor body and may rely only on its field initializers.
            WebView = BuildWebView();
            // A back tap that only closes the open support menu reaches OnTapBack as such.
            Footer = new Footer
            {
                TapBack = async () => OnTapBack(Footer, SupportMenu != null && await SupportMenu.Hide()),
                TapReload = () => WebView.Reload(),
                TapSupport = () => SupportMenu.SwitchVisible(),
                TapUrlLink = (s) => LoadUrl(((FooterButton)s).ButtonInformation.FooterButtonAction.Url),
                TapCallbackJS = (s) => WebView.InjectJs(((FooterButton)s).ButtonInformation.FooterButtonAction.CallbackScript),
            };

            mainLayout.Children.Add(WebView,
                Constraint.Constant(LayoutResolver.WebViewXConstraint), Constraint.Constant(0),
                Constraint.Constant(LayoutResolver.WebViewWidth), Constraint.Constant(LayoutResolver.WebViewHeight));
            // The Y position is recomputed from the parent's height, so the footer stays on the
            // bottom edge as the page resizes. It is added after the web view, so it draws over
            // it.
            mainLayout.Children.Add(Footer,
                Constraint.Constant(0), Constraint.RelativeToParent(p => p.Height - Footer.FooterHeight),
                Constraint.RelativeToParent(p => p.Width), Constraint.Constant(Footer.FooterHeight));
        }

        protected virtual XWebView BuildWebView()
        {
            return new XWebView();
        }

        /// <summary>
        /// Builds the support menu over the web view and binds its buttons.
        /// </summary>
        protected void SetSupportMenu()
        {
            SupportMenu = new SupportMenu();
            SupportMenu.OnLoadUrl += (s, url) => WebView.LoadUrl(url);
            SupportMenu.OnCallbackJS += (s, e) => WebView.InjectJs(e.CallbackScript);
            SupportMenu.OnPlayMovie += (s, e) => PlayMovie(MovieType.Opening);
            SupportMenu.TapReload += (s, e) => WebView.Reload();
            SupportMenu.TapCacheClear += (s, e) => CacheClear();

            // Added last, so it covers the web view and the footer, but its height stops
            // FooterContentHeight short of the bottom, leaving the footer uncovered.
            mainLayout.Children.Add(SupportMenu, Constraint.Constant(0), Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width), Constraint.RelativeToParent(p => p.Height - LayoutResolver.FooterContentHeight));
        }

        /// <summary>
        /// Relative footer URLs are resolved against the contents server.
        /// </summary>
        void LoadUrl(string url)
        {
            // A base ending in /app/ plus mypage/top gives /app/mypage/top; without that trailing
            // slash, the app segment is replaced. An absolute string, such as button 3's, passes
            // through unchanged.
            WebView.LoadUrl(new Uri(Resolver.AppConfig.ContentsUrl, url));
        }

        protected void OnStartLoading()
        {
            Footer.OnStartLoading();
        }

        protected void OnFinishLoading(Uri url)
        {
            Footer.OnFinishLoading();
        }

        /// <summary>
        /// Plays the movie over the page; the movie ends when MoviePlayer removes its view.
        /// </summary>
        protected void PlayMovie(MovieType type)
        {
            // Declared before assignment so the handler can unsubscribe itself. It fires
            // OnMovieFinished once, on the first removal of a MovieView, and ignores other removed
            // children.
            EventHandler<ElementEventArgs> finished = null;
            finished = (s, e) =>
            {
                if (e.Element is MovieView)
                {
                    mainLayout.ChildRemoved -= finished;
                    Resolver.OnMovieFinished(this, EventArgs.Empty);
                }
            };
            mainLayout.ChildRemoved += finished;

            Resolver.OnMoviePlay(this, EventArgs.Empty);
            new MoviePlayer(type, mainLayout).Play();
        }

        protected async void CacheClear()
        {
            if (!await UserDialog.ConfirmAsync<CacheClearMessage>())
            {
                return;
            }

            // If the web view offers no cache-clear action, this step is skipped, but
            // OnCacheCleared and the completion alert still follow.
            WebView.TryClearWebViewCache?.Invoke();
            Resolver.OnCacheCleared(this, EventArgs.Empty);
            await UserDialog.AlertAsync<CacheClearCompleteMessage>();
        }

        /// <summary>
        /// Empty here, so a page that does not override it ignores back taps.
        /// </summary>
        protected virtual void OnTapBack(object s, bool isSupportClose)
        {
        }
    }
}
