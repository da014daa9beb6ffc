/*
 * Wraps the platform web view cookie store for shared code. Cookies are read per URI and written
 * singly or as DomainCookies groups. AcceptCookie controls whether the view takes cookies at all.
 */
using System;
using Core.Net;
using System.Net;
using System.Collections.Generic;

namespace Domain.BL.Net
{
    /// <summary>
    /// UIWebView用のCookieを操作するためのIF
    /// </summary>
    public interface IWebViewCookieService
    {
        /// <summary>
        /// Cookieの受け取り可否
        /// </summary>
        bool AcceptCookie { get; set; }

        /// <summary>
        /// Cookieの取得
        /// </summary>
        /// <returns>The cookies.</returns>
        /// <param name="uri">URI.</param>
        IEnumerable<Cookie> GetCookies(Uri uri);

        /// <summary>
        /// Adds one System.Net.Cookie scoped to the given URI.
        /// </summary>
        void SetCookie(Uri uri, Cookie cookie);

        /// <summary>
        /// Writes one DomainCookies group; the List overload below takes several groups in one
        /// call.
        /// </summary>
        void SetCookie(DomainCookies domainCookies);

        void SetCookie(List<DomainCookies> domainCookieList);

        /// <summary>
        /// DataをCookieManagerからディスクに書き出し
        /// </summary>
        void Flush();

        void RemoveAllCookie();
    }
}
