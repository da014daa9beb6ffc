/*
 * Payment error codes for charge reflection. 9999 stands for any unrecognized error.
 */
namespace Domain.BL.Charge
{
    public enum ChargeReflectionPaymentErrorStatus
    {
        InsufficientParameterError = 1,
        InvalidParameterError = 2,    
        VerificationError = 3,
        UnknownError = 9999,
    }
}
