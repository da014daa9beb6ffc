using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace Core.Net
{
    public interface IHttpCondition
    {
        Uri Uri { get; }

        string UserAgent { get; }

        CookieCollection Cookies { get; }

        RequestParameters Parameters { get; }

        RetrySetting Retry { get; }
    }

    /// <summary>
    /// Request target, headers and parameters; Parameters is never null.
    /// </summary>
    public class HttpCondition : IHttpCondition
    {
        public HttpCondition(Uri uri, RequestParameters parameters = null)
        {
            Uri = uri;
            Parameters = parameters ?? new RequestParameters();
        }

        public Uri Uri { get; }

        public string UserAgent { get; set; }

        public CookieCollection Cookies { get; set; }

        public RequestParameters Parameters { get; }

        public RetrySetting Retry { get; set; }
    }

    /// <summary>
    /// Ordered request parameters; a later value replaces an earlier one with the same key.
    /// </summary>
    public class RequestParameters : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

        public RequestParameters Add(string key, string value)
        {
            parameters.RemoveAll(p => p.Key == key);
            parameters.Add(new KeyValuePair<string, string>(key, value ?? string.Empty));
            return this;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => parameters.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// How many times a failed request is sent again.
    /// </summary>
    public class RetrySetting
    {
        public RetrySetting(int maxRetryCount)
        {
            MaxRetryCount = maxRetryCount;
        }

        public int MaxRetryCount { get; }
    }
}
