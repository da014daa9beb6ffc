/*
 * Processes a link request passed as a JSON string and returns an ILinkApiResponse asynchronously.
 */
using System.Threading.Tasks;

namespace Domain.BL.LinkApi.Service
{
    /// <summary>
    /// ディープリンク系のリンクを受け取って処理する
    /// </summary>
    public interface ILinkApiService
    {
        Task<ILinkApiResponse> ExecuteAsync(string json);
    }
}
