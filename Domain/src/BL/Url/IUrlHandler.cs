/*
 * Tells whether this handler should process the given URL.
 */
using System;

namespace Domain.BL.Url
{
    public interface IUrlHandler
    {
        bool ShouldHandle(Uri url);
    }
}
