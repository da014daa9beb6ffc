/*
 * Returns a string result for a TorritiaHttpClient request, sent either plainly or from send data.
 */
using System.Threading.Tasks;

namespace Domain.BL.Api.Torritia
{
    public interface ITorritiaHttpClientResultGetter
    {
        Task<string> GetAsync();

        Task<string> GetFromSendDataAsync();
    }
}
