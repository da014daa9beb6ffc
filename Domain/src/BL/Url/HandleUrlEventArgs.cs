/*
 * Event data holding the URL that a handler matched.
 */
using System;

namespace Domain.BL.Url
{
    public class HandleUrlEventArgs : EventArgs
    {
        public Uri Url { get; }

        public HandleUrlEventArgs(Uri url)
        {
            this.Url = url;
        }
    }
}
