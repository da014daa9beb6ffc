/*
 * Ignores its parameters, awaits location registration, then returns Success.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Location;

namespace Domain.BL.JsApi.Service
{
    class LocationRegisterService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            await new LocationRepository().Register();
            return JsApiResponse.CreateSuccess();
        }
    }
}
