/*
 * Looks up store Product details asynchronously, either for a list of ids or for a single id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IProductGetService
    {
        Task<IList<Product>> Get(IList<string> productIds);
        Task<Product> Get(string productId);
    }
}
