/*
 * Failure response: it carries a message, defaults Status to Error, and starts with an empty
 * Contents list, so the callback script serializes contents as [].
 */
namespace Domain.BL.LinkApi
{
    using System;
    using System.Collections.Generic;

    class LinkApiErrorResponse : ILinkApiResponse
    {
        public LinkApiStatusCode? Status { get; set; }
        public string Message { get; }
        public List<object> Contents { get; set; } = new List<object>();
        public LinkApiErrorResponse(string message, LinkApiStatusCode status = LinkApiStatusCode.Error)
        {
            Message = message;
            Status = status;
        }

        /// <summary>
        /// Uses e.ToString(), which includes the exception type and stack trace, not just
        /// e.Message.
        /// </summary>
        public LinkApiErrorResponse(Exception e, LinkApiStatusCode status = LinkApiStatusCode.Error) : this(e.ToString(), status) { }
    }
}
