using System;
using Domain.BL.Url;
using Core.Extensions;

namespace Domain.BL.Contents
{
    /// <summary>
    /// Catches script-API and app-control URLs from the web view.
    /// </summary>
    public class ContentsUrlHandler : IUrlHandler
    {
        public event EventHandler<HandleUrlEventArgs> OnJsApiRequested;
        public event EventHandler<HandleUrlEventArgs> OnJsAppControlRequested;

        public bool ShouldHandle(Uri url)
        {
            // Script requests are checked before app control.
            if (RaiseOnJsApiRequestedIfNeeded(url))
            {
                return true;
            }

            if (RaiseOnAppControl(url))
            {
                return true;
            }

            return false;
        }

        private bool RaiseOnJsApiRequestedIfNeeded(Uri url)
        {
            var queryDictionary = url.ParseQuery();
            if (!url.StartsWith("appcall://") && !queryDictionary.ContainsKey("nativeapp"))
                return false;

            OnJsApiRequested(this, new HandleUrlEventArgs(url));

            // A nativeapp URL still raises the event but returns false, so it is not marked
            // handled.
            return !queryDictionary.ContainsKey("nativeapp");
        }

        /// <summary>
        /// Raises the app-control event for URLs starting with link:app_control.
        /// </summary>
        private bool RaiseOnAppControl(Uri url)
        {
            if (!url.StartsWith("link:app_control"))
                return false;

            OnJsAppControlRequested(this, new HandleUrlEventArgs(url));
            return true;
        }
    }
}
