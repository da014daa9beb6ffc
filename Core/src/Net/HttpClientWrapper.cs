using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Extensions;

namespace Core.Net
{
    /// <summary>
    /// Sends one request built from an IHttpCondition: GET puts the parameters into the query, POST
    /// sends them as a form. Cookies of the condition go out, and cookies set by the answer are kept.
    /// </summary>
    public abstract class HttpClientWrapper<T> where T : HttpClientWrapper<T>
    {
        protected readonly IHttpCondition condition;

        readonly CookieContainer cookieContainer = new CookieContainer();

        HttpMethod method = HttpMethod.Get;

        /// <summary>
        /// When set, a redirect is not followed, so its Location header can be read.
        /// </summary>
        protected bool IsRedirectResponse { get; set; }

        protected HttpClientWrapper(IHttpCondition condition)
        {
            this.condition = condition;
        }

        public T Get()
        {
            method = HttpMethod.Get;
            return (T)this;
        }

        public T Post()
        {
            method = HttpMethod.Post;
            return (T)this;
        }

        protected async Task<HttpResponseMessage> ExecuteRequestAsync(CancellationToken ct = default(CancellationToken))
        {
            var retryCount = condition.Retry?.MaxRetryCount ?? 0;
            for (var i = 0; ; i++)
            {
                try
                {
                    return await SendAsync(ct);
                }
                catch (HttpRequestException) when (i < retryCount)
                {
                }
            }
        }

        Task<HttpResponseMessage> SendAsync(CancellationToken ct)
        {
            foreach (Cookie cookie in condition.Cookies ?? new CookieCollection())
            {
                cookieContainer.Add(condition.Uri, new Cookie(cookie.Name, cookie.Value));
            }

            var client = new HttpClient(new HttpClientHandler { CookieContainer = cookieContainer, AllowAutoRedirect = !IsRedirectResponse });
            HttpRequestMessage request;
            if (method == HttpMethod.Post)
            {
                request = new HttpRequestMessage(method, condition.Uri) { Content = new FormUrlEncodedContent(condition.Parameters) };
            }
            else
            {
                var uri = condition.Parameters.Aggregate(condition.Uri, (u, p) => u.AddQueryParameter(p.Key, p.Value));
                request = new HttpRequestMessage(method, uri);
            }

            if (!condition.UserAgent.IsNullOrWhiteSpace())
            {
                request.Headers.TryAddWithoutValidation("User-Agent", condition.UserAgent);
            }

            return client.SendAsync(request, ct);
        }

        public virtual async Task<string> RequestAsStringAsync(CancellationToken ct = default(CancellationToken))
        {
            var response = await ExecuteRequestAsync(ct);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public async Task RequestAsync(CancellationToken ct = default(CancellationToken), bool ensureSuccess = true)
        {
            var response = await ExecuteRequestAsync(ct);
            if (ensureSuccess)
            {
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// The cookies sent with the request and those the answer set, for the request URI.
        /// </summary>
        public CookieCollection GetCookies()
        {
            return cookieContainer.GetCookies(condition.Uri);
        }
    }

    /// <summary>
    /// The plain wrapper, for APIs with no extra answer handling.
    /// </summary>
    public class HttpClientProvider : HttpClientWrapper<HttpClientProvider>
    {
        public HttpClientProvider(IHttpCondition condition) : base(condition)
        {
        }
    }
}
