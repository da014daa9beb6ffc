/*
 * Store purchase contract. CanPayment tells whether payment is possible, and RequestAsync starts a
 * request but returns no result. Responses arrive only through the OnReceiveResponse and OnRestart
 * events.
 */
using System;
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IChargeRequestService
    {
        bool CanPayment { get; }

        event EventHandler<ChargeReceiveResponseEventArgs> OnReceiveResponse;

        event EventHandler<ChargeReceiveResponseEventArgs> OnRestart;

        Task RequestAsync(ChargeRequest request);

        Task GrantItemIfNeeded();
    }
}
