/*
 * Exception carrying a ServiceCheckApiStatus for callers to branch on through Status; both
 * constructors put the status name into the message as "Status error! [name]", and the second also
 * wraps an inner exception.
 */
using System;
using Core.Extensions;

namespace Domain.BL.Api.ServiceCheck
{
    /// <summary>
    /// ServiceCheck webAPIのアプリstatus系のError
    /// </summary>
    class ServiceCheckApiStatusException : Exception
    {
        private readonly ServiceCheckApiStatus status;

        public ServiceCheckApiStatus Status
        {
            get { return this.status; }
        }

        public ServiceCheckApiStatusException(ServiceCheckApiStatus status) : base(string.Format("Status error! [{0}]", status.GetName())) { this.status = status; }
        public ServiceCheckApiStatusException(ServiceCheckApiStatus status, Exception inner) : base(string.Format("Status error! [{0}]", status.GetName()), inner) { this.status = status; }
    }
}
