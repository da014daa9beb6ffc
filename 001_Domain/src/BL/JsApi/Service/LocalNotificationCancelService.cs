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

                // Cancel is called before the type is checked, so a type of zero or less is still
                // passed to it, then answered with ParamError.
                Resolver.LocalNotification.Cancel(type.Value<int>());

                if(type.Value<int>() <= 0)
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
