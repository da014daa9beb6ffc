// Stand-in for Mono.Android's Android.Webkit.WebView: it renders nothing and runs no script. A load
// fetches the page over HTTP with the CookieManager's cookies, hands each redirect to the client's
// ShouldOverrideUrlLoading, and reports the page (or the error) to the client on the loop that loaded it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { Timeout = TimeSpan.FromSeconds(30) };

        readonly List<string> history = new List<string>();
        WebViewClient client;
        int loads;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        /// <summary>
        /// The chrome client is dropped here, so its OnConsoleMessage is never called.
        /// </summary>
        public void SetWebChromeClient(WebChromeClient client)
        {
        }

        public void SetScrollContainer(bool isContainer)
        {
        }

        public void LoadUrl(string url) => Load(url, null, true);

        public void PostUrl(string url, byte[] postData) => Load(url, postData, true);

        public void Reload()
        {
            if (Url != null)
            {
                Load(Url, null, false);
            }
        }

        public bool CanGoBack() => history.Count > 1;

        /// <summary>
        /// With fewer than two pages in the history this throws ArgumentOutOfRangeException.
        /// Android's goBack does nothing when CanGoBack is false.
        /// </summary>
        public void GoBack()
        {
            history.RemoveAt(history.Count - 1);
            Load(history[history.Count - 1], null, false);
        }

        /// <summary>
        /// Nothing is cached here, since every load fetches again, so there is nothing to clear.
        /// </summary>
        public void ClearCache(bool includeDiskFiles)
        {
        }

        public void ClearHistory() => history.RemoveRange(0, Math.Max(0, history.Count - 1));

        public void StopLoading() => loads++;

        public void Destroy()
        {
            loads++;
        }

        /// <summary>
        /// The page navigates by itself, as a link or script in it would: the client may take the URL.
        /// </summary>
        public void Navigate(string url)
        {
            if (client?.ShouldOverrideUrlLoading(this, url) != true)
            {
                LoadUrl(url);
            }
        }

        async void Load(string url, byte[] postData, bool record)
        {
            // A javascript: URL only prints its script here; Android runs it in the current page.
            if (url.StartsWith("javascript:"))
            {
                Console.WriteLine("[js] " + url.Substring(11).Trim());
                return;
            }
            Console.WriteLine($"[webview] load {url}");
            var load = ++loads;
            string title;
            try
            {
                var uri = new System.Uri(url);
                for (var redirects = 0; ; redirects++)
                {
                    var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    request.Headers.TryAddWithoutValidation("User-Agent", Settings.UserAgentString);
                    var cookie = CookieManager.Instance.GetCookie(uri.AbsoluteUri);
                    if (cookie != null)
                    {
                        request.Headers.Add("Cookie", cookie);
                    }
                    var response = await http.SendAsync(request);
                    if (load != loads)
                    {
                        return;
                    }
                    if (response.Headers.TryGetValues("Set-Cookie", out var setCookies))
                    {
                        foreach (var setCookie in setCookies)
                        {
                            CookieManager.Instance.SetCookie(uri.AbsoluteUri, setCookie);
                        }
                    }
                    url = uri.AbsoluteUri;
                    if ((int)response.StatusCode / 100 != 3 || response.Headers.Location == null)
                    {
                        var html = await response.Content.ReadAsStringAsync();
                        title = WebUtility.HtmlDecode(Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value);
                        break;
                    }
                    uri = new System.Uri(uri, response.Headers.Location);
                    // Every redirect continues here as a GET without the body, even 307 and 308.
                    // In a browser those repeat the POST.
                    postData = null;
                    if (redirects == 10)
                    {
                        Fail(load, ClientError.RedirectLoop, "Too many redirects", url);
                        return;
                    }
                    if (client?.ShouldOverrideUrlLoading(this, uri.AbsoluteUri) == true)
                    {
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                var error = e is HttpRequestException
                    ? (e.InnerException is SocketException { SocketErrorCode: SocketError.HostNotFound } ? ClientError.HostLookup : ClientError.Connect)
                    : e is TaskCanceledException ? ClientError.Timeout : ClientError.UnsupportedScheme;
                Fail(load, error, e.Message, url);
                return;
            }
            if (load != loads)
            {
                return;
            }
            Url = url;
            if (record)
            {
                history.Add(url);
            }
            Console.WriteLine($"[webview] loaded {url} \"{title}\"");
            // Both callbacks come together here, after the whole page has arrived. Android calls
            // OnPageStarted when loading begins and OnPageFinished once it ends.
            client?.OnPageStarted(this, url, null);
            client?.OnPageFinished(this, url);
        }

        void Fail(int load, ClientError error, string description, string url)
        {
            if (load != loads)
            {
                return;
            }
            Console.WriteLine($"[webview] error {error} {url}");
            client?.OnReceivedError(this, error, description, url);
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        static readonly string DefaultUserAgent = $"Mozilla/5.0 (Linux; Android {Build.VERSION.Release}; {Build.Model} Build/KTU84P) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/33.0.0.0 Mobile Safari/537.36";

        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public string UserAgentString { get; set; } = DefaultUserAgent;

        public void SetAppCacheEnabled(bool flag)
        {
        }

        public void SetSupportZoom(bool support)
        {
        }

        public static string GetDefaultUserAgent(Context context) => DefaultUserAgent;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
        }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        readonly string message;

        public string Message() => message;
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        public ClientError ErrorCode { get; }
        public string Description { get; }
    }

    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        UnsupportedAuthScheme = -3,
        Authentication = -4,
        ProxyAuthentication = -5,
        Connect = -6,
        Io = -7,
        Timeout = -8,
        RedirectLoop = -9,
        UnsupportedScheme = -10,
        FailedSslHandshake = -11,
        BadUrl = -12,
        File = -13,
        FileNotFound = -14,
        TooManyRequests = -15,
    }
}
