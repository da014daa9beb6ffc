/*
 * Carries the IChargeReflector passed to its constructor to handlers of a charge-response event.
 */
using System;

namespace Domain.BL.Charge
{
    public class ChargeReceiveResponseEventArgs : EventArgs
    {
        public IChargeReflector ChargeReflector { get; }

        public ChargeReceiveResponseEventArgs(IChargeReflector reflector)
        {
            ChargeReflector = reflector;
        }
    }
}
