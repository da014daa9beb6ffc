/*
 * Pairs one site's Uri, fixed at construction, with a CookieCollection that starts empty and
 * collects cookies through Add.
 */
using System;
using System.Net;

namespace Core.Net
{
    /// <summary>
    /// Cookies that belong to one site.
    /// </summary>
    public class DomainCookies
    {
        public DomainCookies(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        public CookieCollection Cookies { get; } = new CookieCollection();

        public void Add(Cookie cookie)
        {
            Cookies.Add(cookie);
        }
    }
}
