using System;
using Core.Extensions;

namespace Domain.BL.Api.Torritia
{
    /// <summary>
    /// torritia webAPIのアプリstatus系のError
    /// </summary>
    public class TorritiaApiStatusException : Exception
    {
        /// <summary>
        /// Exception that carries the torritia API status so that callers can branch on it.
        /// </summary>
        private readonly TorritiaApiStatus status;

        public TorritiaApiStatus Status
        {
            get { return this.status; }
        }

        /// <summary>
        /// The message includes the status name, for example Status error! [Name].
        /// </summary>
        public TorritiaApiStatusException(TorritiaApiStatus status) : base(string.Format("Status error! [{0}]", status.GetName())) { this.status = status; }
        public TorritiaApiStatusException(TorritiaApiStatus status, Exception inner) : base(string.Format("Status error! [{0}]", status.GetName()), inner) { this.status = status; }
    }
}
