/*
 * Reports a charge request response and returns the resulting ChargeReflection asynchronously.
 */
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IChargeRepository
    {
        Task<ChargeReflection> NotifyChargeResultAsync(IChargeRequestResponse response);
    }
}
