/*
 * Cancels the local notification registered under the integer "type" from the JSON parameters,
 * inside a thread-pool task.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Notification.Local;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class LocalNotificationCancelService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                var type = JObject.Parse(json).SelectToken("type");

                if (type.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // Type must be positive, e.g. 0 gives ParamError; a value that cannot be read as
                // an int throws, and JsApiController.ExecuteAsync turns that into an Error
                // response.
                if(type.Value<int>() <= 0)
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                Resolver.LocalNotification.Cancel(type.Value<int>());

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
