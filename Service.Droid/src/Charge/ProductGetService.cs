/*
 * Fetches product details through a ChargeClient that is created and disposed for each call. The
 * list overload queries current purchases before the product lookup and marks each returned
 * product whose ProductId appears as a purchase key.
 */
namespace Service.Droid.Charge
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Domain.BL.Charge;
    using Service.Droid.Charge.InAppBilling;

    public class ProductGetService : IProductGetService
    {
        public async Task<IList<Product>> Get(IList<string> productIds)
        {
            using (var client = new ChargeClient())
            {
                var purchases = await client.QueryAsync();
                var products = await client.GetPurchasedProductAsync(productIds);
                return products.Select(p =>
                {
                    // This changes the returned products in place, and ToList runs it before the
                    // client is disposed.
                    p.ExistsConsumable = purchases.ContainsKey(p.ProductId);
                    return p;
                }).ToList();
            }
        }

        public async Task<Product> Get(string productId)
        {
            using (var client = new ChargeClient())
            {
                return await client.GetPurchasedProductAsync(productId);
            }
        }
    }
}
