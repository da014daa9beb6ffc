/*
 * Store purchase record. The first four fields are settable; Signature and PurchaseToken can only
 * be read through this interface.
 */
namespace Domain.BL.Charge
{
    public interface IPurchase
    {
        string PackageName { get; set; }
        string OrderId { get; set; }
        string ProductId { get; set; }
        string DeveloperPayload { get; set; }
        string Signature { get; }
        string PurchaseToken { get; }
    }
}
