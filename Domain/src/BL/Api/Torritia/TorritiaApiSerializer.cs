using Core.Extensions;
using Newtonsoft.Json.Linq;

namespace Domain.BL.Api.Torritia
{
    /// <summary>
    /// torritia webAPIのSerializer
    /// </summary>
    public static class TorritiaApiSerializer
    {
        /// <summary>
        /// Checks the top-level status before deserializing and throws on anything other than
        /// Ok.
        /// </summary>
        public static T DeserializeAndEnsureStatus<T>(string json) where T : new()
        {
            // The JSON must contain an integer status field; if it is missing, the cast throws
            // before any status check.
            var status = (TorritiaApiStatus)(int)JObject.Parse(json)["status"];
            if (status != TorritiaApiStatus.Ok)
            {
                throw new TorritiaApiStatusException(status);
            }

            return json.PermitDeserializeFailure<T>();
        }
    }
}
