/*
 * Tells whether a charge status can be consumed: only Success and Granted can, and every other
 * value, defined or not, returns false.
 */
namespace Domain.BL.Charge
{
    public static class ChargeReflectionStatusExtension
    {
        public static bool IsConsumable(this ChargeReflectionStatus status)
        {
            switch (status)
            {
                case ChargeReflectionStatus.Success:
                case ChargeReflectionStatus.Granted:
                    return true;
                default:
                    return false;
            }
        }
    }
}
