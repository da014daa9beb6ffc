namespace Domain.BL.Charge
{
    /// <summary>
    /// Result of a store charge request, as sent to the game's server.
    /// </summary>
    public interface IChargeRequestResponse
    {
        string ChargeId { get; }

        ChargeRequestStatus Status { get; }

        IPurchase Purchase { get; }
    }
}
