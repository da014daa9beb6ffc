using System;
using System.Collections.Generic;
using Core.Net;
using Domain;
using Domain.BL.Error;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls.UserDialogs;

namespace Xf.Controls.Web
{
    /// <summary>
    /// Forms side of the native web view. The renderer sets the *Action members and reports the
    /// page events back; a load asked for before the renderer is bound runs once it binds.
    /// </summary>
    public class XWebView : View
    {
        Action<Uri> loadUrlAction;
        Uri pendingUrl;

        public string UserAgent { get; set; }

        public List<DomainCookies> DomainCookieList { get; set; }

        public Action OnPageStartedAction { get; set; }

        public Action<Uri> OnPageFinishedAction { get; set; }

        public Func<string, bool> ShouldOverrideUrlLoadingAction { get; set; }

        public Action<Uri> LoadUrlAction
        {
            get { return loadUrlAction; }
            set
            {
                loadUrlAction = value;
                var url = pendingUrl;
                pendingUrl = null;
                if (url != null)
                {
                    Device.BeginInvokeOnMainThread(() => value(url));
                }
            }
        }

        public Action<Uri, string> PostUrlAction { get; set; }

        public Action ReloadAction { get; set; }

        public Func<bool> TryGoBackAction { get; set; }

        public Action<string> InjectJsAction { get; set; }

        public Func<bool> TryClearWebViewCache { get; set; }

        public void SetCookies()
        {
            Resolver.WebViewCookieService.SetCookie(DomainCookieList);
        }

        public void LoadUrl(Uri url)
        {
            if (LoadUrlAction == null)
            {
                pendingUrl = url;
                return;
            }
            LoadUrlAction(url);
        }

        public void PostUrl(Uri url, string postData) => PostUrlAction?.Invoke(url, postData);

        public void InjectJs(string script) => InjectJsAction?.Invoke(script);

        public bool TryGoBack() => TryGoBackAction?.Invoke() ?? false;

        public void Reload() => ReloadAction?.Invoke();

        public void OnPageStarted() => OnPageStartedAction?.Invoke();

        /// <summary>
        /// isFinish is false when the load ended in an error; only a finished load is reported.
        /// </summary>
        public void OnPageFinished(Uri url, bool isFinish)
        {
            if (isFinish)
            {
                OnPageFinishedAction?.Invoke(url);
            }
        }

        /// <summary>
        /// A redirect loop asks for the error page; any other T error offers a reload, which
        /// reloads when accepted. Other errors are ignored.
        /// </summary>
        public LoadType ShowErrorAlertIfNeeded<T>(Exception e) where T : IWebViewException
        {
            if (!(e is T error))
            {
                return LoadType.Ignore;
            }
            if (error.IsRedirectLoop)
            {
                return LoadType.LoadErrorPage;
            }

            ActionExecutor.ExecuteTask(async () =>
            {
                await UserDialog.AlertAsync<WebviewReloadMessage>();
                Reload();
            });
            return LoadType.ShowReloadAlert;
        }

        public void LoadErrorPage()
        {
            LoadUrl(new Uri("about:blank"));
        }
    }
}
