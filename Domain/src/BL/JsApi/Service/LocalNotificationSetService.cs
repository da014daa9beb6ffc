/*
 * Schedules a local notification from the JSON parameters, inside a thread-pool task, by handing
 * message, type and one time value to LocalNotificationSetter. It first returns success without
 * scheduling anything when GameRegistry.UserOption.IsPermitNotification is false, the flag that
 * NotificationSettingChangeService sets. It then checks that message, type and at least one of
 * delay, date or datetime are present. The chosen time form is validated before its Set method
 * runs, so a malformed value gives ParamError instead of scheduling.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Notification.Local;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class LocalNotificationSetService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                // OFFであれば問答無用で通知を止める
                if (!GameRegistry.UserOption.IsPermitNotification)
                {
                    return JsApiResponse.CreateSuccess();
                }

                // The JSON is parsed again for each key, and SelectToken gives null for a key that
                // is absent.
                var message = JObject.Parse(json).SelectToken("message");
                var date = JObject.Parse(json).SelectToken("date");
                var datetime = JObject.Parse(json).SelectToken("datetime");
                var delay = JObject.Parse(json).SelectToken("delay");
                var type = JObject.Parse(json).SelectToken("type");

                // パラメータが揃ってない時点でそもそも他の処理は行わない
                if ((date.IsNullOrEmpty() && datetime.IsNullOrEmpty() && delay.IsNullOrEmpty()) || (message.IsNullOrEmpty() || type.IsNullOrEmpty()))
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // 個々のパラメータが壊れてた場合はその対象のエラーを返す
                if (message.ToString().IsNullOrWhiteSpace() || type.Value<int>() <= 0)
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // When more than one time is given, delay wins, then date, then datetime.
                if (!delay.IsNullOrEmpty())
                {
                    // Value<double> allows fractional seconds such as 1.5, while a value that is
                    // not numeric throws instead of giving ParamError.
                    var delaySeconds = delay.Value<double>();

                    // Delays must be positive seconds; zero gives ParamError.
                    if (delaySeconds <= 0)
                    {
                        return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                    }

                    LocalNotificationSetter.SetFromDelay(message.ToString(), type.Value<int>(), delaySeconds);

                    return JsApiResponse.CreateSuccess();
                }

                if (!date.IsNullOrEmpty())
                {
                    DateTime dateOnly;
                    // The date must be exactly 8 digits, yyyyMMdd, read with the en-US culture.
                    if (!DateTime.TryParseExact($"{date}", "yyyyMMdd", new CultureInfo("en-US"), DateTimeStyles.None, out dateOnly))
                    {
                        return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                    }

                    // The parsed value has the time 00:00 because the format holds no time of day,
                    // so any hour used is up to SetFromDate.
                    LocalNotificationSetter.SetFromDate(message.ToString(), type.Value<int>(), dateOnly);

                    return JsApiResponse.CreateSuccess();
                }

                if (!datetime.IsNullOrEmpty())
                {
                    DateTime dateTime;
                    // The datetime must be exactly 14 digits, yyyyMMddHHmmss.
                    if (!DateTime.TryParseExact($"{datetime}", "yyyyMMddHHmmss", new CultureInfo("en-US"), DateTimeStyles.None, out dateTime))

                    {
                        return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                    }

                    LocalNotificationSetter.SetFromDateTime(message.ToString(), type.Value<int>(), dateTime);

                    return JsApiResponse.CreateSuccess();
                }

                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            });
        }
    }




}
