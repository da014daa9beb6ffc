/*
 * Downloads the resource files listed in fileList where needed, one after another.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.ResourceDownload;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class ResourceDownloadService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var filesToken = JObject.Parse(json).SelectToken("fileList");

            // A missing or empty list is a successful no-op.
            if (filesToken.IsNullOrEmpty())
            {
                return JsApiResponse.CreateSuccess();
            }

            JArray files = filesToken.Value<JArray>();

            // The lock is held for the whole loop and released when the using block ends, even on
            // an exception.
            using (await ResourceInfoIO.LockAsync())
            {
                // Each entry must be an object with path and version; any failure stops the
                // remaining files, keeps those already done, and is reported as Error.
                foreach (JObject f in files)
                {
                    var relativePath = f.SelectToken("path").ToString();
                    var version = f.SelectToken("version").Value<long>();

                    var resourceDownload = await ResourceDownloadRegistry.Resolve(
                        new DownloadSetting(relativePath, version));

                    await resourceDownload.DownloadIfNeededWhenOnlyDownload();
                }
            }

            return JsApiResponse.CreateSuccess();
        }
    }
}
