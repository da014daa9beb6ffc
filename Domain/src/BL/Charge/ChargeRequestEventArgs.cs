/*
 * Event payload that reports a charge request together with its resulting status and numeric
 * response code, all set once at construction.
 */
using System;

namespace Domain.BL.Charge
{
    public class ChargeRequestEventArgs : EventArgs
    {
        public ChargeRequest Request { get; }
        public ChargeRequestStatus Status { get; }
        public int ResponseCode { get; }

        public ChargeRequestEventArgs(ChargeRequest request, ChargeRequestStatus status, int responseCode)
        {
            Request = request;
            Status = status;
            ResponseCode = responseCode;
        }

    }
}
