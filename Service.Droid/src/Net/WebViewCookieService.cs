/*
 * Reads and writes cookies in the shared Android WebView cookie store through the CookieManager
 * singleton. Every setter ends up in the single-cookie overload, which stores only name=value
 * against the absolute URL, so other Cookie properties such as path or expiry are not passed on.
 * Flush syncs the store through CookieSyncManager.
 */
namespace Service.Droid.Net
{
    using System;
    using Android.Webkit;
    using System.Collections.Generic;
    using System.Net;
    using Core.Extensions;
    using Core.Net;
    using Domain.BL.Net;

    public class WebViewCookieService : IWebViewCookieService
    {
        public bool AcceptCookie
        {
            get { return CookieManager.Instance.AcceptCookie(); }
            set { CookieManager.Instance.SetAcceptCookie(value); }
        }

        public void SetCookie(Uri url, Cookie cookie)
        {
            CookieManager.Instance.SetCookie(url.AbsoluteUri, $"{cookie.Name}={cookie.Value}");
        }

        public void SetCookie(DomainCookies domainCookies)
        {
            foreach (Cookie cookie in domainCookies.Cookies)
            {
                this.SetCookie(domainCookies.Uri, cookie);
            }
        }

        public void SetCookie(List<DomainCookies> domainCookieList)
        {
            domainCookieList.ForEach(dc => this.SetCookie(dc));
        }

        /// <summary>
        /// Splits the Cookie header that the store returns for the URL on ';', then splits each
        /// pair on '=' and trims both parts. A null header yields an empty sequence.
        /// </summary>
        public IEnumerable<Cookie> GetCookies(Uri uri)
        {
            var cookieHeader = CookieManager.Instance.GetCookie(uri.AbsoluteUri);
            if (cookieHeader == null)
            {
                yield break;
            }
            var cookieStringList = cookieHeader.Split(';');
            foreach (string cookieString in cookieStringList)
            {
                var kv = cookieString.SplitKeyValue('=');
                yield return new Cookie(kv.Key.Trim(), kv.Value.Trim());
            }
        }

        public void RemoveAllCookie()
        {
            CookieManager.Instance.RemoveAllCookie();
        }

        public void Flush()
        {
            CookieSyncManager.Instance.Sync();
        }
    }
}
