/*
 * Shows the shared XWebView element on Android as a native WebView with JavaScript and DOM storage
 * enabled and the element's user agent applied. The renderer fills the element's action properties
 * with closures over the native control, so the element can load, post, reload, go back, inject
 * script and clear the cache through them. XWebViewClient reports page start, page finish and
 * main-frame errors back to the element and tracks whether the load failed. ChromeClient copies
 * JavaScript console output to the Android log. Disposal stops loading, detaches both clients and
 * destroys the WebView.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Android.Widget;
using Service.Droid.Error;
using Android.OS;
using Domain.BL.Error;
using Domain;
using Xamarin.Forms.Platform.Android;
using static Android.Webkit.WebView;
using Xf.Controls.Web;
using Service.Droid;
using Core.Extensions;

[assembly: Xamarin.Forms.ExportRenderer(typeof(XWebView), typeof(Xf.Droid.Controls.Web.XWebViewRenderer))]

namespace Xf.Droid.Controls.Web
{
    public class XWebViewRenderer : ViewRenderer<XWebView, Android.Webkit.WebView>
    {
        public XWebViewRenderer()
        {
        }

        /// <summary>
        /// The status bar is shown on every element change; the native WebView is built only for
        /// the first element and later ones are bound to it.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<XWebView> e)
        {
            base.OnElementChanged(e);
            Service.Droid.App.Instance.ShowStatusBar?.Invoke();

            // A new element in place of an old one gets the built WebView's client and actions.
            if (e.OldElement != null)
            {
                if (e.NewElement != null)
                {
                    Control.SetWebViewClient(new XWebViewClient(this.Element));
                    BindAction();
                }
                return;
            }

            var webView = this.BuildWebView();
            webView.SetWebViewClient(new XWebViewClient(this.Element));
            webView.SetWebChromeClient(new ChromeClient());
            SetNativeControl(webView);

            BindAction();
        }

        /// <summary>
        /// Wide viewport and overview mode are set only from KitKat onward. The element's user
        /// agent replaces the default only when IsNullOrWhiteSpace reports it as not blank.
        /// </summary>
        Android.Webkit.WebView BuildWebView()
        {
            var webView = new Android.Webkit.WebView(this.Context);

            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetAppCacheEnabled(true);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.Settings.UseWideViewPort = true;
                webView.Settings.LoadWithOverviewMode = true;
            }
            webView.SetScrollContainer(false);
            webView.Settings.SetSupportZoom(true);
            if (!this.Element.UserAgent.IsNullOrWhiteSpace())
            {
                webView.Settings.UserAgentString = this.Element.UserAgent;
            }

            return webView;
        }

        void BindAction()
        {
            // Each closure reads Control when it is invoked, so it acts on the native view that is
            // current at that moment. Post data is turned into bytes with GetBytesFromUTF8.
            this.Element.LoadUrlAction = (url) => this.Control.LoadUrl(url.AbsoluteUri);
            this.Element.PostUrlAction = (url, postData) => this.Control.PostUrl(url.ToString(), postData.GetBytesFromUTF8());

            this.Element.ReloadAction = () => this.Control.Reload();
            // Returns false without navigating when the history holds no earlier page.
            this.Element.TryGoBackAction = () =>
            {
                if (Control.CanGoBack() == false) { return false; }
                this.Control.GoBack();
                return true;
            };
            this.Element.InjectJsAction = (script) =>
            {
                // The script runs by being loaded as a javascript: URL in the current page.
                this.Control?.LoadUrl($"javascript: {script}");
            };
            // Clears the cache, including its files on disk, then the history. Any exception
            // yields false.
            this.Element.TryClearWebViewCache = () =>
            {
                try
                {
                    this.Control.ClearCache(true);
                    this.Control.ClearHistory();
                    return true;
                }
                catch
                {
                    return false;
                }
            };
        }

        /// <summary>
        /// Native cleanup happens only when disposing is true, and it runs before base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Resolver.Logging.Debug("WebView", $"Disposing : {disposing}");
            if (disposing)
            {
                Control?.StopLoading();
                CleanUp();
            }

            base.Dispose(disposing);
        }

        public void CleanUp()
        {
            // Returns early when no native control exists, so a call after teardown does nothing.
            if (Control == null) { return; }

            Resolver.Logging.Debug("WebView", "CleanUp");

            Control.StopLoading();
            // WebViewClient won't be used anymore
            Control.SetWebViewClient(null);

            // WebChromeClient won't be used anymore
            Control.SetWebChromeClient(null);

            Control.Destroy();
        }
    }

    /// <summary>
    /// Forwards navigation callbacks to the element it was built with. The renderer sets a new
    /// instance whenever it binds a new element.
    /// </summary>
    class XWebViewClient : WebViewClient
    {
        readonly XWebView xWebView;

        /// <summary>
        /// Reset to true on each navigation or page start, set false after an error, and passed
        /// to OnPageFinished to tell success from failure.
        /// </summary>
        bool isFinish = true;

        /// <summary>
        /// Maps a ClientError code to the WebViewException that is passed to the element and to the
        /// error handler.
        /// </summary>
        WebViewExceptionFactory webViewExceptionFactory = new WebViewExceptionFactory();

        internal XWebViewClient(XWebView xWebView)
        {
            this.xWebView = xWebView;
        }

        public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
        {
            isFinish = true;
            base.OnPageStarted(view, url, favicon);
            xWebView.OnPageStarted();
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            // Reports view.Url, the page the WebView now shows, instead of the url argument. For
            // example, OnPageStarted sets the flag true and a main-frame error sets it false, so
            // this call passes false.
            xWebView.OnPageFinished(new Uri(view.Url), this.isFinish);
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            isFinish = true;
            // The element's delegate decides; returning true keeps the WebView from loading the
            // URL itself.
            return xWebView.ShouldOverrideUrlLoadingAction(url);
        }

        /// <summary>
        /// Forwards the request-based error overload to the code-based one, so both paths report
        /// errors the same way; a failed sub-resource of the page is not a page error.
        /// </summary>
        public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
        {
            if (!request.IsForMainFrame) { return; }
            this.OnReceivedError(view, error.ErrorCode, error.Description, request.Url.ToString());
        }

        /// <summary>
        /// The element decides whether to alert and returns the LoadType to follow; only
        /// LoadErrorPage loads the error page. If any step throws before isFinish is cleared, the
        /// flag stays true and the exception goes to ErrorHandler.
        /// </summary>
        public override void OnReceivedError(Android.Webkit.WebView view, ClientError errorCode, string description, string failingUrl)
        {
            try
            {
                var ex = webViewExceptionFactory.CreateForClientError(errorCode);
                var res = this.xWebView.ShowErrorAlertIfNeeded<WebViewException>(ex);
                if (res == LoadType.LoadErrorPage) { this.xWebView.LoadErrorPage(); }
                isFinish = false;
                Domain.BL.Error.ErrorHandler.Handle(ex);
            }
            catch (Exception e)
            {
                Domain.BL.Error.ErrorHandler.Handle(e);
            }
        }

    }

    class ChromeClient : WebChromeClient
    {
        public ChromeClient()
        {
        }

        /// <summary>
        /// Logs each JavaScript console message at info level under the tag "js console", then
        /// returns the base result.
        /// </summary>
        public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
        {
            Android.Util.Log.Info("js console", consoleMessage.Message());
            return base.OnConsoleMessage(consoleMessage);
        }

    }
}
