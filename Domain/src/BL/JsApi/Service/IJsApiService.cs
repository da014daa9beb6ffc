/*
 * Runs a JS-originated request passed as a JSON string and returns an IJsApiResponse
 * asynchronously.
 */
using System.Threading.Tasks;

namespace Domain.BL.JsApi.Service
{
    /// <summary>
    /// JS側からハイブリッドアプリ側の処理をキック
    /// </summary>
    public interface IJsApiService
    {
        Task<IJsApiResponse> ExecuteAsync(string json);
    }
}
