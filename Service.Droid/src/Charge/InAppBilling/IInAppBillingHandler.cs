/*
 * Billing contract: product lookups, by one id or by a list, are asynchronous, while consuming,
 * getting one purchase by id and optional payload, and listing purchases are synchronous.
 */
namespace Service.Droid.Charge.InAppBilling
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Domain.BL.Charge;

    /// <summary>
    /// The store calls of a connected billing service.
    /// </summary>
    internal interface IInAppBillingHandler
    {
        Task<Product> GetProduct(string productId);

        Task<IList<Product>> GetProduct(IList<string> productIds);

        bool ConsumePurchase(IPurchase purchase);

        Purchase GetPurchase(string productId, string payload = null);

        IEnumerable<Purchase> GetPurchases();
    }
}
