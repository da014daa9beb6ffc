namespace Service.Droid.Charge.InAppBilling
{
    /// <summary>
    /// Response codes of Play's in-app billing.
    /// </summary>
    public enum BillingResult
    {
        OK = 0,
        UserCanceled = 1,
        ServiceUnavailable = 2,
        BillingUnavailable = 3,
        ItemUnavailable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8,
    }
}
