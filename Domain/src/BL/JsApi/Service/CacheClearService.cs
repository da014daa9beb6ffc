/*
 * Ignores its parameters and returns a CacheClearResponse already marked Success.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Cache;

namespace Domain.BL.JsApi.Service
{
    class CacheClearService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                return new CacheClearResponse(){ Status= JsApiStatusCode.Success};
            });
        }
    }
}
