/*
 * Extension helpers for absolute Uri values: query parsing into a dictionary or a JSON object,
 * appending one escaped query pair, and text-prefix checks on AbsoluteUri.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace Core.Extensions
{
    public static class UriExtensions
    {
        /// <summary>
        /// The decoded query parameters; a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> ParseQuery(this Uri uri)
        {
            var query = new Dictionary<string, string>();
            // Empty parts are skipped, and UrlDecode turns '+' into a space: '?a=1&b=x+y&a=2'
            // gives a=2 and b='x y'.
            foreach (var pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.SplitKeyValue('=');
                query[WebUtility.UrlDecode(kv.Key)] = WebUtility.UrlDecode(kv.Value);
            }
            return query;
        }

        /// <summary>
        /// The query parameters as one JSON object of strings.
        /// </summary>
        public static string ParseQueryToJson(this Uri uri) => JsonConvert.SerializeObject(uri.ParseQuery());

        public static Uri AddQueryParameter(this Uri uri, string key, string value)
        {
            var builder = new UriBuilder(uri);
            // A null value becomes an empty one. For example, key b and value 'x y' append
            // 'b=x%20y'.
            var parameter = $"{Uri.EscapeDataString(key)}={Uri.EscapeDataString(value ?? string.Empty)}";
            // The leading '?' is trimmed so the rebuilt query does not start with two.
            builder.Query = string.IsNullOrEmpty(builder.Query) ? parameter : $"{builder.Query.TrimStart('?')}&{parameter}";
            return builder.Uri;
        }

        public static bool StartsWith(this Uri uri, Uri prefix) => uri.StartsWith(prefix.AbsoluteUri);

        /// <summary>
        /// This is an ordinal text prefix, not a path-segment match, so '/a' also matches '/ab'.
        /// </summary>
        public static bool StartsWith(this Uri uri, string prefix) => uri.AbsoluteUri.StartsWith(prefix, StringComparison.Ordinal);
    }
}
