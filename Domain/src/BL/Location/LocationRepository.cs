/*
 * Reports the device's local clock time, locale and country code to the
 * nativeapp/register_location endpoint, with the contents cookie attached; the response body is
 * not read.
 */
namespace Domain.BL.Location
{
    using Core.Net;
    using Domain.BL.Api.Contents;
    using System;
    using System.Globalization;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    class LocationRepository
    {
        public async Task Register()
        {
            var condition = ContentsHttpConditionFactory.Create("nativeapp/register_location");
            condition.SetContentsCookie();
            Resolver.Logging.Debug("Location", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")));
            // The en-US culture keeps the format on the Gregorian calendar with ASCII digits
            // whatever the device culture. UrlEncode turns the space into "+" and each ":" into
            // "%3A". DateTime.Now is read separately for the log and for this value, so the two
            // can differ across a second boundary.
            condition.Parameters.Add("device_time", WebUtility.UrlEncode(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"))));
            condition.Parameters.Add("locale", Resolver.Device.Locale);
            condition.Parameters.Add("country_code", Resolver.Device.CountryCode);

            var client = new HttpClientProvider(condition);
            await client.Get().RequestAsync(default(CancellationToken), false);
        }
    }
}
