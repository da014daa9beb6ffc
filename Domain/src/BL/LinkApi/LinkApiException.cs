/*
 * Exception that carries a LinkApiStatusCode alongside its message, Error unless the caller passes
 * another code; the second constructor also keeps the causing exception as InnerException.
 */
namespace Domain.BL.LinkApi
{
    using System;

    class LinkApiException : Exception
    {
        public LinkApiStatusCode Status { get; } = LinkApiStatusCode.Error;

        public LinkApiException(string message, LinkApiStatusCode status = LinkApiStatusCode.Error) : base(message)
        {
            Status = status;
        }

        public LinkApiException(string message, Exception innerException, LinkApiStatusCode status = LinkApiStatusCode.Error) : base(message, innerException)
        {
            Status = status;
        }
    }
}
