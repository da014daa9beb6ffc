/*
 * Absolute Uri built by resolving a relative path against the TorritiaUrl from the app config,
 * read once per type, with app_id appended unless needAppId is false.
 */
using System;
using Core.Extensions;

namespace Domain.BL.Torritia
{
    public class TorritiaUri : Uri
    {
        private static readonly Uri baseUri = Resolver.AppConfig.TorritiaUrl ;

        public TorritiaUri(string relativeUrl, bool needAppId = true)
            : base(needAppId ? new Uri(baseUri, relativeUrl).AddQueryParameter("app_id", Resolver.AppConfig.AppId).AbsoluteUri : new Uri(baseUri, relativeUrl).AbsoluteUri)
        {
        }
    }
}
