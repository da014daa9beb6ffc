/*
 * Exception carrying a ContentsApiStatus that callers read from Status; its message embeds the
 * status name as "Status error! [name]", and the second constructor also keeps an inner exception.
 */
using System;
using Core.Extensions;

namespace Domain.BL.Api.Contents
{
    /// <summary>
    /// Contents webAPIのアプリstatus系のError
    /// </summary>
    class ContentsApiStatusException : Exception
    {
        private readonly ContentsApiStatus status;
        public ContentsApiStatus Status { get { return this.status; } }

        public ContentsApiStatusException(ContentsApiStatus status) : base(string.Format("Status error! [{0}]", status.GetName())) { this.status = status; }
        public ContentsApiStatusException(ContentsApiStatus status, Exception inner) : base(string.Format("Status error! [{0}]", status.GetName()), inner) { this.status = status; }
    }
}
