/*
 * Turns the stored notification permission on or off from the boolean "enable" in the JSON
 * parameters, inside a thread-pool task.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class NotificationSettingChangeService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                // A missing or empty enable gives ParamError; otherwise it sets the notification
                // flag that LocalNotificationSetService checks.
                var enable = JObject.Parse(json).SelectToken("enable");

                if (enable.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // Value<bool> reads JSON true or false, and a value it cannot convert throws,
                // which JsApiController.ExecuteAsync reports as an Error response.
                GameRegistry.UserOption.IsPermitNotification = enable.Value<bool>();

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
