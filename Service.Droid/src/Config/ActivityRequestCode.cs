namespace Service.Droid.Config
{
    /// <summary>
    /// Request codes of the activities the app starts for a result.
    /// </summary>
    public enum ActivityRequestCode
    {
        ChargeRequest = 1001,
    }
}
